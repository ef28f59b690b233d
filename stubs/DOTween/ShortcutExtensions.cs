// Small working replacement for DOTween (DG.Tweening): the shortcut and settings extension methods the game calls.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOJump, DOLocalMove, DOMove and DOMoveX also take an optional snapping flag
        /// that rounds the tweened values to whole numbers; these stub methods have no such
        /// parameter, so a call that passes it does not compile here.
        /// </summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return TweenRunner.Add(new Sequence(target, endValue, jumpPower, numJumps, duration));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return TweenRunner.Add(new TweenerCore<Quaternion>(target, () => target.localRotation, q => target.localRotation = q,
                endValue, duration, Quaternion.SlerpUnclamped, Quaternion.Angle));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.position.x, x =>
            {
                Vector3 p = target.position;
                p.x = x;
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.x, x =>
            {
                Vector3 s = target.localScale;
                s.x = x;
                target.localScale = s;
            }, endValue, duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Float(target, () => target.localScale.y, y =>
            {
                Vector3 s = target.localScale;
                s.y = y;
                target.localScale = s;
            }, endValue, duration);
        }

        internal static Tweener Float(UnityEngine.Object target, Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return TweenRunner.Add(new TweenerCore<float>(target, getter, setter, endValue, duration,
                Mathf.LerpUnclamped, (a, b) => Math.Abs(b - a)));
        }

        static Tweener Vector(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return TweenRunner.Add(new TweenerCore<Vector3>(target, getter, setter, endValue, duration,
                Vector3.LerpUnclamped, Vector3.Distance));
        }
    }

    public static class DOTweenModuleSprite
    {
        /// <summary>Fades the renderer's colour alpha; the colour channels stay as they are.</summary>
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return ShortcutExtensions.Float(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ShortcutExtensions.Float(target, () => target.alpha, a => target.alpha = a, endValue, duration);
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>Called once, when the tween reaches its end, all loops included.</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Waits this long before the start value is read; only before the first loop.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return SetEase(t, ease, Easing.DefaultOvershoot);
        }

        /// <summary>overshoot: the Back ease's overshoot, or the Elastic eases' amplitude.</summary>
        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.ease = ease;
            t.overshoot = overshoot;
            return t;
        }

        /// <summary>loops: -1 repeats forever; 0 counts as 1.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops < -1 ? -1 : loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>The duration becomes a speed: units (degrees for rotations) per second. No effect on a Sequence.</summary>
        public static T SetSpeedBased<T>(this T t) where T : Tween
        {
            if (!(t is Sequence))
                t.speedBased = true;
            return t;
        }
    }
}
