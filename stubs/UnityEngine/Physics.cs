// Stand-in for Unity's physics (no forces, no collisions): colliders with sizes (a unit box, a sphere's radius, a 2D box's size), Rigidbody flags,
// Physics2D.gravity, and a simple trigger pass run each frame: when two enabled colliders on active objects start
// to overlap (bounds from the collider's size scaled by the transform; 2D colliders compare x and y only), at
// least one of them is a trigger and one has a Rigidbody (Rigidbody2D for 2D) on its object or a parent,
// OnTriggerEnter(Collider) / OnTriggerEnter2D(Collider2D) is sent to the components of both objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    interface ITriggerShape { bool On { get; } bool Trigger { get; } bool Body { get; } Bounds Box { get; } }

    public class Collider : Component, ITriggerShape
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal virtual Bounds Box => Triggers.Shape(transform, Vector3.zero, Vector3.zero);
        bool ITriggerShape.On => enabled;
        bool ITriggerShape.Trigger => isTrigger;
        bool ITriggerShape.Body => GetComponentInParent<Rigidbody>() != null;
        Bounds ITriggerShape.Box => Box;
    }

    public class BoxCollider : Collider
    {
        /// <summary>
        /// Size and center cannot be set, so this is always a unit box at the pivot scaled by the
        /// transform, unlike Unity's BoxCollider.
        /// </summary>
        internal override Bounds Box => Triggers.Shape(transform, Vector3.zero, Vector3.one);
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override Bounds Box
        {
            get
            {
                var s = transform.lossyScale;
                float d = 2 * radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(Vector3.zero), new Vector3(d, d, d));
            }
        }
    }

    public class Collider2D : Component, ITriggerShape
    {
        public bool isTrigger { get; set; }
        internal virtual Bounds Box => Triggers.Shape(transform, Vector3.zero, Vector3.zero);
        /// <summary>
        /// Always takes part in the pass, since this class has no enabled switch; Unity's
        /// Collider2D can be disabled.
        /// </summary>
        bool ITriggerShape.On => true;
        bool ITriggerShape.Trigger => isTrigger;
        bool ITriggerShape.Body => GetComponentInParent<Rigidbody2D>() != null;
        Bounds ITriggerShape.Box => Box;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Bounds Box => Triggers.Shape(transform, Vector3.zero, size);
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
    }

    public class Rigidbody2D : Component { }

    public class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
    }

    static class Triggers
    {
        static HashSet<long> touching = new HashSet<long>();

        internal static void Reset() => touching.Clear();

        internal static Bounds Shape(Transform t, Vector3 center, Vector3 size)
        {
            var s = t.lossyScale;
            return new Bounds(t.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
        }

        internal static void Pass()
        {
            var c3 = new List<Component>();
            var c2 = new List<Component>();
            foreach (var go in Engine.objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is ITriggerShape s && s.On) (c is Collider ? c3 : c2).Add(c);
            var now = new HashSet<long>();
            var enter = new List<(Component, Component, Engine.Msg)>();
            Scan(c3, false, now, enter, Engine.Msg.OnTriggerEnter);
            Scan(c2, true, now, enter, Engine.Msg.OnTriggerEnter2D);
            touching = now;
            // Only enter messages are sent; nothing like Unity's OnTriggerStay or OnTriggerExit,
            // or their 2D forms, is raised when a pair keeps or stops overlapping.
            foreach (var (a, b, m) in enter)
            {
                Send(a.go, b, m);
                Send(b.go, a, m);
            }
        }

        static void Scan(List<Component> list, bool flat, HashSet<long> now, List<(Component, Component, Engine.Msg)> enter, Engine.Msg m)
        {
            for (int i = 0; i < list.Count; i++)
                for (int j = i + 1; j < list.Count; j++)
                {
                    var a = (ITriggerShape)list[i];
                    var b = (ITriggerShape)list[j];
                    if (!a.Trigger && !b.Trigger || !a.Body && !b.Body || ReferenceEquals(list[i].go, list[j].go)) continue;
                    Bounds boxA = a.Box, boxB = b.Box;
                    if (boxA.min.x > boxB.max.x || boxB.min.x > boxA.max.x || boxA.min.y > boxB.max.y || boxB.min.y > boxA.max.y) continue;
                    if (!flat && (boxA.min.z > boxB.max.z || boxB.min.z > boxA.max.z)) continue;
                    long key = ((long)Math.Min(list[i].id, list[j].id) << 32) | (uint)Math.Max(list[i].id, list[j].id);
                    now.Add(key);
                    if (!touching.Contains(key)) enter.Add((list[i], list[j], m));
                }
        }

        static void Send(GameObject go, Component other, Engine.Msg m)
        {
            if (go.destroyed || other.destroyed || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (c.awoken && !c.destroyed) Engine.Send(c, m, other);
        }
    }
}
