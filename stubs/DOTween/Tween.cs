// Stand-in for DOTween's Tween, Tweener, TweenerCore, Sequence and the DOTween updater (DOTween is not available here).
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal bool autoKill = true;
        /// <summary>
        /// The default ease is Linear in this stub, while DOTween's default ease is OutQuad.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal TweenCallback onComplete;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool killed;
        internal bool inSequence;
        private float delayElapsed;
        private float position;
        private int completedLoops;

        // Sets the tween to pos seconds into one loop.
        internal abstract void Apply(float pos);

        internal virtual void Restart() { }

        // Safe mode: a tween whose target has been destroyed (Unity's fake null) is killed, with the sequence that holds it.
        internal virtual bool TargetDestroyed()
        {
            return target is UnityEngine.Object o && o == null;
        }

        internal float Eased(float pos)
        {
            float t = duration > 0f ? pos / duration : 1f;
            if (t >= 1f)
            {
                return 1f;
            }
            return ease == Ease.InSine ? 1f - (float)Math.Cos(t * Math.PI / 2) : t;
        }

        // Moves the tween on by dt seconds: the delay first, then each loop, then completion.
        internal void Advance(float dt)
        {
            if (killed || isComplete || !isPlaying)
            {
                return;
            }
            if (TargetDestroyed())
            {
                killed = true;
                return;
            }
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay)
                {
                    return;
                }
                dt = delayElapsed - delay;
            }
            while (true)
            {
                if (dt < duration - position)
                {
                    position += dt;
                    Apply(position);
                    return;
                }
                dt -= duration - position;
                position = duration;
                Apply(duration);
                completedLoops++;
                if ((loops >= 0 && completedLoops >= loops) || duration <= 0f)
                {
                    Finish();
                    return;
                }
                position = 0f;
                Restart();
            }
        }

        private void Finish()
        {
            isComplete = true;
            if (autoKill)
            {
                killed = true;
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }

        internal void CompleteNow()
        {
            if (killed || isComplete || inSequence)
            {
                return;
            }
            delayElapsed = delay;
            position = duration;
            Apply(duration);
            Finish();
        }

        internal void KillNow(bool complete)
        {
            if (complete)
            {
                CompleteNow();
            }
            killed = true;
        }
    }

    public abstract class Tweener : Tween { }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent driver;

        public static Sequence Sequence()
        {
            DG.Tweening.Sequence s = new DG.Tweening.Sequence();
            Register(s);
            return s;
        }

        internal static void Register(Tween t)
        {
            // The driver object is made on first use.
            if (driver == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static void UpdateAll(float dt)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.inSequence)
                {
                    t.Advance(dt);
                }
            }
            tweens.RemoveAll(t => t.killed || t.inSequence);
        }

        // Runs action on every live tween of target; returns how many there were.
        internal static int ForTarget(object target, Action<Tween> action)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.target == target && !t.killed && !t.inSequence)
                {
                    action(t);
                    n++;
                }
            }
            return n;
        }
    }

    public sealed class Sequence : Tween
    {
        private class Item
        {
            public float time;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        private readonly List<Item> items = new List<Item>();

        internal Sequence() { }

        internal void AddTween(Tween t)
        {
            t.inSequence = true;
            items.Add(new Item { time = duration + t.delay, tween = t });
            duration += t.delay + t.duration;
        }

        internal void AddInterval(float interval)
        {
            duration += interval;
        }

        internal void AddCallback(TweenCallback callback)
        {
            items.Add(new Item { time = duration, callback = callback });
        }

        // Parts run in order: each started part is set to its own time, finished parts run their OnComplete once per loop.
        internal override void Apply(float pos)
        {
            for (int i = 0; i < items.Count; i++)
            {
                Item item = items[i];
                if (pos < item.time)
                {
                    break;
                }
                if (item.done)
                {
                    continue;
                }
                if (item.callback != null)
                {
                    item.done = true;
                    item.callback();
                    continue;
                }
                float local = Math.Min(pos - item.time, item.tween.duration);
                item.tween.Apply(local);
                if (local >= item.tween.duration)
                {
                    item.done = true;
                    if (item.tween.onComplete != null)
                    {
                        item.tween.onComplete();
                    }
                }
            }
        }

        internal override bool TargetDestroyed()
        {
            return items.Exists(item => item.tween != null && item.tween.TargetDestroyed());
        }

        internal override void Restart()
        {
            foreach (Item item in items)
            {
                item.done = false;
            }
        }
    }
}

namespace DG.Tweening.Core
{
    // Moves a value from its start to the end that lerp(start, t) reaches at t = 1.
    internal sealed class TweenerCore<T> : Tweener
    {
        private T startValue;
        private bool started;
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, float, T> lerp;

        // The start value is read when the tween first runs (after its delay), as DOTween does.
        internal TweenerCore(object target, Func<T> getter, Action<T> setter, float duration, Func<T, float, T> lerp)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.duration = duration;
            this.lerp = lerp;
            DOTween.Register(this);
        }

        internal override void Apply(float pos)
        {
            if (!started)
            {
                startValue = getter();
                started = true;
            }
            setter(lerp(startValue, Eased(pos)));
        }
    }

    // Lives on the "[DOTween]" object and moves every tween on each frame.
    internal class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.UpdateAll(Time.deltaTime);
        }
    }
}
