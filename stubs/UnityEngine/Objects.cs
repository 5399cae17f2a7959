// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, Transform, Instantiate and Destroy.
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
        string objName;
        internal bool destroyed;
        public virtual string name { get => objName; set => objName = value; }
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (a || b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override string ToString() => name;
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
        public static void Destroy(Object obj, float t = 0) { if (obj) Engine.destroys.Add((obj, Engine.now + t)); }
        /// <summary>
        /// Has no effect in this stub; in Unity it keeps the object alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject() : this("New Game Object") { }
        public GameObject(string name) { this.name = name; transform = new Transform(); Attach(transform); Engine.objects.Add(this); }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
        public void SetActive(bool value) { if (active == value || destroyed) return; active = value; Engine.Refresh(this); }
        internal void Attach(Component c) { c.go = this; components.Add(c); }
        public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.destroyed) return t; return default; }
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is Behaviour b) { Engine.behaviours.Add(b); b.Sync(); }
            return c;
        }
        /// <summary>
        /// A message that no component handles is ignored silently, where Unity's default options
        /// log an error for a missing receiver.
        /// </summary>
        public void SendMessage(string method, object arg = null)
        {
            if (!activeInHierarchy) return;
            foreach (var c in components.ToArray()) if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, method, arg);
        }
        /// <summary>
        /// Matches the whole name only; Unity also treats a name containing '/' as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// An unknown tag gives an empty array here, unlike Unity, which throws for a tag that is
        /// not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public void SendMessage(string method, object arg = null) => go.SendMessage(method, arg);
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true, awoken, started, live;
        public bool enabled { get => enabledFlag; set { if (enabledFlag == value) return; enabledFlag = value; Sync(); } }
        internal void Sync()
        {
            if (destroyed) return;
            bool on = go.activeInHierarchy;
            if (on && !awoken) { awoken = true; Engine.Call(this, "Awake"); if (destroyed) return; on = go.activeInHierarchy; }
            if (!on && this is MonoBehaviour mb) Engine.StopRoutines(mb, null);
            bool want = on && enabledFlag;
            if (want == live) return;
            live = want;
            Engine.Call(this, want ? "OnEnable" : "OnDisable");
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; }
        public Vector3 eulerAngles { get => rotation.euler; set => rotation = new Quaternion { euler = value }; }
        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
        public Vector3 position
        {
            // Parent rotation is ignored: only parent positions and scales are combined, whereas
            // Unity also rotates the offset.
            get => parentT == null ? localPosition : parentT.position + Vector3.Scale(parentT.lossyScale, localPosition);
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 d = value - parentT.position, s = parentT.lossyScale;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        public Transform parent
        {
            get => parentT;
            set
            {
                if (ReferenceEquals(value, parentT)) return;
                var world = position;
                parentT?.children.Remove(this);
                parentT = value;
                value?.children.Add(this);
                position = world;
                Engine.Refresh(go);
            }
        }
        public void Translate(Vector3 v) => position += v;
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/')) if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
            return t;
        }
        public Transform FindChild(string path) => Find(path);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    internal static partial class Engine
    {
        // Instantiate: copies the tree; fields that point inside it are remapped to the copies.
        internal static Object Clone(Object original)
        {
            if (original is TextAsset ta) return new TextAsset(ta.text) { name = ta.name };
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Build(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, c.GetType(), map);
            copy.transform.localPosition = source.transform.position;
            foreach (var pair in map) if (pair.Value is Behaviour b) behaviours.Add(b);
            Refresh(copy);
            return (Object)map[original];
        }

        static GameObject Build(GameObject s, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, active = s.active };
            map[s] = g; map[s.transform] = g.transform;
            g.transform.localPosition = s.transform.localPosition; g.transform.localScale = s.transform.localScale; g.transform.rotation = s.transform.rotation;
            foreach (var c in s.components)
                if (!(c is Transform)) { var n = (Component)Activator.CreateInstance(c.GetType(), true); g.Attach(n); map[c] = n; if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag; }
            foreach (var t in s.transform.children) { var k = Build(t.gameObject, map).transform; k.parentT = g.transform; g.transform.children.Add(k); }
            return g;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var m)) return m;
            var t = v.GetType();
            if (v is Object || v is string || v is Delegate || t.IsValueType) return v;
            if (v is Array a && a.Rank == 1)
            {
                var b = (Array)a.Clone(); map[v] = b;
                for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
                return b;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t); map[v] = l;
                foreach (var x in (IList)v) l.Add(CopyValue(x, map));
                return l;
            }
            // Other library types such as dictionaries end up shared by the original and the copy;
            // Unity does not copy them, so a clone gets new ones from its field initializers.
            if (!t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly) return v;
            var n = RuntimeHelpers.GetUninitializedObject(t); map[v] = n;
            CopyFields(v, n, t, map);
            return n;
        }
    }
}
