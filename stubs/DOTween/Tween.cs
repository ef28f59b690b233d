// Small working replacement for DOTween (DG.Tweening): tweens, eases, loops and the hidden runner that advances them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    // Only the eases the game names, plus OutQuad, DOTween's default ease for tweeners.
    public enum Ease { Linear, InSine, OutQuad, OutBack, OutElastic, InOutElastic }

    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// A tween: waits its delay, reads its start value, then moves to the end value over the duration
    /// (on Time.deltaTime), loop after loop; killed silently when its target is destroyed.
    /// </summary>
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease;
        internal float overshoot = Easing.DefaultOvershoot;
        internal bool speedBased;
        internal TweenCallback onComplete;

        bool started;
        float waited, elapsed;
        int loopsDone;

        internal Tween(UnityEngine.Object target, float duration, Ease ease)
        {
            this.target = target;
            this.duration = duration;
            this.ease = ease;
        }

        /// <summary>Reads the start value (called once, when the delay is over).</summary>
        internal abstract void Begin();
        /// <summary>Sets the target to the value at position s (0 = start, 1 = end; may overshoot).</summary>
        internal abstract void Apply(float s);
        /// <summary>Distance from start to end, for speed-based tweens.</summary>
        internal virtual float Distance() { return duration; }

        /// <summary>Advances by dt; false once the tween is finished or killed.</summary>
        internal bool Advance(float dt)
        {
            if (target == null)
                return false;
            if (!started)
            {
                waited += dt;
                if (waited < delay)
                    return true;
                dt = waited - delay;
                started = true;
                Begin();
                if (speedBased)
                    duration = duration > 0 ? Distance() / duration : 0;
            }
            elapsed += dt;
            while (duration <= 0 || elapsed >= duration)
            {
                loopsDone++;
                if (duration <= 0 || (loops >= 0 && loopsDone >= loops))
                {
                    Apply(Position(loopsDone - 1, 1f));
                    if (onComplete != null)
                    {
                        try { onComplete(); }
                        catch (Exception e) { Debug.LogError(e); }
                    }
                    return false;
                }
                elapsed -= duration;
            }
            Apply(Position(loopsDone, elapsed / duration));
            return true;
        }

        // Where loop number `loop` stands at its fraction f, after the ease.
        float Position(int loop, float f)
        {
            switch (loopType)
            {
                case LoopType.Yoyo:
                    return loop % 2 == 0 ? Easing.Evaluate(ease, f, overshoot) : Easing.Evaluate(ease, 1f - f, overshoot);
                default:
                    return Easing.Evaluate(ease, f, overshoot);
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration) : base(target, duration, Ease.OutQuad) { }
    }

    /// <summary>A tweener of one value of type T, through a getter, a setter and an unclamped lerp.</summary>
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly Func<T> getter;
        readonly Action<T> setter;
        readonly Func<T, T, float, T> lerp;
        readonly Func<T, T, float> distance;
        readonly T endValue;
        T startValue;

        internal TweenerCore(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, float> distance) : base(target, duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.lerp = lerp;
            this.distance = distance;
        }

        internal override void Begin() { startValue = getter(); }
        internal override void Apply(float s) { setter(lerp(startValue, endValue, s)); }
        internal override float Distance() { return distance(startValue, endValue); }
    }

    /// <summary>DOTween builds DOJump as a Sequence; here it is one tween: a straight move plus the jump arcs.</summary>
    public sealed class Sequence : Tween
    {
        readonly Transform transform;
        readonly Vector3 endValue;
        readonly float jumpPower;
        readonly int numJumps;
        Vector3 startValue;

        internal Sequence(Transform transform, Vector3 endValue, float jumpPower, int numJumps, float duration)
            : base(transform, duration, Ease.Linear)
        {
            this.transform = transform;
            this.endValue = endValue;
            this.jumpPower = jumpPower;
            this.numJumps = numJumps < 1 ? 1 : numJumps;
        }

        internal override void Begin() { startValue = transform.position; }

        internal override void Apply(float s)
        {
            Vector3 p = Vector3.LerpUnclamped(startValue, endValue, s);
            // Each jump is a parabola that rises jumpPower above the straight line and lands on it.
            float u = s * numJumps;
            u -= (float)Math.Floor(u);
            if (s >= 1f) u = 0f;
            p.y += jumpPower * 4f * u * (1f - u);
            transform.position = p;
        }

    }

    /// <summary>Robert Penner's easing equations on a normalised time t in [0,1].</summary>
    internal static class Easing
    {
        internal const float DefaultOvershoot = 1.70158f;
        const float TwoPi = (float)(Math.PI * 2);

        internal static float Evaluate(Ease ease, float t, float overshoot)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutQuad:
                    return -t * (t - 2f);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((overshoot + 1f) * t + overshoot) + 1f;
                case Ease.OutElastic:
                    {
                        if (t <= 0f) return 0f;
                        if (t >= 1f) return 1f;
                        float p = 0.3f, a = overshoot, s;
                        if (a < 1f) { a = 1f; s = p / 4f; }
                        else s = p / TwoPi * (float)Math.Asin(1f / a);
                        return a * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - s) * TwoPi / p) + 1f;
                    }
                case Ease.InOutElastic:
                    {
                        if (t <= 0f) return 0f;
                        if (t >= 1f) return 1f;
                        float p = 0.3f * 1.5f, a = overshoot, s;
                        if (a < 1f) { a = 1f; s = p / 4f; }
                        else s = p / TwoPi * (float)Math.Asin(1f / a);
                        t = t * 2f - 1f;
                        if (t < 0f)
                            return -0.5f * a * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t - s) * TwoPi / p);
                        return a * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - s) * TwoPi / p) * 0.5f + 1f;
                    }
                default:
                    return t;
            }
        }
    }

    /// <summary>
    /// The hidden runner: one GameObject kept across scene loads whose Update advances every tween.
    /// When the runner is gone (Engine.Reset destroys every object) the next tween makes a new one
    /// and the old tweens are dropped.
    /// </summary>
    internal sealed class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                runner = go.AddComponent<TweenRunner>();
                DontDestroyOnLoad(go);
            }
            tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            if (runner != this)
                return;
            float dt = Time.deltaTime;
            // A snapshot: callbacks may add tweens, which start on the next frame.
            Tween[] now = tweens.ToArray();
            foreach (Tween t in now)
            {
                if (!t.Advance(dt))
                    tweens.Remove(t);
                if (runner != this)
                    return;
            }
        }
    }
}
