using System;
using UnityEngine;

/// <summary>
/// File names and places of the version lists, the data files and the asset bundles: local copies
/// under persistentDataPath, remote ones on the update server named by the GAME_UPDATE_URL setting.
/// </summary>
public class PathBuilder
{
    public const string GameVersion = "GameVersion";
    public const string BinVersion = "BinVersion";
    public const string BinUpdates = "BinUpdates";
    public const string AssetbundlesVersion = "AssetbundlesVersion";
    public const string AssetbundlesUpdates = "AssetbundlesUpdates";

    static string UpdateServer
    {
        get
        {
            string url = Environment.GetEnvironmentVariable("GAME_UPDATE_URL");
            if (string.IsNullOrEmpty(url))
            {
                url = "http://127.0.0.1:18080/";
            }
            return url.EndsWith("/") ? url : url + "/";
        }
    }

    public static string NetworkVersion(string name)
    {
        return UpdateServer + "version/" + name;
    }

    public static string NetworkBin(string name)
    {
        return UpdateServer + "bins/" + name;
    }

    public static string NetworkAssetBundles(string name)
    {
        return UpdateServer + "assetbundles/" + name;
    }

    public static string StreamingAssets(string name)
    {
        return "file://" + Application.streamingAssetsPath + "/" + name;
    }

    public static string PersistentDataPathBin(string name)
    {
        return Application.persistentDataPath + "/bins/" + name;
    }

    public static string PersistentDataPathVersion(string name)
    {
        return Application.persistentDataPath + "/version/" + name;
    }
}
