// Stand-in for DOTween's extension methods: shortcuts, UI shortcuts, settings and controls (DOTween is not available here).
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static Tweener Vec(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3>(target, getter, setter, duration, (s, t) => s + (endValue - s) * t);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
        {
            return Vec(target, () => target.position, v => { Vector3 p = target.position; p.z = v.z; target.position = p; }, new Vector3(0f, 0f, endValue), duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        /// <summary>
        /// snapping is ignored in this stub, whereas DOTween rounds the tweened values to whole
        /// numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Vec(target, () => target.localPosition, v => { Vector3 p = target.localPosition; p.x = v.x; target.localPosition = p; }, new Vector3(endValue, 0f, 0f), duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Vec(target, () => target.localPosition, v => { Vector3 p = target.localPosition; p.y = v.y; target.localPosition = p; }, new Vector3(0f, endValue, 0f), duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// pathType is ignored in this stub, and the path is always evaluated by Path as given,
        /// whereas DOTween draws a curved path for PathType.CatmullRom.
        /// </summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear)
        {
            Path p = new Path(path);
            return new TweenerCore<Vector3>(target, () => target.position, v => target.position = v, duration, p.Evaluate);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.ForTarget(target, t => t.KillNow(complete));
        }

        public static int DOPause(this Component target)
        {
            return DOTween.ForTarget(target, t => t.isPlaying = false);
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return new TweenerCore<float>(target, () => target.color.a, a => { Color cur = target.color; cur.a = a; target.color = cur; }, duration, (s, t) => s + (endValue - s) * t);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new TweenerCore<float>(target, () => target.alpha, v => target.alpha = v, duration, (s, t) => s + (endValue - s) * t);
        }

        public static Tweener DOColor(this Text target, Color endValue, float duration)
        {
            return new TweenerCore<Color>(target, () => target.color, c => target.color = c, duration, (s, t) => new Color(s.r + (endValue.r - s.r) * t, s.g + (endValue.g - s.g) * t, s.b + (endValue.b - s.b) * t, s.a + (endValue.a - s.a) * t));
        }

        // Reveals endValue letter by letter.
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            return new TweenerCore<string>(target, () => target.text, v => target.text = v, duration, (s, t) => endValue.Substring(0, (int)Math.Round(endValue.Length * (double)t)));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        // -1 loops forever.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.AddTween(t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.AddInterval(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.AddCallback(callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        // Jumps to the end and runs OnComplete.
        public static void Complete(this Tween t)
        {
            t.CompleteNow();
        }

        public static void Kill(this Tween t, bool complete = false)
        {
            t.KillNow(complete);
        }

        public static void PlayForward(this Tween t)
        {
            t.isPlaying = true;
        }
    }
}
