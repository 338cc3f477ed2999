// The host's part (stand-in for the Unity player, which cannot be had): builds the game's one scene
// through the scene stand-in, starts the game-server stand-in in process, runs the frame loop and
// acts as the player's finger and eyes through text commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    public partial class Host
    {
        public const float FrameTime = 1f / 30f;

        public GameServer.Server Server { get; private set; }
        public string DataPath { get; private set; }

        static readonly Assembly game = typeof(FiveGameMain).Assembly;

        // Starts the server stand-in (unless GAME_SERVER is "external") and builds the scene; the
        // game's start (FiveGameMain.Start) runs in the first frames.
        public void Start()
        {
            Server = new GameServer.Server();
            DataPath = Server.DataPath;
            if (Environment.GetEnvironmentVariable("GAME_SERVER") != "external")
            {
                Server.Start();
                // The game finds its update server through this setting (PathBuilder).
                Environment.SetEnvironmentVariable("GAME_UPDATE_URL", "http://127.0.0.1:" + Server.HttpPort + "/");
            }
            BuildScene();
        }

        public void Stop()
        {
            NetManager.Stop();
            if (Environment.GetEnvironmentVariable("GAME_SERVER") != "external")
                Server.Stop();
        }

        // The scene: the cameras, the UI root with every screen, the managers and the start class.
        void BuildScene()
        {
            SceneBuilder.Prefab = Prefab;
            SceneBuilder.Scene(() =>
            {
                SceneBuilder.Create("Main Camera", typeof(Camera)).tag = "MainCamera";
                GameObject root = SceneBuilder.Create("UI Root", typeof(UIRoot), typeof(UIPanel));
                SceneBuilder.Create("Camera", typeof(Camera), typeof(UICamera)).transform.parent = root.transform;
                // ui_info_manager and UIGuide first: the other screens' Awake reach them.
                foreach (Type t in game.GetTypes().Where(IsSceneComponent).OrderBy(t => Array.IndexOf(AwakeFirst, t) < 0).ThenBy(t => Array.IndexOf(AwakeFirst, t)).ThenBy(t => t.Name))
                {
                    GameObject go = SceneBuilder.Create(t.Name, t);
                    if (t.Name.StartsWith("UI") || t == typeof(ui_info_manager))
                        go.transform.parent = root.transform;
                }
                ui_info_manager uim = GameObject.Find("UI Root/ui_info_manager").GetComponent<ui_info_manager>();
                uim.nameText = new TextAsset(File.ReadAllBytes(Path.Combine(DataPath, "text", "nameText.txt")));
                uim.filterText = new TextAsset(File.ReadAllBytes(Path.Combine(DataPath, "text", "filterText.txt")));
                foreach (string shape in Shapes)
                    Shape(shape);
                // Tabs: the toggles of one list field are one group, as the prefabs set them.
                int group = 100;
                foreach (MonoBehaviour screen in UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)))
                    foreach (FieldInfo f in screen.GetType().GetFields().Where(f => f.FieldType == typeof(List<UIToggle>)))
                    {
                        group++;
                        foreach (UIToggle t in (List<UIToggle>)f.GetValue(screen))
                            t.group = group;
                    }
                SceneBuilder.Create("UCGameMain", typeof(UCGameMain));
                SceneBuilder.Create("FogUtility", typeof(mud.utility.FogUtility));
                SceneBuilder.Create("Main", typeof(FiveGameMain));
            });
        }

        // The parts of the prefabs that are not art: every prefab can be animated; a sound (SFX_) plays
        // through its AudioSource; a path node (meshed with the path nodes already in the scene), the
        // ground that taps and heights hit, the map's chapter pictures (an atlas of one sprite) and the
        // home's buildings.
        static void Prefab(GameObject g)
        {
            g.AddComponent<Animation>();
            if (g.name.StartsWith("SFX_"))
                g.AddComponent<AudioSource>();
            else if (g.name == "PathNode")
            {
                g.tag = "PathNode";
                g.AddComponent<PathNode>();
                g.AddComponent<PathNodeLink>();
            }
            else if (g.name == "Terrain")
            {
                g.layer = LayerMask.NameToLayer("Terrain");
                g.AddComponent<BoxCollider>().size = new Vector3(1, 0, 1);
            }
            else if (g.name.StartsWith("UI_TB_Map_"))
                g.AddComponent<UIAtlas>().spriteList.Add(g.name);
            else if (g.name.StartsWith("Home_"))
            {
                g.tag = "Home";
                g.layer = LayerMask.NameToLayer("Home");
                // as big as a building, so a tap on it reaches over the heroes walking in front
                BoxCollider box = g.AddComponent<BoxCollider>();
                box.size = new Vector3(20, 30, 20);
                box.center = new Vector3(0, 15, 0);
            }
        }

        static readonly Type[] AwakeFirst = { typeof(ui_info_manager), typeof(UIGuide) };

        static void Shape(string shape)
        {
            string[] words = shape.Split(' ');
            string[] path = words[0].Split('.');
            // The objects that hold the last field: the screen, then each element of each field on the way.
            object screen = UnityEngine.Object.FindObjectOfType(game.GetType(path[0]));
            IEnumerable<object> holders = new object[] { screen };
            // A number picks one element of the list before it (T.list.2.field).
            for (int i = 1; i < path.Length - 1; i++)
                holders = int.TryParse(path[i], out int k) ? holders.Skip(k).Take(1).ToList() : holders.SelectMany(h => Elements(Walk(h, new[] { path[i] }))).ToList();
            string field = path[path.Length - 1];
            foreach (object holder in holders)
            {
                if (words[1] == "->")
                {
                    MethodInfo m = screen.GetType().GetMethod(words[2]);
                    EventDelegate.Add((List<EventDelegate>)Walk(holder, new[] { field }), () => m.Invoke(screen, null));
                }
                else if (words[1] == "=")
                {
                    FieldInfo f = holder.GetType().GetField(field);
                    f.SetValue(holder, f.FieldType == typeof(string) ? words[2] : ((Component)UnityEngine.Object.FindObjectOfType(game.GetType(words[2]))).gameObject);
                }
                else if (words[1][0] == '*')
                {
                    System.Collections.IList list = (System.Collections.IList)Walk(holder, new[] { field });
                    int count = int.Parse(words[1].Substring(1));
                    for (; list.Count > count; list.RemoveAt(count))
                        UnityEngine.Object.DestroyImmediate(list[count] is Component c ? c.gameObject : (UnityEngine.Object)list[count]);
                    for (int n = list.Count; n < count; n++)
                        SceneBuilder.Add((Component)holder, field);
                }
                else
                {
                    foreach (object target in Elements(Walk(holder, new[] { field })))
                    {
                        Transform parent = target is GameObject g ? g.transform : ((Component)target).transform;
                        foreach (string child in words.Skip(2))
                        {
                            string[] nc = child.Split(':');
                            if (nc[0] == ".")
                                foreach (Type t in nc.Skip(1).Select(ComponentType)) parent.gameObject.AddComponent(t);
                            else
                                SceneBuilder.Child(parent, nc[0], nc.Skip(1).Select(ComponentType).ToArray());
                        }
                    }
                }
            }
        }

        static IEnumerable<object> Elements(object v)
        {
            return v is System.Collections.IList list ? list.Cast<object>() : new[] { v };
        }

        class PathNodeLink : MonoBehaviour
        {
            void Awake()
            {
                PathNode node = GetComponent<PathNode>();
                foreach (GameObject other in GameObject.FindGameObjectsWithTag("PathNode"))
                    if (other != gameObject)
                        node.nodeList.Add(other);
            }
        }

        static Type ComponentType(string name)
        {
            return game.GetType(name) ?? typeof(UIWidget).Assembly.GetType(name) ?? typeof(Camera).Assembly.GetType("UnityEngine." + name);
        }

        // A scene component keeps itself in a static `instance`, set in its Awake. CameraController and
        // InputController set theirs when they attach themselves to the main camera.
        static bool IsSceneComponent(Type t)
        {
            if (!typeof(MonoBehaviour).IsAssignableFrom(t) || t == typeof(mud.CameraController) || t == typeof(mud.InputController))
                return false;
            FieldInfo f = t.GetField("instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return f != null && f.FieldType == t && t.GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly) != null;
        }

        // A frame steps the game's clock by the wall time since the last one, at most Unity's
        // maximumDeltaTime (1/3 s), and realtimeSinceStartup by all of it, as in Unity, so the client's
        // clock keeps up with the server's however slowly the frames run.
        DateTime lastFrame = DateTime.UtcNow;

        public void Frame()
        {
            DateTime now = DateTime.UtcNow;
            float real = (float)(now - lastFrame).TotalSeconds;
            EngineHost.Frame(Math.Min(real, 1f / 3f), real);
            lastFrame = now;
        }

        // Runs frames at game speed (one frame per FrameTime of real time) for the given seconds.
        public void Wait(float seconds)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < end)
            {
                Frame();
                Thread.Sleep((int)(FrameTime * 1000));
            }
        }

        // Runs frames until done holds or timeout real seconds pass.
        public bool RunUntil(Func<bool> done, float timeout = 20f)
        {
            bool reached = EngineHost.RunUntil(done, timeout, FrameTime);
            lastFrame = DateTime.UtcNow; // its frames stepped the clocks already
            return reached;
        }

        // One command a line: call T.method [args], type T.field text, set T.field value, key name
        // (pressed for a frame), click path, tap/drag/swipe (see Finger), wait seconds, show T, add T,
        // quit. A number in a path indexes a list; a call's argument for an object (a button...) is such
        // a path. Returns what the command prints.
        public string Do(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return "";
            string arg = parts.Length > 1 ? parts[1] : "";
            string rest = parts.Length > 2 ? parts[2] : "";
            switch (parts[0])
            {
                case "call":
                    return Call(arg, rest);
                case "type":
                    {
                        object input = Member(arg);
                        ((UIInput)input).value = rest;
                        return "";
                    }
                case "click":
                    {
                        GameObject go = Object(Target(arg + (rest.Length > 0 ? " " + rest : "")));
                        if (go == null)
                            return "no object " + arg;
                        UICamera.Click(go);
                        return "";
                    }
                case "wait":
                    Wait(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                    return "";
                case "show":
                    return Show(arg);
                case "add":
                    {
                        Type t = GameType(arg);
                        SceneBuilder.Create(t.Name, t);
                        return "";
                    }
                case "set":
                    {
                        int dot = arg.LastIndexOf('.');
                        object o = Member(arg.Substring(0, dot));
                        FieldInfo f = o.GetType().GetField(arg.Substring(dot + 1), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        f.SetValue(o, Convert.ChangeType(rest, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                        return "";
                    }
                case "key":
                    Input.SetKey(arg, true);
                    Frame();
                    Input.SetKey(arg, false);
                    return "";
                case "tap":
                case "drag":
                case "swipe":
                    Finger(parts[0], (arg + " " + rest).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList());
                    return "";
                default:
                    return "unknown command " + parts[0];
            }
        }

        // A finger on the screen, a frame a step, as the engine's touch and mouse: `tap POINT`, `drag PATH
        // POINT [seconds]` (a UI object, which hears NGUI's drag, to a point), `swipe POINT POINT [seconds]`.
        // A point is "x y" in pixels from the bottom left, or a path to a UI object or to a Vector3 in the
        // UI's units (640 high, 0 at the centre), as the guide's hand is placed.
        void Finger(string kind, List<string> w)
        {
            GameObject go = null;
            List<Vector3> points = new List<Vector3>();
            float seconds = 0.2f, x, y;
            if (kind == "drag")
            {
                go = Object(Target(w[0]));
                points.Add(ScreenPoint(go));
                w.RemoveAt(0);
            }
            for (int i = 0; i < w.Count; i++)
            {
                if (!Number(w[i], out x))
                    points.Add(ScreenPoint(Target(w[i])));
                else if (i + 1 < w.Count && Number(w[i + 1], out y))
                {
                    points.Add(new Vector3(x, y, 0f));
                    i++;
                }
                else
                    seconds = x;
            }
            Vector3 a = points[0], b = points[points.Count - 1], last = a;
            int n = kind == "tap" ? 0 : Math.Max(1, (int)Math.Round(seconds / FrameTime));
            if (go != null)
                UICamera.Press(go);
            for (int i = 0; i <= n + 1; i++)
            {
                TouchPhase phase = i == 0 ? TouchPhase.Began : i <= n ? TouchPhase.Moved : TouchPhase.Ended;
                Vector3 p = Vector3.Lerp(a, b, Math.Min(i, n) / (float)Math.Max(n, 1));
                Input.SetMousePosition(p);
                Input.SetMouseButton(0, phase != TouchPhase.Ended);
                Input.SetTouches(new Touch(0, p, phase));
                Frame(); // one frame a step (the touch lasts that frame), a finger's input taking its time on the wall clock
                Thread.Sleep((int)(FrameTime * 1000));
                if (go != null && phase == TouchPhase.Moved)
                    UICamera.Drag(go, p - last);
                last = p;
            }
            if (go != null)
                UICamera.Release(go);
        }

        static bool Number(string s, out float v)
        {
            return float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v);
        }

        // Where an object (its box's middle, or a point in the UI's units) shows on the screen, in pixels:
        // the main camera draws the world's layers (the project's own: Home, Terrain, Units), NGUI the others.
        static Vector3 ScreenPoint(object o)
        {
            GameObject go = Object(o);
            if (go != null && go.layer >= LayerMask.NameToLayer("Home"))
                return Camera.main.WorldToScreenPoint(go.transform.TransformPoint(go.GetComponent("BoxCollider") is BoxCollider box ? box.center : Vector3.zero));
            Vector3 ui = go != null ? GameObject.Find("UI Root").transform.InverseTransformPoint(go.transform.position) : (Vector3)o;
            float scale = Screen.height / 640f;
            return new Vector3(ui.x * scale + Screen.width / 2f, ui.y * scale + Screen.height / 2f, 0f);
        }

        // An object by its path in the scene (UI Root/UIMovie/bkslot), or a member's value (UIMap.objList.1).
        static object Target(string path)
        {
            GameObject go = GameObject.Find(path);
            return go != null || path.Contains("/") ? go : Member(path);
        }

        static GameObject Object(object o)
        {
            return o is Component c ? c.gameObject : o as GameObject;
        }

        // The scene's instance of a screen or manager (its static `instance`, hidden or not).
        static Component Instance(string typeName)
        {
            Type t = GameType(typeName);
            FieldInfo f = t.GetField("instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            object o = f != null && f.FieldType == t ? f.GetValue(null) : UnityEngine.Object.FindObjectOfType(t);
            return (Component)o ?? throw new ArgumentException("no " + typeName + " in the scene");
        }

        // A type of the game by its full name, or by its name alone for one in a namespace.
        static Type GameType(string name)
        {
            return game.GetType(name) ?? game.GetTypes().FirstOrDefault(t => t.Name == name) ?? throw new ArgumentException("no type " + name);
        }

        // Type.field or Type.field.field...: the value of a member of the scene's instance of Type, or
        // of a static field of a class that is not a component.
        static object Member(string path)
        {
            string[] names = path.Split('.');
            Type t = GameType(names[0]);
            if (!typeof(Component).IsAssignableFrom(t))
                return Walk(t.GetField(names[1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null), names.Skip(2));
            return Walk(Instance(names[0]), names.Skip(1));
        }

        static object Walk(object o, IEnumerable<string> names)
        {
            foreach (string name in names)
            {
                Type t = o.GetType();
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                int i;
                // A name that is no member of a component names a component beside it (T.field.TweenPosition).
                o = f != null ? f.GetValue(o) : !int.TryParse(name, out i) ? (t.GetProperty(name) is PropertyInfo p ? p.GetValue(o) : ((Component)o).gameObject.GetComponent(name))
                    : o is System.Collections.IList l ? l[i] : t.GetMethod("get_Item").Invoke(o, new object[] { i });
            }
            return o;
        }

        static string Call(string target, string args)
        {
            int dot = target.LastIndexOf('.');
            object o = dot > target.IndexOf('.') ? Member(target.Substring(0, dot)) : Instance(target.Substring(0, dot));
            string name = target.Substring(dot + 1);
            string[] a = args.Length == 0 ? new string[0] : args.Split(' ');
            MethodInfo m = o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == name && x.GetParameters().Count(p => !p.IsOptional) <= a.Length && x.GetParameters().Length >= a.Length)
                ?? throw new ArgumentException("no method " + target + " taking " + a.Length + " arguments");
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                values[i] = i >= a.Length ? ps[i].DefaultValue : Arg(a[i], ps[i].ParameterType);
            object r = m.Invoke(o, values);
            if (r is System.Collections.IEnumerator e)
                ((MonoBehaviour)o).StartCoroutine(e);
            return r == null || r is System.Collections.IEnumerator ? "" : r.ToString();
        }

        // A command's argument: an enum member by name, a number where any object is taken (a slot's data
        // id), a member path where a scene object is taken.
        static object Arg(string a, Type t)
        {
            int n;
            if (typeof(UnityEngine.Object).IsAssignableFrom(t))
                return Member(a);
            if (t.IsEnum)
                return Enum.Parse(t, a);
            if (t == typeof(object) && int.TryParse(a, out n))
                return n;
            return Convert.ChangeType(a, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        // What the player sees of a screen: its active labels, sprites, textures and bars, by path under it.
        public static string Show(string typeName)
        {
            Component c = Instance(typeName);
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(typeName + (c.gameObject.activeInHierarchy ? "" : " (hidden)"));
            foreach (UIWidget w in c.GetComponentsInChildren<UIWidget>(false))
            {
                string text = w is UILabel l ? l.text : w is UISprite s && !string.IsNullOrEmpty(s.spriteName) ? "[" + s.spriteName + "]"
                    : w is UITexture x && x.mainTexture != null ? "[" + x.mainTexture.name + "]" : null;
                if (string.IsNullOrEmpty(text) || !w.enabled)
                    continue;
                sb.AppendLine("  " + PathUnder(w.transform, c.transform) + ": " + text);
            }
            foreach (UIProgressBar bar in c.GetComponentsInChildren<UIProgressBar>(false))
                sb.AppendLine("  " + PathUnder(bar.transform, c.transform) + ": " + bar.value.ToString("0.00"));
            return sb.ToString();
        }

        static string PathUnder(Transform t, Transform root)
        {
            string p = t.name;
            for (Transform x = t.parent; x != null && x != root; x = x.parent)
                p = x.name + "/" + p;
            return p;
        }
    }
}
