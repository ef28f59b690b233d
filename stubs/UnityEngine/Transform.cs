// Stand-in for Unity's Transform and RectTransform (plain: no rendering): local position, rotation and scale; world
// values go through the parent chain (position = the parent's TRS applied to the local position).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = value; }
        public Vector3 localScale { get => ls; set => ls = value; }

        public Vector3 position
        {
            get => parentT is null ? lp : parentT.TransformPoint(lp);
            set => lp = parentT is null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT is null ? lr : parentT.rotation * lr;
            set => lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        // Scales multiplied down the chain (rotation ignored, as Unity's "lossy" value allows).
        public Vector3 lossyScale => parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls);
        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>
        /// RectTransforms are reparented here without the warning Unity logs when a RectTransform's
        /// parent is set through this property.
        /// </summary>
        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT is not null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = lp + lr * Vector3.Scale(ls, p);
            return parentT is null ? v : parentT.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(lr) * ((parentT is null ? p : parentT.InverseTransformPoint(p)) - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }

        static float Div(float a, float b) => b == 0 ? 0 : a / b;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            for (var t = p; t is not null; t = t.parentT)
                if (ReferenceEquals(t, this)) { Debug.LogError("SetParent: a transform cannot be its own ancestor"); return; }
            bool was = go.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            Detach();
            parentT = p;
            p?.children.Add(this);
            if (worldPositionStays)
            {
                position = wp; rotation = wr;
                if (p is not null) { var s = p.lossyScale; ws = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z)); }
                ls = ws;
            }
            bool now = go.activeInHierarchy;
            if (was != now) { if (now) Engine.Activated(go); else Engine.Deactivated(go); }
        }

        internal void Detach()
        {
            parentT?.children.RemoveAll(c => ReferenceEquals(c, this));
            parentT = null;
        }

        // A direct child by name, or a path "a/b/c".
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                var hit = t.children.Find(c => c.go.name == part);
                if (hit is null) return null;
                t = hit;
            }
            return t;
        }

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        // Rotates in local space by Euler angles (degrees).
        public void Rotate(Vector3 eulers) => lr = lr * Quaternion.Euler(eulers);

        // AddComponent<RectTransform>() swaps the plain Transform for a RectTransform, as Unity does.
        internal RectTransform ToRect()
        {
            var r = new RectTransform { lp = lp, lr = lr, ls = ls, parentT = parentT, go = go, awoken = true };
            r.children.AddRange(children);
            foreach (var c in children) c.parentT = r;
            if (parentT is not null) parentT.children[parentT.children.FindIndex(c => ReferenceEquals(c, this))] = r;
            go.components[go.components.FindIndex(c => ReferenceEquals(c, this))] = r;
            children.Clear(); parentT = null; destroyed = true;
            return r;
        }
    }

    // Plain layout state: nothing is laid out.
    public sealed class RectTransform : Transform
    {
        internal RectTransform() { }
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }
}
