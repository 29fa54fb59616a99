// Stand-in for Unity's scene loading (UnityEngine.SceneManagement). Unity's scene content comes from the
// start (SceneManager.RegisterScene, stand-in only); this file gives the generic half: unload, build with
// messages held back, fill (stand-in only) each reference the build left empty, then Awake/OnEnable in creation order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public GameObject[] GetRootGameObjects() =>
            EngineLoop.objects.Where(g => !g.destroyed && !g.prefab && !g.dontDestroy && ReferenceEquals(g.transform.parentT, null)).ToArray();
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string active = "", pending;

        /// <summary>Stand-in only: the content of a scene, built from the project's own components.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        /// <summary>Takes effect at the end of the current frame, like Unity.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static Scene GetActiveScene() => new Scene { name = active };
        /// <summary>Stand-in only: serialized fields that the scene and prefab content leave set to None, so the fill pass
        /// passes them over (Unity's content says so field by field).</summary>
        public static void LeaveEmpty(Type type, params string[] fields) { foreach (var f in fields) empty.Add(type.FullName + "." + f); }
        internal static readonly HashSet<string> empty = new HashSet<string>();

        internal static void RunPending() { if (pending != null) LoadSceneNow(pending); }

        /// <summary>Stand-in only: loads a scene at once.</summary>
        public static void LoadSceneNow(string name)
        {
            pending = null;
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered (SceneManager.RegisterScene).");
                return;
            }
            foreach (var g in EngineLoop.objects.ToArray())
                if (!g.destroyed && !g.prefab && ReferenceEquals(g.transform.parentT, null) && !g.dontDestroy) EngineLoop.DestroyNow(g);
            EngineLoop.FlushDestroys();
            active = name;
            bool defer = EngineLoop.deferMessages; EngineLoop.deferMessages = true;
            List<GameObject> sceneObjs;
            try
            {
                try { build(); } catch (Exception e) { EngineLoop.Report(e); }
                sceneObjs = InScene();
                var all = sceneObjs.SelectMany(g => g.comps).Where(c => !c.destroyed).ToList();
                foreach (var c in all) SceneFill.Fill(c, c.go, t => One(all, t));
                sceneObjs = InScene();
            }
            finally { EngineLoop.deferMessages = defer; }
            foreach (var m in sceneObjs.SelectMany(g => g.comps).OfType<MonoBehaviour>().OrderBy(m => m.order).ToList())
                if (!m.destroyed && m.go.activeInHierarchy) EngineLoop.Wake(m);
        }

        static List<GameObject> InScene() => EngineLoop.objects.Where(g => !g.destroyed && !g.prefab && !g.transform.root.go.dontDestroy).ToList();

        internal static Object One(IEnumerable<Component> comps, Type t)
        {
            Component found = null;
            foreach (var c in comps) if (t.IsInstanceOfType(c) && !c.destroyed) { if (found != null) return null; found = c; }
            return found;
        }
    }
}

namespace UnityEngine
{
    /// <summary>Stand-in only, not Unity's (Unity leaves a reference its file does not set empty): the scene and prefab
    /// files are missing, so a serialized field their content left null gets what those files held, blank: "" / empty
    /// list / the scene's single instance of a game component / a blank placeholder child carrying an engine component /
    /// a blank asset.</summary>
    static class SceneFill
    {
        internal static void FillPrefab(GameObject root)
        {
            root.prefabDirty = false;
            var all = new List<Component>();
            void Walk(GameObject g) { all.AddRange(g.comps); foreach (var ch in g.transform.children) Walk(ch.go); }
            Walk(root);
            foreach (var c in all) if (!c.destroyed) Fill(c, c.go, t => SceneManagement.SceneManager.One(all, t));
            root.prefabDirty = false;
        }

        internal static void Fill(object target, GameObject host, Func<Type, Object> lookup, int depth = 0)
        {
            var type = target.GetType();
            if (type.Assembly == Cloner.Engine || depth > 10) return;
            foreach (var f in Cloner.Fields(type))
            {
                if (f.DeclaringType.Assembly == Cloner.Engine) continue;
                object v = f.GetValue(target);
                if (v == null)
                {
                    if (SceneManagement.SceneManager.empty.Contains(f.DeclaringType.FullName + "." + f.Name)) continue;
                    v = Blank(f.FieldType, f.Name, host, lookup, depth);
                    if (v != null) f.SetValue(target, v);
                }
                else if (v is IList list && !(v is Object))
                {
                    Type et = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
                    for (int i = 0; i < list.Count; i++)
                    {
                        if (list[i] == null && typeof(Object).IsAssignableFrom(et) && (et.Assembly == Cloner.Engine || !typeof(Component).IsAssignableFrom(et)))
                            list[i] = Blank(et, f.Name + "[" + i + "]", host, lookup, depth);
                        else if (list[i] != null && !(list[i] is Object) && !et.IsValueType && et != typeof(string)) Fill(list[i], host, lookup, depth + 1);
                    }
                }
                else if (!(v is Object) && !f.FieldType.IsValueType && !(v is string)) Fill(v, host, lookup, depth + 1);
            }
        }

        static readonly Dictionary<Type, Type> concrete = new Dictionary<Type, Type>
        {
            { typeof(Collider), typeof(BoxCollider) }, { typeof(UI.Graphic), typeof(UI.Image) }, { typeof(UI.MaskableGraphic), typeof(UI.Image) },
            { typeof(UI.Selectable), typeof(UI.Button) }, { typeof(Component), typeof(Transform) }, { typeof(Behaviour), typeof(Transform) },
            { typeof(Texture), typeof(Texture2D) },
        };

        static object Blank(Type ft, string name, GameObject host, Func<Type, Object> lookup, int depth)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (concrete.TryGetValue(ft, out var c)) ft = c;
            if (ft == typeof(GameObject)) return Placeholder(name, host, false);
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (ft.Assembly != Cloner.Engine) return lookup(ft);
                if (ft.IsAbstract) return null;
                var g = Placeholder(name, host, true);
                return typeof(Transform).IsAssignableFrom(ft) ? g.transform : g.AddComponent(ft);
            }
            if (typeof(Object).IsAssignableFrom(ft))
            {
                if (ft.IsAbstract) return null;
                var a = (Object)Activator.CreateInstance(ft, true);
                a.name = name;
                return a;
            }
            if (!ft.IsValueType && Cloner.Serializable(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
            {
                var o = Activator.CreateInstance(ft);
                Fill(o, host, lookup, depth + 1);
                return o;
            }
            return null;
        }

        /// <summary>A blank child named after the field; a GameObject field's placeholder starts inactive (a closed panel).</summary>
        static GameObject Placeholder(string name, GameObject host, bool active)
        {
            var g = new GameObject(name) { active = active };
            g.transform.SetParent(host.transform, false);
            return g;
        }
    }
}
