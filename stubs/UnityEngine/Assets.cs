// Unity engine stand-in: WWW/WWWForm (real HTTP and file reads), AssetBundle, Resources, TextAsset, Application, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public sealed class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly string requestUrl;
        volatile bool done;
        string err;
        byte[] data = new byte[0];
        AssetBundle bundle;

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            requestUrl = url;
            Task.Run(() => Fetch(form));
        }
        WWW(string url, bool bundleOnly)
        {
            requestUrl = url;
            done = true;
        }

        // Asset bundles are not downloaded: missing art is a blank placeholder.
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, true); }

        async Task Fetch(WWWForm form)
        {
            try
            {
                var uri = new Uri(requestUrl);
                if (uri.IsFile) data = File.ReadAllBytes(uri.LocalPath);
                else
                {
                    var resp = form == null ? await client.GetAsync(uri) : await client.PostAsync(uri, new FormUrlEncodedContent(form.fields));
                    data = await resp.Content.ReadAsByteArrayAsync();
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e) { err = (e.InnerException ?? e).Message; if (string.IsNullOrEmpty(err)) err = e.GetType().Name; }
            done = true;
        }

        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }
        public string text { get { return done ? Encoding.UTF8.GetString(data).TrimStart('\uFEFF') : ""; } }
        public AssetBundle assetBundle
        {
            get
            {
                if (!done || err != null) return null;
                // Nothing downloaded is read: the bundle is named after the URL's file name
                // without query or extension and finds its main asset by that name, while Unity
                // builds the bundle from the downloaded bytes.
                return bundle ?? (bundle = new AssetBundle(Path.GetFileNameWithoutExtension(requestUrl.Split('?')[0])));
            }
        }
        public void Dispose() { data = new byte[0]; bundle = null; }
    }

    public sealed class AssetBundle : Object
    {
        readonly string assetName;
        Object main;
        internal AssetBundle(string assetName) { this.assetName = assetName; name = assetName; }
        public Object mainAsset { get { return main ?? (main = GameObject.Asset(assetName)); } }
        public void Unload(bool unloadAllLoadedObjects) { if (unloadAllLoadedObjects && main != null) main.destroyed = true; main = null; }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
        public TextAsset(byte[] bytes) { data = bytes ?? new byte[0]; }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            // Only the part after the last slash counts, so folders in the path are ignored; Unity
            // resolves the whole path under its Resources folders.
            return GameObject.Asset(path.Substring(path.LastIndexOf('/') + 1));
        }
        public static Object Load(string path, Type type)
        {
            var o = Load(path);
            return type.IsInstanceOfType(o) ? o : null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        static string persistent, streaming;
        static string Dir(string path) { Directory.CreateDirectory(path); return path.Replace('\\', '/'); }
        public static string persistentDataPath
        {
            get
            {
                // Unity chooses a per-user folder by platform; here it is GAME_PERSISTENT_PATH
                // when set and not empty, else run/persistent under the working directory, created
                // if missing.
                return persistent ?? (persistent = Dir(Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH") is string p && p != ""
                    ? Path.GetFullPath(p) : Path.Combine(Directory.GetCurrentDirectory(), "run", "persistent")));
            }
        }
        public static string streamingAssetsPath
        {
            get
            {
                if (streaming != null) return streaming;
                var p = Environment.GetEnvironmentVariable("GAME_STREAMING_PATH");
                if (string.IsNullOrEmpty(p))
                {
                    // Unity derives this from the built game's data folder; here
                    // GAME_STREAMING_PATH wins, else data/StreamingAssets under the nearest
                    // folder, from the working or program directory upward, that holds Game.slnx.
                    var repo = RepoRoot(Directory.GetCurrentDirectory()) ?? RepoRoot(AppContext.BaseDirectory);
                    p = Path.Combine(repo ?? Directory.GetCurrentDirectory(), "data", "StreamingAssets");
                }
                return streaming = Dir(Path.GetFullPath(p));
            }
        }
        static string RepoRoot(string dir)
        {
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Game.slnx"))) return d.FullName;
            return null;
        }
        // Unity's data folder holds StreamingAssets.
        public static string dataPath { get { return Path.GetDirectoryName(streamingAssetsPath).Replace('\\', '/'); } }
        public static bool isEditor { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Unity closes the application; this only sets the flag that ends the player program's
        /// command loop.
        /// </summary>
        public static void Quit() { EngineHost.quitRequested = true; }
    }

    // Kept as key=value lines (escaped) in <persistentDataPath>/PlayerPrefs.txt; written on every change.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) prefs[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                    }
                return prefs;
            }
        }
        internal static void Unload() { prefs = null; }
        static void Set(string key, string v) { Prefs[key] = v; Save(); }
        public static void Save()
        {
            File.WriteAllLines(FilePath, Prefs.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
        }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void SetInt(string key, int value) { Set(key, "i" + value); }
        public static void SetString(string key, string value) { Set(key, "s" + value); }
        static string Get(string key, char kind)
        {
            string v;
            return Prefs.TryGetValue(key, out v) && v.Length > 0 && v[0] == kind ? v.Substring(1) : null;
        }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { var v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
    }
}
