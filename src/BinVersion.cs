using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class BinVersion : MonoBehaviour
{
    #region Members

    /// <summary>
    /// Set in Awake and used to start coroutines; every static coroutine ends at once while it is
    /// null.
    /// </summary>
    static BinVersion instance = null;

    /// <summary>
    /// Local file name to version, read from the saved version table by GetVersion.
    /// </summary>
    static Dictionary<string, int> bins = new Dictionary<string, int>();

    /// <summary>
    /// Pending file names in download order; index 0 is always the one being fetched or shown.
    /// </summary>
    static List<string> updates = new List<string>();

    static bool done = false;

    /// <summary>
    /// Last WWW from Check or Download; callers test its error to decide whether to stop.
    /// </summary>
    static WWW current = null;

    #endregion Members

    #region Private Members

    /// <summary>
    /// Progress divisor; starts at 1 and DownloadFile keeps it at least 1, so the division in
    /// Update never divides by zero.
    /// </summary>
    static int total = 1;
	public string LoadPro;
	/// <summary>
	/// Highest whole percent shown so far for the head file, reset to 0 when it completes.
	/// </summary>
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
    /// The version file is read and the pending list saved before any download, so DownloadFile can
    /// work from a list that survives a restart.
    /// </summary>
    public static IEnumerator Check()
    {
        done = false;

        bins.Clear();
        updates.Clear();

        if (instance == null)
        {
            yield break;
        }

        Directory.CreateDirectory(Application.persistentDataPath + "/bins");

        GetVersion();
        GetUpdates();

        yield return instance.StartCoroutine(mud.utility.ResourceLoader.Load(PathBuilder.BinVersion, PathBuilder.NetworkVersion(PathBuilder.BinVersion)));

        current = mud.utility.ResourceLoader.GetWWW(PathBuilder.BinVersion);

        if (current == null || !string.IsNullOrEmpty(current.error))
        {
            yield break;
        }

        // Remote table layout: an Int32 count, then that many pairs of a length-prefixed string
        // and an Int32 version, the same layout GetVersion reads.
        BinaryReader br = new BinaryReader(new MemoryStream(current.bytes));

        int Count = br.ReadInt32();

        for (int i = 0; i < Count; i++)
        {
            string filename = br.ReadString();
            int version = br.ReadInt32();

            // Local {a:2}, remote a=3, b=1, c=0 queues a and b; c is skipped because its version
            // is not positive.
            if (version > 0)
            {
                if (bins.ContainsKey(filename))
                {
                    if (bins[filename] < version)
                    {
                        if (!updates.Contains(filename))
                        {
                            updates.Add(filename);
                        }
                    }
                }
                else
                {
                    if (!updates.Contains(filename))
                    {
                        updates.Add(filename);
                    }
                }
            }
        }

        br.Close();

        // The remote table is stored at once, so later checks compare against the new versions;
        // files not yet fetched are kept only through the pending list saved next.
        FileStream fs = new FileStream(PathBuilder.PersistentDataPathVersion(PathBuilder.BinVersion), FileMode.Create);
        if (fs != null)
        {
            BinaryWriter bw = new BinaryWriter(fs);

            bw.Write(current.bytes);

            bw.Close();
            fs.Close();
        }
        else
        {
            Debuger.Log("save www stream to file failed ![" + PathBuilder.BinVersion + "]");
        }

        fs = new FileStream(PathBuilder.PersistentDataPathVersion(PathBuilder.BinUpdates), FileMode.Create);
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
            Debuger.Log("save www stream to file failed ![" + PathBuilder.BinUpdates + "]");
        }
    }

    private void Update()
    {

        if (!done && Current != null)
        {
			WWW t = mud.utility.ResourceLoader.GetWWW (updates [0]);

			int pro;

			if (!t.isDone) 
			{
				
				// Percent for the head file, for example progress 0.37 gives 37; a value at or
				// below the last shown skips this frame's redraw.
				pro = (int)(t.progress*100) % 100;
				if(pro <= lastPro)
					return;
				// Shows the previous reading, then stores the new one for the next comparison.
				LoadPro = lastPro + "%";
				lastPro = pro;
			}
			else if (t.isDone)
			{
				LoadPro = "100%";
				lastPro = 0;
			}
        
			// Count of finished files: total 4 with 1 pending gives 3, and the bar gets 49 * 3/4 =
			// 36.75.
			int myPro = total - updates.Count;
			string strInfo = ui_info_manager.instance.stringList[12]+updates[0] + " [" + myPro.ToString() + "/" + total.ToString() + "] " + LoadPro ;
			UILoadingBar.instance.setText (strInfo);
			UILoadingBar.instance.Progress (49 * ((float)myPro / total));
        }
    }

    /// <summary>
    /// Downloads each pending file in order, up to the first that fails, then sets IsDone.
    /// </summary>
    public static IEnumerator DownloadFile()
    {
        if (instance == null)
        {
            yield break;
        }

        FileStream fs = new FileStream(PathBuilder.PersistentDataPathVersion(PathBuilder.BinUpdates), FileMode.OpenOrCreate);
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
            yield return instance.StartCoroutine(Download(updates[0]));

            // A failed download stays pending, with the files after it, for the next start.
            if (current == null || !string.IsNullOrEmpty(current.error))
            {
                break;
            }

            // Rewriting the list after each success means an interrupted run resumes with only the
            // files still missing; SetLength(0) drops stale names when the list shrinks.
            updates.RemoveAt(0);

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

        // Set even after a failed download ends the loop, so IsDone means the attempt is over, not
        // that every file arrived.
        done = true;
    }

    private static IEnumerator Download(string filename)
    {
        if (instance == null)
        {
            yield break;
        }

        yield return instance.StartCoroutine(mud.utility.ResourceLoader.Load(filename, PathBuilder.NetworkBin(filename)));

        current = mud.utility.ResourceLoader.GetWWW(filename);

        if (current == null || !string.IsNullOrEmpty(current.error))
        {
            yield break;
        }

        // A rejected name leaves current without an error, so DownloadFile counts it as finished
        // and removes it without writing a file.
        if (!IsRelativeName(filename))
        {
            Debuger.Log("invalid bin file name ![" + filename + "]");
            yield break;
        }

        FileStream fs = new FileStream(PathBuilder.PersistentDataPathBin(filename), FileMode.Create);
        if (fs != null)
        {
            BinaryWriter bw = new BinaryWriter(fs);

            bw.Seek(0, SeekOrigin.Begin);
            fs.SetLength(0);

            bw.Write(current.bytes);

            bw.Close();
            fs.Close();
        }
        else
        {
            Debuger.Log("save www stream to file failed ![" + filename + "]");
        }
    }

    /// <summary>
    /// Accepts names like "a/b.bin"; rejects empty names, rooted paths, invalid path characters and
    /// any ".." segment, such as "a/../b".
    /// </summary>
    private static bool IsRelativeName(string filename)
    {
        if (string.IsNullOrEmpty(filename) || filename.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Path.IsPathRooted(filename))
        {
            return false;
        }

        foreach (string part in filename.Split('/', '\\'))
        {
            if (part == "..")
            {
                return false;
            }
        }

        return true;
    }

    private static void GetVersion()
    {
        string URL = PathBuilder.PersistentDataPathVersion(PathBuilder.BinVersion);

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

                    // Dictionary.Add throws if the saved table names the same file twice.
                    bins.Add(filename, version);
                }

                br.Close();
                fs.Close();
            }
        }
    }

    private static void GetUpdates()
    {
        string URL = PathBuilder.PersistentDataPathVersion(PathBuilder.BinUpdates);

        FileInfo info = new FileInfo(URL);

        if (info.Exists)
        {
            FileStream fs = new FileStream(URL, FileMode.Open);
            if (fs != null)
            {
                BinaryReader br = new BinaryReader(fs);

                // Layout written by Check and DownloadFile: an Int32 count, then that many names
                // with no versions.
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
