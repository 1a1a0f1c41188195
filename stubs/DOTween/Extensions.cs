// Stand-in for DOTween's extension methods: shortcuts, UI shortcuts, settings and controls (DOTween is not available here).
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vec(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, getter, setter, endValue, duration, (s, e, t) => s + (e - s) * t);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Vec(target, () => target.position, v => { Vector3 p = target.position; p.z = v.z; target.position = p; }, new Vector3(0f, 0f, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Vec(target, () => target.localPosition, v => { Vector3 p = target.localPosition; p.x = v.x; target.localPosition = p; }, new Vector3(endValue, 0f, 0f), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Vec(target, () => target.localPosition, v => { Vector3 p = target.localPosition; p.y = v.y; target.localPosition = p; }, new Vector3(0f, endValue, 0f), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vec(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return new TweenerCore<Vector3, Path, PathOptions>(target, () => target.position, v => target.position = v, new Path(path), duration, (s, p, t) => p.Evaluate(s, t));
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
        private static Color LerpColor(Color s, Color e, float t)
        {
            return new Color(s.r + (e.r - s.r) * t, s.g + (e.g - s.g) * t, s.b + (e.b - s.b) * t, s.a + (e.a - s.a) * t);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            return new TweenerCore<Color, Color, ColorOptions>(target, () => target.color, c => { Color cur = target.color; cur.a = c.a; target.color = cur; }, new Color(0f, 0f, 0f, endValue), duration, LerpColor);
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new TweenerCore<float, float, FloatOptions>(target, () => target.alpha, v => target.alpha = v, endValue, duration, (s, e, t) => s + (e - s) * t);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Text target, Color endValue, float duration)
        {
            return new TweenerCore<Color, Color, ColorOptions>(target, () => target.color, c => target.color = c, endValue, duration, LerpColor);
        }

        // Reveals endValue letter by letter.
        public static TweenerCore<string, string, StringOptions> DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            return new TweenerCore<string, string, StringOptions>(target, () => target.text, v => target.text = v, endValue, duration, (s, e, t) => e.Substring(0, (int)Math.Round(e.Length * (double)t)));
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
