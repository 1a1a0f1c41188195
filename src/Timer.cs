using System;
using System.Collections.Generic;
using UnityEngine;

namespace Utils
{
    /// <summary>
    /// Frame-driven timers ticked by GameMgr's Update (or FixedUpdate after SetFixTimer).
    /// </summary>
    public class Timer
    {
        private class TimerItem
        {
            public int id;
            public float left;      // time until the next run
            public float period;
            public int repeat;      // runs left, 0 = endless
            public bool unscaled;
            public bool fix;
            public bool paused;
            public bool dead;
            public Action callBack;
        }

        private static Timer instance;
        public static Timer Instance { get { return instance ?? (instance = new Timer()); } }

        private List<TimerItem> timers = new List<TimerItem>();
        private List<TimerItem> added = new List<TimerItem>();
        private int lastId;

        public void Init()
        {
            CancelAllTimer();
        }

        /// <summary>
        /// delay = first wait, interval = period between runs; a 0 in one takes the other's value
        /// (AddTimer(0, 1, 2) runs once after 2 s, AddTimer(1, 0, 0) every second).
        /// repeat: 0 = endless, n = n runs. Real (unscaled) time. Returns a non-zero id.
        /// </summary>
        public int AddTimer(float delay, int repeat, float interval, Action callBack)
        {
            return Add(delay, repeat, interval, callBack, true);
        }

        /// <summary>
        /// Same rule as AddTimer, on scaled Time.deltaTime.
        /// </summary>
        public int AddDeltaTimer(float delay, int repeat, float interval, Action callBack)
        {
            return Add(delay, repeat, interval, callBack, false);
        }

        private int Add(float delay, int repeat, float interval, Action callBack, bool unscaled)
        {
            TimerItem item = new TimerItem();
            item.left = delay != 0 ? delay : interval;
            item.period = interval != 0 ? interval : delay;
            item.repeat = repeat;
            item.unscaled = unscaled;
            item.callBack = callBack;
            item.id = ++lastId;
            added.Add(item);
            return item.id;
        }

        private TimerItem Find(int id)
        {
            return timers.Find(t => t.id == id) ?? added.Find(t => t.id == id);
        }

        public void CancelTimer(int id)
        {
            TimerItem item = Find(id);
            if (item != null) item.dead = true;
        }

        public void PauseTimer(int id)
        {
            TimerItem item = Find(id);
            if (item != null) item.paused = true;
        }

        public void RecoverTimer(int id)
        {
            TimerItem item = Find(id);
            if (item != null) item.paused = false;
        }

        /// <summary>
        /// Moves the timer to the FixedUpdate tick.
        /// </summary>
        public void SetFixTimer(int id)
        {
            TimerItem item = Find(id);
            if (item != null) item.fix = true;
        }

        public void CancelAllTimer()
        {
            timers.ForEach(t => t.dead = true);
            added.ForEach(t => t.dead = true);
        }

        public void DoUpdate()
        {
            Tick(false);
        }

        public void DoFixUpdate()
        {
            Tick(true);
        }

        private void Tick(bool fix)
        {
            timers.AddRange(added);
            added.Clear();
            // Timers added by a callback wait in 'added' until the next tick.
            for (int i = 0; i < timers.Count; i++)
            {
                TimerItem t = timers[i];
                if (t.dead || t.paused || t.fix != fix) continue;
                // src never changes timeScale, so the fixed tick steps both kinds by fixedDeltaTime.
                t.left -= fix ? Time.fixedDeltaTime : (t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                if (t.left > 0) continue;
                t.left = Math.Max(t.left + t.period, 0);
                if (t.repeat > 0 && --t.repeat == 0) t.dead = true;
                t.callBack();
            }
            timers.RemoveAll(t => t.dead);
        }
    }
}
