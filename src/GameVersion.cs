/*
 * Checks whether the installed game version may run against a remote version string. Check reads
 * the local version from persistent storage, falling back to the default set in Awake, and loads
 * the remote one. When the two are compatible it sets done and saves the remote bytes as the new
 * local version. On a load error or a mismatch done stays false, so callers poll IsDone.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;


public class GameVersion : MonoBehaviour
{
    #region Members

    static GameVersion instance = null;

    /// <summary>
    /// Default used when no local version file exists. Awake sets it, and Check returns early
    /// without an instance, so it is always set by the time GetVersion reads it.
    /// </summary>
    static Version version = null;

    static bool done = false;

    static Version local;
    static Version remote;

    static WWW current = null;

    #endregion Members


        #region Methods

    void Awake()
    {
        instance = this;
        done = false;
        version = new Version("0.1.0.0");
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

    public static IEnumerator Check()
    {
        done = false;

        if (instance == null)
        {
            Debuger.Log("instance null");

            yield break;
        }

        Directory.CreateDirectory(Application.persistentDataPath + "/version/");

        local = GetVersion();

		yield return instance.StartCoroutine(mud.utility.ResourceLoader.Load(PathBuilder.GameVersion, PathBuilder.NetworkVersion(PathBuilder.GameVersion)));

		current = mud.utility.ResourceLoader.GetWWW(PathBuilder.GameVersion);

        if (current == null || !string.IsNullOrEmpty(current.error))
        {
            yield break;
        }

        BinaryReader br = new BinaryReader(new MemoryStream(current.bytes));

        // The remote data holds one length-prefixed string. A malformed version string makes the
        // Version constructor throw.
        remote = new Version(br.ReadString());

        br.Close();

        Debuger.Log("[local " + local + "] [remote " + remote + "]");

		if (local < remote)
		{
			if (local.Major == remote.Major && local.Minor == remote.Minor && local.Build <= remote.Build)
			{
				done = true;
			}
		}
		else if (local == remote)
		{
			done = true;
		}

        if (!done)
        {
            Debuger.Log("game version is not equal! please download latest version");
        }
        else
        {
            // Saving the remote bytes makes the next run's local version equal the remote one.
            FileStream fs = new FileStream(PathBuilder.PersistentDataPathVersion(PathBuilder.GameVersion), FileMode.Create);
            if (fs != null)
            {
                BinaryWriter bw = new BinaryWriter(fs);

                bw.Write(current.bytes);

                bw.Close();
                fs.Close();
            }
            else
            {
                Debuger.Log("save www stream to file failed ![" + PathBuilder.GameVersion + "]");
            }
        }
    }

    private static Version GetVersion()
    {
        Version returnVersion;

        string URL = PathBuilder.PersistentDataPathVersion(PathBuilder.GameVersion);

        FileInfo info = new FileInfo(URL);

        if (info.Exists)
        {
            FileStream fs = new FileStream(URL, FileMode.Open);
            if (fs != null)
            {
                BinaryReader br = new BinaryReader(fs);

                returnVersion = new Version(br.ReadString());

                br.Close();
                fs.Close();
            }
            else
            {
                returnVersion = version;
            }
        }
        else
        {
            returnVersion = version;
        }

        return returnVersion;
    }
}
