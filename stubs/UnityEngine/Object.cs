// Stand-in for Unity's Object: names, Instantiate (clones a whole GameObject hierarchy), Destroy (at the end of the
// frame), DontDestroyOnLoad, FindObjectOfType, and Unity's null rules (a destroyed object equals null and is false).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
#pragma warning disable SYSLIB0050 // IsNotSerialized / TypeAttributes.Serializable: Unity's own serialization rules

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed, dying;
        string nm = "";

        // A component's name is its GameObject's.
        public string name
        {
            get { var c = this as Component; return c is not null && c.go is not null ? c.go.nm : nm; }
            set { var c = this as Component; if (c is not null && c.go is not null) c.go.nm = value; else nm = value; }
        }

        public override string ToString() => name + " (" + GetType().FullName + ")";
        public override int GetHashCode() => id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        static bool Dead(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object exists) => !Dead(exists);
        public static bool operator ==(Object x, Object y)
        {
            bool dx = Dead(x), dy = Dead(y);
            return dx || dy ? dx && dy : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);

        public static void Destroy(Object obj, float t = 0f)
        {
            if (Dead(obj) || obj.dying) return;
            if (t > 0) Engine.AfterScaled(t, () => Destroy(obj));
            else Engine.pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.go;
            // Marks the root of the hierarchy as kept, so a child carries its whole root along;
            // Unity accepts only root objects or components on them, and for a child it only
            // warns.
            if (go is not null) go.transform.root.go.keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Engine.objects)
                if (!go.destroyed && go.activeInHierarchy)
                {
                    if (type.IsInstanceOfType(go)) return go;
                    foreach (var c in go.components) if (type.IsInstanceOfType(c)) return c;
                }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        // ---- Instantiate ----
        // The clone is a root at the original's world position and rotation.
        public static T Instantiate<T>(T original) where T : Object => Clone(original);

        static T Clone<T>(T original) where T : Object
        {
            if (Dead(original)) throw new ArgumentException("Instantiate: there is nothing to copy (null or destroyed)");
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src is null)
            {
                var copy = (Object)original.MemberwiseClone();
                copy.id = ++lastId;
                copy.nm = original.nm + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            Engine.wakeSuppressed++;
            try
            {
                root = CopyTree(src, map);
                foreach (var kv in new List<KeyValuePair<Object, Object>>(map)) CopyFields(kv.Key, kv.Value, map);
            }
            finally { Engine.wakeSuppressed--; }
            root.name = src.name + "(Clone)";
            var t = root.transform;
            t.position = src.transform.position; t.rotation = src.transform.rotation;
            Engine.Activated(root);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name);
            dst.active = src.active;
            dst.tag = src.tag;
            map[src] = dst;
            foreach (var c in src.components)
            {
                Component d;
                if (c is Transform st)
                {
                    if (st is RectTransform) dst.AddComponent(typeof(RectTransform));
                    var dt = dst.transform;
                    dt.lp = st.lp; dt.lr = st.lr; dt.ls = st.ls;
                    d = dt;
                }
                else d = dst.Attach((Component)Create(c.GetType()));
                map[c] = d;
            }
            foreach (var ch in src.transform.children) CopyTree(ch.go, map).transform.SetParent(dst.transform, false);
            return dst;
        }

        internal static object Create(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // Copies what Unity serializes: public or [SerializeField] fields of game classes (all fields of the stand-in's
        // own components), with references into the cloned hierarchy pointed at the clones.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (!(from is Component)) return;
            if (from is Behaviour b) ((Behaviour)to).on = b.on;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                CopyDeclared(t, from, to, map, 0);
        }

        static void CopyDeclared(Type t, object from, object to, Dictionary<Object, Object> map, int depth)
        {
            bool engine = t.Assembly == typeof(Object).Assembly;
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsNotSerialized || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                var v = CopyValue(f.GetValue(from), f.FieldType, map, depth);
                if (v != Skip) f.SetValue(to, v);
            }
        }

        static readonly object Skip = new object();

        static bool Serializable(Type t) => (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface;

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type)) return v is Object o && map.TryGetValue(o, out var c) ? c : v;
            if (type.IsValueType || type == typeof(string)) return v;
            // Nesting stops past depth 7, counted from 0 at a component's own fields and raised by
            // one per array, list or class level; a skipped field keeps the clone's constructed
            // value. Unity's serializer goes to depth 10.
            if (depth > 7) return Skip;
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var el = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                if (!(typeof(Object).IsAssignableFrom(el) || el.IsValueType || el == typeof(string) || Serializable(el))) return Skip;
                if (v == null) return null;
                var items = new List<object>();
                foreach (var x in (IEnumerable)v) { var y = CopyValue(x, el, map, depth + 1); items.Add(y == Skip ? null : y); }
                if (type.IsArray)
                {
                    var a = Array.CreateInstance(el, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var y in items) list.Add(y);
                return list;
            }
            if (!Serializable(type)) return Skip;
            // A null field stays null in the clone, whereas Unity's serializer does not keep null
            // for such classes and gives the clone a new default instance.
            if (v == null) return null;
            var r = Create(v.GetType());
            for (var t = v.GetType(); t != null && t != typeof(object); t = t.BaseType) CopyDeclared(t, v, r, map, depth + 1);
            return r;
        }
    }
}
