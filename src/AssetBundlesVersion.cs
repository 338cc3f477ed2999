/*
 * Keeps local asset bundles in line with a remote version list. Check loads the saved version list
 * and any leftover queue from persistent files, fetches the remote list, queues every name whose
 * remote version is new or higher, then saves the remote list and the queue. DownloadFile fetches
 * the queued names in order, saves the queue again after each one, and sets done at the end. All
 * state is static and needs Awake to have run, and Update reads it each frame to drive the loading
 * bar.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class AssetBundlesVersion : MonoBehaviour
{
    #region Members

    static AssetBundlesVersion instance = null;

    /// <summary>
    /// Holds the saved local versions, raised to the remote version for each queued name. Download
    /// passes that version to the loader.
    /// </summary>
    static Dictionary<string, int> assetbundles = new Dictionary<string, int>();

    static List<string> updates = new List<string>();

    static bool done = false;

    static WWW current = null;

    #endregion Members

    #region Private Members

    /// <summary>
    /// Queue length when DownloadFile starts, kept at least 1 so Update never divides by zero.
    /// </summary>
    static int total = 1;

    public string LoadPro;
    int lastPro = 0;
    #endregion Private Members

    #region Methods

    void Awake()
    {
        instance = this;
        done = false;
        current = null;
    }

    #endregion Methods

    #region Properties

    public static bool IsDone
    {
        get
        {
            if (instance == null)
            {
                return false;
            }

            return done;
        }
    }

    public static WWW Current
    {
        get
        {
            return current;
        }
    }

    #endregion Properties


    /// <summary>
    /// Gives -1 until DownloadFile has set done, or for an empty name. Gives 0 for an unlisted
    /// name, and otherwise the merged version.
    /// </summary>
    public static int GetAssetBundlesVersion(string filename)
    {
        if (instance == null || !done || string.IsNullOrEmpty(filename))
        {
            return -1;
        }

        if (assetbundles.ContainsKey(filename))
        {
            return assetbundles[filename];
        }

        return 0;
    }

    public static IEnumerator Check()
    {
        done = false;

        assetbundles.Clear();
        updates.Clear();

        if (instance == null)
        {
            yield break;
        }

        Directory.CreateDirectory(Application.persistentDataPath + "/assetbundles");

        // Leftovers from an interrupted DownloadFile enter updates before the merge. They stay
        // queued even though the saved version list already holds their new versions.
        GetVersion();
        GetUpdates();

        yield return instance.StartCoroutine(mud.utility.ResourceLoader.Load(PathBuilder.AssetbundlesVersion, PathBuilder.NetworkVersion(PathBuilder.AssetbundlesVersion)));

        current = mud.utility.ResourceLoader.GetWWW(PathBuilder.AssetbundlesVersion);

        if (current == null || !string.IsNullOrEmpty(current.error))
        {
            yield break;
        }

        BinaryReader br = new BinaryReader(new MemoryStream(current.bytes));

        int Count = br.ReadInt32();

        for (int i = 0; i < Count; i++)
        {
            string filename = br.ReadString();
            int version = br.ReadInt32();

            // Versions of 0 or below are skipped, and a lower or equal remote version keeps the
            // local one. Example: local a=3 and remote a=5 queues a at 5, and a remote b=1 unknown
            // locally queues b.
            if (version > 0)
            {
                if (assetbundles.ContainsKey(filename))
                {
                    if (assetbundles[filename] < version)
                    {
                        assetbundles[filename] = version;

                        if (!updates.Contains(filename))
                        {
                            updates.Add(filename);
                        }
                    }
                }
                else
                {
                    assetbundles.Add(filename, version);

                    if (!updates.Contains(filename))
                    {
                        updates.Add(filename);
                    }
                }
            }
        }

        br.Close();

        // The remote list becomes the local one before any download, so the saved queue below is
        // what carries unfinished names into the next Check.
        FileStream fs = new FileStream(PathBuilder.PersistentDataPathVersion(PathBuilder.AssetbundlesVersion), FileMode.Create);
        if (fs != null)
        {
            BinaryWriter bw = new BinaryWriter(fs);

            bw.Write(current.bytes);

            bw.Close();
            fs.Close();
        }
        else
        {
            Debuger.Log("save www stream to file failed ![" + PathBuilder.AssetbundlesVersion + "]");
        }

        fs = new FileStream(PathBuilder.PersistentDataPathVersion(PathBuilder.AssetbundlesUpdates), FileMode.Create);
        if (fs != null)
        {
            BinaryWriter bw = new BinaryWriter(fs);

            bw.Write(updates.Count);

            foreach (string s in updates)
            {
                bw.Write(s);
            }

            bw.Close();
            fs.Close();
        }
        else
        {
            Debuger.Log("save www stream to file failed ![" + PathBuilder.AssetbundlesVersion + "]");
        }
    }

    public static IEnumerator DownloadFile()
    {
        if (instance == null)
        {
            yield break;
        }

        FileStream fs = new FileStream(PathBuilder.PersistentDataPathVersion(PathBuilder.AssetbundlesUpdates), FileMode.OpenOrCreate);
        if (fs == null)
        {
            yield break;
        }

        BinaryWriter bw = new BinaryWriter(fs);

        total = Mathf.Max(1, updates.Count);
        // With nothing pending the loop below writes nothing, and the next Check must still read a count.
        bw.Write(updates.Count);

        while (updates.Count > 0)
        {
            if (assetbundles.ContainsKey(updates[0]))
            {
                Debuger.Log("Download file [" + updates[0] + "]");

                // A queued name missing from the dictionary is dropped without a download. Each
                // download finishes before the next one starts.
                yield return instance.StartCoroutine(Download(updates[0], assetbundles[updates[0]]));
            }

            updates.RemoveAt(0);

            // Rewinding and truncating remove the bytes of the longer previous queue. Flush then
            // puts the shorter queue on disk, so an interrupted run resumes from here.
            bw.Seek(0, SeekOrigin.Begin);
            fs.SetLength(0);

            bw.Write(updates.Count);

            foreach (string s in updates)
            {
                bw.Write(s);
            }

            bw.Flush();
        }

        bw.Close();
        fs.Close();

        done = true;
    }

    private void Update()
    {
        // Runs each frame from the first load that sets Current until DownloadFile ends, reading
        // the loader's entry for the head of the queue.
        if (!done && Current != null)
        {
			WWW t = mud.utility.ResourceLoader.GetWWW (updates [0]);

			int pro;

			if (!t.isDone) 
			{
				
				// Whole percent of the current file, such as 37 for 0.37. Equal or lower readings
				// return before the label or bar is touched.
				pro = (int)(t.progress*100) % 100;
				if(pro <= lastPro)
					return;
				LoadPro = lastPro + "%";
				lastPro = pro;
			}
			else if (t.isDone)
			{
				LoadPro = "100%";
				lastPro = 0;
			}
        
			// Files finished so far: with total 4 and 3 left this is 1, and the bar gets 49 * 1 /
			// 4 = 12.25.
			int myPro = total - updates.Count;
			string strInfo = ui_info_manager.instance.stringList[12]+updates[0] + " [" + myPro.ToString() + "/" + total.ToString() + "] " + LoadPro ;
			UILoadingBar.instance.setText (strInfo);
			UILoadingBar.instance.Progress (49 * ((float)myPro / total));
        }
    }

    private static IEnumerator Download(string filename, int version)
    {
        if (instance == null)
        {
            yield break;
        }

        yield return instance.StartCoroutine(mud.utility.ResourceLoader.Load(filename, PathBuilder.NetworkAssetBundles(filename),version));

        // Exposed through Current for Update and for callers. An error only ends this coroutine.
        current = mud.utility.ResourceLoader.GetWWW(filename);

        if (current == null || !string.IsNullOrEmpty(current.error))
        {
            yield break;
        }
    }

    /// <summary>
    /// The saved list uses the remote layout: a count, then name and version pairs. A repeated name
    /// would make Add throw, and a missing file leaves the dictionary empty.
    /// </summary>
    private static void GetVersion()
    {
        string URL = PathBuilder.PersistentDataPathVersion(PathBuilder.AssetbundlesVersion);

        FileInfo info = new FileInfo(URL);

        if (info.Exists)
        {
            FileStream fs = new FileStream(URL, FileMode.Open);
            if (fs != null)
            {
                BinaryReader br = new BinaryReader(fs);

                int count = br.ReadInt32();

                for (int i = 0; i < count; i++)
                {
                    string filename = br.ReadString();
                    int version = br.ReadInt32();

                    assetbundles.Add(filename, version);
                }

                br.Close();
                fs.Close();
            }
        }
    }

    /// <summary>
    /// Reads the count-prefixed name list that Check and DownloadFile write.
    /// </summary>
    private static void GetUpdates()
    {
        string URL = PathBuilder.PersistentDataPathVersion(PathBuilder.AssetbundlesUpdates);

        FileInfo info = new FileInfo(URL);

        if (info.Exists)
        {
            FileStream fs = new FileStream(URL, FileMode.Open);
            if (fs != null)
            {
                BinaryReader br = new BinaryReader(fs);

                int count = br.ReadInt32();

                for (int i = 0; i < count; i++)
                {
                    string filename = br.ReadString();

                    updates.Add(filename);
                }

                br.Close();
                fs.Close();
            }
        }
    }
}
