// Stand-in for Unity's GameObject (plain: no rendering): its components, active state with OnEnable/OnDisable down the
// hierarchy, component lookups and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep;
        Transform tr;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tr = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
            foreach (var t in components ?? Type.EmptyTypes) AddComponent(t);
        }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            return c;
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted here; Unity throws when the tag is not defined in its tag list,
        /// and this stub keeps no such list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = tr; t is not null; t = t.parentT) if (!t.go.active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            bool was = activeInHierarchy;
            active = value;
            if (was == activeInHierarchy) return;
            if (value) Engine.Activated(this); else Engine.Deactivated(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Honours [RequireComponent]; a required abstract Collider gets a BoxCollider (Collider2D: BoxCollider2D).
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Collider)) componentType = typeof(BoxCollider);
            if (componentType == typeof(Collider2D)) componentType = typeof(BoxCollider2D);
            if (componentType == typeof(Transform)) return tr;
            if (componentType == typeof(RectTransform)) return tr as RectTransform ?? (tr = tr.ToRect());
            if (componentType.IsAbstract || !typeof(Component).IsAssignableFrom(componentType))
                throw new ArgumentException("AddComponent: cannot add " + componentType.Name);
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                if (r.type != null && GetComponent(r.type) is null) AddComponent(r.type);
            var c = Attach((Component)Create(componentType));
            if (Engine.wakeSuppressed == 0 && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (var c in components) if (c is T t) l.Add(t);
            return l.ToArray();
        }

        // This object first, then children depth first; children switched off (activeSelf false) are skipped unless
        // includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(l, includeInactive, true);
            return l.Count > 0 ? l[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(l, includeInactive, false);
            return l.ToArray();
        }

        void Collect<T>(List<T> into, bool includeInactive, bool first)
        {
            // This object's own components are taken even when it is inactive, whereas Unity's
            // GetComponentInChildren without includeInactive skips an inactive object itself as
            // well as its inactive children.
            foreach (var c in components)
                if (c is T t) { into.Add(t); if (first) return; }
            foreach (var ch in tr.children)
                if (includeInactive || ch.go.active)
                {
                    ch.go.Collect(into, includeInactive, first);
                    if (first && into.Count > 0) return;
                }
        }

        public T GetComponentInParent<T>()
        {
            // Walks every parent whether active or not, whereas Unity's GetComponentInParent
            // without includeInactive returns components only from active objects.
            for (var t = tr; t is not null; t = t.parentT)
                foreach (var c in t.go.components) if (c is T found) return found;
            return default;
        }

        // Calls the no-argument method of that name on every MonoBehaviour of this (active) object.
        public void SendMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in components.ToArray())
            {
                var m = c is MonoBehaviour ? Engine.FindMethod(c.GetType(), methodName) : null;
                if (m == null) continue;
                received = true;
                Engine.Call(c, m, null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage: no script on '" + name + "' has a method " + methodName);
        }
    }
}
