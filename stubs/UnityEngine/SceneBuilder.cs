// Unity engine stand-in (host's part): builds scene objects as a loaded scene or prefab would have them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class SceneBuilder
    {
        internal static bool building;
        static int mark;

        /// <summary>Host hook: gives a prefab placeholder (named after its asset) what the missing asset carried
        /// beyond art, e.g. a tag, a layer or a component.</summary>
        public static Action<GameObject> Prefab;

        /// <summary>Which types are the project's own (filled recursively, cloned by Unity's serialization rule).</summary>
        public static Func<Type, bool> IsOwnType = t =>
        {
            var n = t.Assembly.GetName().Name;
            return n == "Game" || n.StartsWith("Game.");
        };

        /// <summary>Creates an object with the components, fills their serialized Object fields with new
        /// child objects (recursively for own components), then runs Awake/OnEnable over the new objects.</summary>
        public static GameObject Create(string name, params Type[] components)
        {
            GameObject go = null;
            Scene(() =>
            {
                go = new GameObject(name) { sceneBuilt = true };
                foreach (var t in components) go.AddComponent(t);
                foreach (var c in go.components.ToArray()) Fill(c, new Stack<Type>());
            });
            return go;
        }

        /// <summary>Adds one more element, built as the first, to the list field of c (a prefab's list holds as
        /// many as its screen indexes). Call inside Scene.</summary>
        public static void Add(Component c, string field)
        {
            var f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var l = (IList)f.GetValue(c);
            l.Add(Make(f.FieldType.GetGenericArguments()[0], field, c.transform, new Stack<Type>()));
        }

        /// <summary>A child named name under parent carrying the components, built as Create does.</summary>
        public static GameObject Child(Transform parent, string name, params Type[] components)
        {
            var g = Create(name, components);
            g.transform.SetParent(parent, false);
            return g;
        }

        // A component that a script fetches from a scene-built object which lacks it: the prefab carried
        // it, so it is added (and filled) there.
        internal static Component Supply(GameObject g, Type type)
        {
            if (type.IsAbstract || type == typeof(Transform) || !typeof(Component).IsAssignableFrom(type)) return null;
            Component c = null;
            Scene(() => { c = g.AddComponent(type); Fill(c, new Stack<Type>()); });
            if (c is MonoBehaviour mb && !mb.awoken && !building && g.activeInHierarchy) Life.Activate(mb);
            return c;
        }

        /// <summary>Fills c's unset serialized Object fields as Create does, then wakes the new objects.</summary>

        /// <summary>Runs build (which may call Create, new GameObject, AddComponent...) with the life cycle held
        /// back, then runs Awake and OnEnable for every component created meanwhile, as after a scene load.</summary>
        public static void Scene(Action build)
        {
            if (building) { build(); return; }
            building = true;
            mark = GameObject.all.Count;
            try { build(); }
            finally { building = false; }
            foreach (var g in GameObject.all.Skip(mark).ToArray())
                if (g.activeInHierarchy)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && !mb.awoken) Life.Activate(mb);
        }

        static bool Fillable(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsDefined(typeof(HideInInspector), true)
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        static void Fill(Component c, Stack<Type> stack)
        {
            var type = c.GetType();
            if (!IsOwnType(type) || stack.Contains(type)) return;
            stack.Push(type);
            for (var t = type; t != null && IsOwnType(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Fillable(f)) continue;
                    var ft = f.FieldType;
                    var v = f.GetValue(c);
                    if (typeof(Object).IsAssignableFrom(ft))
                    {
                        // a component made with new (on no object) is Unity's fake null: the scene's value replaces it
                        if ((object)v == null || v is Component k && (object)k.gameObject == null) f.SetValue(c, Make(ft, f.Name, c.transform, stack));
                    }
                    else if (ft.IsArray && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                    {
                        if (v != null && ((Array)v).Length > 0) continue;
                        var a = Array.CreateInstance(ft.GetElementType(), 1);
                        a.SetValue(Make(ft.GetElementType(), f.Name, c.transform, stack), 0);
                        f.SetValue(c, a);
                    }
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && typeof(Object).IsAssignableFrom(ft.GetGenericArguments()[0]))
                    {
                        var l = (IList)v ?? (IList)Activator.CreateInstance(ft);
                        if (l.Count > 0) continue;
                        l.Add(Make(ft.GetGenericArguments()[0], f.Name, c.transform, stack));
                        f.SetValue(c, l);
                    }
                    else if (ft == typeof(string) && v == null) f.SetValue(c, ""); // Unity serializes an unset string as ""
                }
            stack.Pop();
        }

        static Object Make(Type ft, string name, Transform parent, Stack<Type> stack)
        {
            if (ft == typeof(GameObject) || ft == typeof(Object) || typeof(Component).IsAssignableFrom(ft))
            {
                var g = new GameObject(name) { sceneBuilt = true };
                g.transform.SetParent(parent, false);
                if (ft == typeof(GameObject) || ft == typeof(Object)) return g;
                if (ft == typeof(Transform) || ft == typeof(Component)) return g.transform;
                if (ft.IsAbstract) return null;
                var comp = g.AddComponent(ft);
                foreach (var c in g.components.ToArray()) Fill(c, stack);
                return comp;
            }
            if (ft.IsAbstract || ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            var o = (Object)Activator.CreateInstance(ft, true);
            o.name = name;
            return o;
        }
    }
}
