// Stand-in for Unity's object model: Object (destroyed == null, Destroy, Instantiate as a deep copy,
// DontDestroyOnLoad, FindObjectsOfType), GameObject, Component, Behaviour, MonoBehaviour, Transform,
// RectTransform, the attributes the scripts carry, and Debug. Messages are called by name (EngineLoop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal string _name = "";
        [NonSerialized] internal bool destroyed, pendingDestroy;

        public string name
        {
            get => this is Component c && !ReferenceEquals(c.go, null) ? c.go._name : _name;
            set { if (this is Component c && !ReferenceEquals(c.go, null)) c.go._name = value; else _name = value; }
        }

        internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        // ---- destruction (deferred to the end of the frame, like Unity) ----
        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.pendingDestroy) return;
            obj.pendingDestroy = true;
            EngineLoop.destroyQueue.Add(obj);
        }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (t <= 0) Destroy(obj); else EngineLoop.timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time._time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.go;
            // A component or child object here marks its whole root as kept across scene loads,
            // while Unity's DontDestroyOnLoad only works on root objects and their components.
            if (!IsNull(g)) g.transform.root.go.dontDestroy = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            foreach (var g in EngineLoop.objects)
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (g is T tg) r.Add(tg);
                foreach (var c in g.comps) if (c is T t && !c.destroyed) r.Add(t);
            }
            return r.ToArray();
        }

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, worldPositionStays, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, false, Tuple.Create(position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, false, Tuple.Create(position, rotation));
        public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public readonly Type m_Type0; public RequireComponent(Type t) { m_Type0 = t; } }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> comps = new List<Component>();
        internal bool active = true, prefab, dontDestroy, prefabDirty;
        string _tag = "Untagged";
        /// <summary>
        /// Any int is accepted here, while Unity's layer setter only takes 0 to 31 and logs an
        /// error for other values.
        /// </summary>
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            _name = name;
            EngineLoop.objects.Add(this);
            Attach(new RectTransform());
        }

        internal void Attach(Component c)
        {
            c.go = this; c.order = ++EngineLoop.counter; comps.Add(c);
            if (c is MonoBehaviour m) EngineLoop.behaviours.Add(m);
        }

        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is taken as the tag here and null becomes Untagged, while Unity gives an
        /// error for a tag that is not defined in its tag manager.
        /// </summary>
        public string tag { get => _tag; set => _tag = value ?? "Untagged"; }
        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                if (prefab || destroyed) return false;
                for (var t = transform; !ReferenceEquals(t, null); t = t.parentT) if (!t.go.active) return false;
                return true;
            }
        }
        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool before = activeInHierarchy; active = value; bool after = activeInHierarchy;
            if (before && !after) EngineLoop.Deactivate(this);
            else if (!before && after) EngineLoop.Activate(this);
        }

        public T GetComponent<T>() { foreach (var c in comps) if (c is T t && !c.destroyed) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c; return null; }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default;
            T t = GetComponent<T>();
            if (t != null) return t;
            foreach (var ch in transform.children.ToArray())
            {
                t = ch.go.GetComponentInChildren<T>(includeInactive);
                if (t != null) return t;
            }
            return default;
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; !ReferenceEquals(t, null); t = t.parentT) { T c = t.go.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rq in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(rq.m_Type0) == null) AddComponent(rq.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (prefab) transform.root.go.prefabDirty = true;
            if (c is MonoBehaviour m && activeInHierarchy) EngineLoop.Wake(m);
            return c;
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] p = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var g in EngineLoop.objects)
                    if (!g.destroyed && g._name == p[0] && ReferenceEquals(g.transform.parentT, null) && g.activeInHierarchy)
                    { var t = g.transform.Find(p[1]); if (!ReferenceEquals(t, null) && t.go.activeInHierarchy) return t.go; }
                return null;
            }
            foreach (var g in EngineLoop.objects) if (!g.destroyed && g._name == name && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var g in EngineLoop.objects) if (!g.destroyed && g._tag == tag && g.activeInHierarchy) return g;
            return null;
        }

        /// <summary>Stand-in only: makes this object and its children an asset (no messages, not found by
        /// Find/FindObjectsOfType/FindGameObjectWithTag, kept across scene loads). Instantiate gives a live copy.</summary>
        public GameObject MarkAsPrefab()
        {
            void Mark(GameObject g) { g.prefab = true; foreach (var ch in g.transform.children) Mark(ch.go); }
            Mark(this);
            SceneFill.FillPrefab(this);
            return this;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal long order;
        public GameObject gameObject => go;
        public Transform transform => ReferenceEquals(go, null) ? null : go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => ReferenceEquals(go, null) ? default : go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;
        public bool enabled
        {
            get => enabledField;
            set
            {
                if (enabledField == value) return;
                enabledField = value;
                if (this is MonoBehaviour m && !destroyed && !ReferenceEquals(go, null) && go.activeInHierarchy)
                {
                    if (value) EngineLoop.Wake(m); else EngineLoop.Disable(m);
                }
            }
        }
        public bool isActiveAndEnabled => enabledField && !ReferenceEquals(go, null) && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, enableSent, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (ReferenceEquals(go, null) || destroyed || !go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutine.Start(this, routine);
        }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = EngineLoop.FindMethod(GetType(), methodName);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            if (ReferenceEquals(go, null) || !go.activeInHierarchy) return StartCoroutine((IEnumerator)null);
            object r;
            try { r = m.Invoke(this, null); } catch (Exception e) { EngineLoop.Report(e); return null; }
            return StartCoroutine(r as IEnumerator);
        }
        public void StopAllCoroutines() { foreach (var c in EngineLoop.coroutines) if (c.owner == (object)this) c.done = true; }

        public void Invoke(string methodName, float time) => EngineLoop.invokes.Add(new EngineLoop.Timer { owner = this, method = methodName, at = Time._time + time });
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lpos;
        internal Quaternion lrot = Quaternion.identity;
        internal Vector3 lscale = Vector3.one;

        public Vector3 localPosition { get => lpos; set => lpos = value; }
        public Quaternion localRotation { get => lrot; set => lrot = value; }
        public Vector3 localScale { get => lscale; set => lscale = value; }
        public Vector3 position
        {
            get => ReferenceEquals(parentT, null) ? lpos : parentT.TransformPoint(lpos);
            set => lpos = ReferenceEquals(parentT, null) ? value : parentT.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => ReferenceEquals(parentT, null) ? lrot : parentT.rotation * lrot;
            set => lrot = ReferenceEquals(parentT, null) ? value : Quaternion.Inverse(parentT.rotation) * value;
        }
        /// <summary>
        /// Scales are multiplied component by component and rotation is ignored, while Unity's
        /// lossyScale takes the parents' rotations into account.
        /// </summary>
        public Vector3 lossyScale => ReferenceEquals(parentT, null) ? lscale : Vector3.Scale(parentT.lossyScale, lscale);

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = lpos + lrot * Vector3.Scale(lscale, p);
            return ReferenceEquals(parentT, null) ? q : parentT.TransformPoint(q);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = ReferenceEquals(parentT, null) ? p : parentT.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(lrot) * (q - lpos), lscale);
        }
        static Vector3 Div(Vector3 a, Vector3 s) => new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (!ReferenceEquals(t.parentT, null)) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public bool IsChildOf(Transform p) { for (var t = this; !ReferenceEquals(t, null); t = t.parentT) if (ReferenceEquals(t, p)) return true; return false; }

        public Transform Find(string n)
        {
            Transform cur = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in cur.children) if (!c.destroyed && c.go._name == part) { next = c; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (IsNull(p)) p = null;
            if (ReferenceEquals(p, parentT)) return;
            if (p != null && p.IsChildOf(this)) { Debug.LogError("SetParent: the new parent is a child of " + name); return; }
            bool before = go.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; lscale = Div(ws, p == null ? Vector3.one : p.lossyScale); }
            if (p != null && p.go.prefab && !go.prefab) { void M(GameObject g) { g.prefab = true; foreach (var c in g.transform.children) M(c.go); } M(go); p.root.go.prefabDirty = true; }
            bool after = go.activeInHierarchy;
            if (before && !after) EngineLoop.Deactivate(go);
            else if (!before && after) EngineLoop.Activate(go);
        }

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }
        public void Rotate(Vector3 eulers) => lrot = lrot * Quaternion.Euler(eulers);
        public void Translate(Vector3 translation) => position = position + rotation * translation;
    }

    /// <summary>Every GameObject's transform is one of these, so GetComponent&lt;RectTransform&gt;() works on UI objects.
    /// anchoredPosition is the local position's x/y (anchors at the parent's centre).</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition { get => new Vector2(lpos.x, lpos.y); set { lpos.x = value.x; lpos.y = value.y; } }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine("[log] " + message);
        public static void LogError(object message) => Console.Error.WriteLine("[error] " + message);
    }

    /// <summary>Instantiate: a deep copy of a GameObject and its children. New component instances (field initialisers
    /// run), serialized fields copied, lists/arrays/[Serializable] values deep-copied, references into the copied
    /// hierarchy remapped to the copies.</summary>
    static class Cloner
    {
        internal static readonly Assembly Engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Transform parent, bool worldStays, Tuple<Vector3, Quaternion> place)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (ReferenceEquals(src, null))
            {
                var copy = (Object)CopyObject(original, new Dictionary<Object, Object>(), 0, true);
                copy._name = original._name + "(Clone)"; copy.destroyed = copy.pendingDestroy = false;
                return copy;
            }
            if (src.prefab && src.prefabDirty) { SceneFill.FillPrefab(src.transform.root.go); }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root;
            bool defer = EngineLoop.deferMessages; EngineLoop.deferMessages = true;
            try
            {
                root = Tree(src, null, map, pairs);
                root._name = src._name + "(Clone)";
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
                if (parent != null) root.transform.SetParent(parent, worldStays);
                if (place != null) { root.transform.position = place.Item1; root.transform.rotation = place.Item2; }
            }
            finally { EngineLoop.deferMessages = defer; }
            if (root.activeInHierarchy) EngineLoop.Activate(root);
            return map[original];
        }

        static GameObject Tree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src._name) { layer = src.layer, active = src.active };
            g.tag = src.tag;
            Transform st = src.transform, t = g.transform;
            t.lpos = st.lpos; t.lrot = st.lrot; t.lscale = st.lscale;
            ((RectTransform)t).sizeDelta = ((RectTransform)st).sizeDelta;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            map[src] = g; map[st] = t;
            foreach (var c in src.comps.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n; pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (var ch in st.children.ToArray()) if (!ch.destroyed) Tree(ch.go, t, map, pairs);
            return g;
        }

        // Fields Unity would serialize: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type.
        // For the stand-in's own engine classes every instance field is state and is copied.
        internal static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var r)) return r;
            var list = new List<FieldInfo>();
            for (var k = type; k != null && k != typeof(Component) && k != typeof(Object) && k != typeof(object); k = k.BaseType)
                foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsLiteral) continue;
                    if (k.Assembly == Engine) { list.Add(f); continue; }
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                    if (Serializable(f.FieldType)) list.Add(f);
                }
            return fieldCache[type] = list.ToArray();
        }

        // Unity serializes no list of lists or arrays.
        static bool IsList(Type t) => t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !IsList(t.GetElementType()) && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && !IsList(t.GetGenericArguments()[0]) && Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == Engine) return t.IsValueType;
            if (t.Assembly == typeof(object).Assembly || t.IsInterface || t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, Copy(f.GetValue(from), map, 0));
        }

        internal static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            var t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth), i);
                return n;
            }
            if (v is IList l && t.IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var e in l) n.Add(Copy(e, map, depth));
                return n;
            }
            if (v is IDictionary d)
            {
                var n = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in d) n[e.Key] = Copy(e.Value, map, depth);
                return n;
            }
            if (depth < 10 && t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && t.Assembly != typeof(object).Assembly)
                return CopyObject(v, map, depth + 1, false);
            return v;
        }

        static object CopyObject(object v, Dictionary<Object, Object> map, int depth, bool asset)
        {
            var t = v.GetType();
            object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
            if (asset) { for (var k = t; k != null && k != typeof(object); k = k.BaseType) foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) f.SetValue(n, Copy(f.GetValue(v), map, depth)); }
            else foreach (var f in Fields(t)) f.SetValue(n, Copy(f.GetValue(v), map, depth));
            return n;
        }
    }
}
