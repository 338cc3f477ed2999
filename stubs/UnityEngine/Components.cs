// Unity engine stand-in: the other components and statics (Animation, Audio, Renderer, Camera, Physics, Input, Screen, GUI, ...); they keep the state set on them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4, iPodTouch4Gen, iPad2Gen, iPhone4S, iPad3Gen, iPhone5, iPodTouch5Gen, iPadMini1Gen, iPad4Gen, iPhone5C, iPhone5S, iPadAir1, iPadMini2Gen, iPhone6, iPhone6Plus }
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        BackQuote = 96, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323, Mouse1, Mouse2
    }

    /// <summary>
    /// Always Unknown, whereas Unity reports the actual device model on iOS.
    /// </summary>
    public static class iPhone { public static iPhoneGeneration generation { get { return iPhoneGeneration.Unknown; } } }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public class TrackedReference
    {
        public static bool operator ==(TrackedReference x, TrackedReference y) { return ReferenceEquals(x, y); }
        public static bool operator !=(TrackedReference x, TrackedReference y) { return !ReferenceEquals(x, y); }
        public static implicit operator bool(TrackedReference o) { return (object)o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class AnimationState : TrackedReference
    {
        public string name;
        /// <summary>
        /// New states get a length of one second whatever the clip, as no clip data exists here; in
        /// Unity length is the clip's duration in seconds.
        /// </summary>
        public float length = 1f, speed = 1f, time;
        public bool enabled;
        public WrapMode wrapMode;
    }

    public class AnimationClip : Object
    {
    }

    // Legacy animation: one state per clip name, made on demand; IsPlaying holds for length/speed seconds.
    public sealed class Animation : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        [NonSerialized] AnimationState current;
        [NonSerialized] float started;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public AnimationClip clip;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                // Any name gets a state made on first use, so Play never fails; Unity's indexer
                // gives null and Play returns false for a clip the component lacks.
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public bool IsPlaying(string name)
        {
            if (current == null || current.name != name || !enabled) return false;
            var wm = current.wrapMode != WrapMode.Default ? current.wrapMode : wrapMode;
            return wm == WrapMode.Loop || wm == WrapMode.PingPong || wm == WrapMode.ClampForever
                || current.speed == 0f || Time.time - started < current.length / Mathf.Abs(current.speed);
        }
        public bool Play() { return clip != null ? Play(clip.name) : current != null && Play(current.name); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        public bool Play(string name, PlayMode mode)
        {
            if (current != null) current.enabled = false;
            current = this[name];
            current.enabled = true;
            current.time = 0f;
            started = Time.time;
            return true;
        }
        public bool Play(PlayMode mode) { return Play(); }
        /// <summary>
        /// Fade lengths are ignored and the switch is immediate; Unity blends the two animations
        /// over fadeLength seconds.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name, mode); }
        public AnimationState CrossFadeQueued(string name) { return CrossFadeQueued(name, 0.3f, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
        public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue, PlayMode mode)
        {
            // When the current clip is still playing, the new clip replaces it at once and its
            // start time is moved later by what the old one had left, so only IsPlaying waits;
            // Unity queues a copy of the state that begins when the current clip ends. Example:
            // length 2, speed 1, started at 10, now 11: left is 1, so the new clip counts as
            // started at 12.
            if (queue == QueueMode.PlayNow || current == null || !IsPlaying(current.name)) Play(name, mode);
            else { float left = current.length / Mathf.Max(Mathf.Abs(current.speed), 1e-5f) - (Time.time - started); Play(name, mode); started += left; }
            return current;
        }
        public void Stop() { if (current != null) current.enabled = false; current = null; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip reports one second unless set; Unity gives the real length of the sound.
        /// </summary>
        public float length { get; set; } = 1f;
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool mute, loop;
        [NonSerialized] bool playing;
        [NonSerialized] float startedAt;
        public void Play() { playing = true; startedAt = Time.time; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public sealed class ParticleSystem : Component
    {
        [NonSerialized] bool playing;
        public void Play(bool withChildren) { playing = true; if (withChildren) ForChildren(p => p.playing = true); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { playing = false; if (withChildren) ForChildren(p => p.playing = false); }
        public void Clear(bool withChildren) { }
        void ForChildren(Action<ParticleSystem> a) { foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) a(p); }
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        [NonSerialized] Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue = 2000;
        public Material(Material source) { if (source != null) { props = new Dictionary<string, object>(source.props); shader = source.shader; renderQueue = source.renderQueue; name = source.name; } }
        public Material(Shader shader) { this.shader = shader; }
        public Material() { }
        public void SetColor(string n, Color c) { props[n] = c; }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 1;
        public int height { get; set; } = 1;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class RenderTexture : Texture
    {
        /// <summary>
        /// depth is ignored; Unity uses it as the bit count of the depth buffer.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }
    public class Mesh : Object
    {
    }

    public class Renderer : Component
    {
        [NonSerialized] Material mat;
        public Material sharedMaterial;
        public bool enabled = true;
        public int lightmapIndex = -1;
        public Vector4 lightmapTilingOffset;
        public Material material
        {
            // The copy keeps the shared material's name; Unity appends " (Instance)" to it.
            get { return mat ?? (mat = sharedMaterial != null ? new Material(sharedMaterial) : new Material()); }
            set { mat = value; sharedMaterial = value; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    // A simple perspective (or orthographic) camera model over Screen's size.
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, orthographicSize = 5f;
        public bool orthographic;
        public Rect rect = new Rect(0, 0, 1, 1);
        public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
        public float aspect { get { return (float)pixelWidth / Mathf.Max(1, pixelHeight); } }
        public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } }

        public static Camera main
        {
            get
            {
                foreach (var g in GameObject.all)
                    if (g.tag == "MainCamera" && g.activeInHierarchy)
                        foreach (var c in g.components) if (c is Camera cam && cam.enabled && !cam.destroyed) return cam;
                return null;
            }
        }

        float Tan { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            if (orthographic) return new Vector3(0.5f + v.x / (orthographicSize * aspect) * 0.5f, 0.5f + v.y / orthographicSize * 0.5f, v.z);
            float z = Mathf.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
            return new Vector3(0.5f + v.x / (z * Tan * aspect) * 0.5f, 0.5f + v.y / (z * Tan) * 0.5f, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float hx = (p.x - 0.5f) * 2f, hy = (p.y - 0.5f) * 2f;
            var v = orthographic ? new Vector3(hx * orthographicSize * aspect, hy * orthographicSize, p.z) : new Vector3(hx * p.z * Tan * aspect, hy * p.z * Tan, p.z);
            return transform.position + transform.rotation * v;
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); return new Vector3(pixelRect.x + v.x * pixelWidth, pixelRect.y + v.y * pixelHeight, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3((p.x - pixelRect.x) / pixelWidth, (p.y - pixelRect.y) / pixelHeight, p.z); }
        public Ray ViewportPointToRay(Vector3 p)
        {
            var near = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            var far = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f));
            return new Ray(near, far - near);
        }
        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        // Ray test in world space; false when the collider does not hit.
        internal virtual bool Hit(Ray ray, float max, out float dist, out Vector3 normal) { dist = 0f; normal = Vector3.up; return false; }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override bool Hit(Ray ray, float max, out float dist, out Vector3 normal)
        {
            dist = 0f; normal = Vector3.up;
            var t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin) - center, d = t.InverseTransformPoint(ray.origin + ray.direction) - center - o;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float h = Mathf.Abs(size[i]) * 0.5f;
                if (Mathf.Abs(d[i]) < 1e-9f) { if (o[i] < -h || o[i] > h) return false; continue; }
                float t1 = (-h - o[i]) / d[i], t2 = (h - o[i]) / d[i];
                if (t1 > t2) { var s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                tmax = Mathf.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmax < 0f) return false;
            // A ray starting inside the box hits at distance 0 here; Unity's raycasts skip
            // colliders that contain the ray's origin.
            float tl = Mathf.Max(tmin, 0f);
            var local = o + d * tl + center;
            dist = Vector3.Distance(ray.origin, t.TransformPoint(local));
            if (axis >= 0) { var n = Vector3.zero; n[axis] = -Mathf.Sign(d[axis]); normal = t.TransformDirection(n).normalized; }
            return dist <= max;
        }
    }

    public struct RaycastHit
    {
        internal Vector3 p, n;
        internal float d;
        internal Collider c;
        public Vector3 point { get { return p; } set { p = value; } }
        public Collider collider { get { return c; } }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            bool got = false;
            foreach (var g in GameObject.all)
            {
                if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
                foreach (var comp in g.components)
                    if (comp is Collider col && col.enabled && !col.destroyed)
                    {
                        float dist; Vector3 n;
                        if (col.Hit(ray, maxDistance, out dist, out n) && (!got || dist < hitInfo.d))
                        {
                            got = true;
                            hitInfo = new RaycastHit { p = ray.GetPoint(dist), n = n, d = dist, c = col };
                        }
                    }
            }
            return got;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit h; return Raycast(new Ray(origin, direction), out h, maxDistance, layerMask);
        }
    }

    public sealed class Projector : Behaviour
    {
        public float orthographicSize = 10f;
        [NonSerialized] Material mat;
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 unless the host sets it; Unity reports the real window size.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public struct Touch
    {
        /// <summary>
        /// fingerId is dropped and not exposed; Unity's Touch keeps it as fingerId to tell fingers
        /// apart.
        /// </summary>
        public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
        public Vector2 position { get; }
        public TouchPhase phase { get; }
    }

    // The host sets the input; each change takes effect with the next EngineHost.Frame.
    public static class Input
    {
        static readonly HashSet<string> keys = new HashSet<string>(), keysPending = new HashSet<string>(), keysPrev = new HashSet<string>();
        static readonly bool[] buttons = new bool[3], buttonsPending = new bool[3], buttonsPrev = new bool[3];
        static Vector3 mouse, mousePending;
        static Touch[] touchList = new Touch[0], touchesPending = new Touch[0];

        /// <summary>Host: mouse position in pixels from the next frame on.</summary>
        public static void SetMousePosition(Vector3 position) { mousePending = position; }
        /// <summary>Host: mouse button held (true) or released from the next frame on.</summary>
        public static void SetMouseButton(int button, bool down) { buttonsPending[button] = down; }
        /// <summary>Host: key (Unity key name such as "a", "1", "escape", "f1", "`") held or released from the next frame on.</summary>
        public static void SetKey(string name, bool down) { if (down) keysPending.Add(name.ToLowerInvariant()); else keysPending.Remove(name.ToLowerInvariant()); }
        public static void SetKey(KeyCode key, bool down) { SetKey(Name(key), down); }
        /// <summary>Host: the touches of the next frame only.</summary>
        public static void SetTouches(params Touch[] touches) { touchesPending = touches ?? new Touch[0]; }

        internal static void BeginFrame()
        {
            keysPrev.Clear(); keysPrev.UnionWith(keys);
            keys.Clear(); keys.UnionWith(keysPending);
            Array.Copy(buttons, buttonsPrev, 3);
            Array.Copy(buttonsPending, buttons, 3);
            mouse = mousePending;
            touchList = touchesPending; touchesPending = new Touch[0];
        }
        internal static void Reset()
        {
            keys.Clear(); keysPending.Clear(); keysPrev.Clear();
            Array.Clear(buttons, 0, 3); Array.Clear(buttonsPending, 0, 3); Array.Clear(buttonsPrev, 0, 3);
            mouse = mousePending = Vector3.zero;
            touchList = touchesPending = new Touch[0];
        }

        static string Name(KeyCode k)
        {
            if (k >= KeyCode.A && k <= KeyCode.Z) return ((char)k).ToString();
            if (k >= KeyCode.Alpha0 && k <= KeyCode.Alpha9) return ((char)k).ToString();
            if (k >= KeyCode.F1 && k <= KeyCode.F12) return "f" + (k - KeyCode.F1 + 1);
            switch (k)
            {
                case KeyCode.BackQuote: return "`";
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                // Mouse key codes become "mouse0" to "mouse2" and are read only from SetKey, not
                // from the mouse buttons; in Unity GetKey(KeyCode.Mouse0) follows the left mouse
                // button.
                default: return k.ToString().ToLowerInvariant();
            }
        }

        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttons[button] && !buttonsPrev[button]; }
        public static bool GetMouseButtonUp(int button) { return !buttons[button] && buttonsPrev[button]; }
        public static bool GetKey(string name) { return keys.Contains(name.ToLowerInvariant()); }
        public static bool GetKey(KeyCode key) { return GetKey(Name(key)); }
        public static bool GetKeyDown(string name) { name = name.ToLowerInvariant(); return keys.Contains(name) && !keysPrev.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
        public static bool GetKeyUp(string name) { name = name.ToLowerInvariant(); return !keys.Contains(name) && keysPrev.Contains(name); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(Name(key)); }
        public static float GetAxis(string axisName) { return 0f; } // the host gives no axis input
        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class GUI
    {
        /// <summary>
        /// Nothing is drawn and Button never returns true, so code meant for a click never runs;
        /// Unity draws the control and returns true on the frame it is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
        public static void Label(Rect position, string text) { }
        /// <summary>
        /// The position comes back unchanged; Unity returns it moved by the user's scrolling.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) { return scrollPosition; }
        public static void EndScrollView() { }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor, ambientLight;
        public static float fogDensity, fogStartDistance, fogEndDistance;
        public static FogMode fogMode;
        internal static void Reset()
        {
            fog = false; fogColor = ambientLight = new Color(0.2f, 0.2f, 0.2f); fogDensity = 0.01f;
            fogStartDistance = 0f; fogEndDistance = 300f; fogMode = FogMode.ExponentialSquared;
        }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Does nothing; Unity merges the objects' meshes for static batching, which only changes
        /// how they are drawn.
        /// </summary>
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
    }
}
