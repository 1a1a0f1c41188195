// Stand-in for UnityEngine's Animator, Animation, AnimationClip, AnimationEvent, AudioSource and ParticleSystem: clip events reach the scripts, nothing is drawn or heard (the Unity engine is not available here).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public string functionName;
        public float time;
        public string stringParameter;
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> eventList = new List<AnimationEvent>();
        // One second, or up to the last event.
        internal float length = 1f;

        public void AddEvent(AnimationEvent evt)
        {
            eventList.Add(evt);
            length = System.Math.Max(length, evt.time);
        }
    }

    // Holds the clips made so far; a state played by name gets a blank clip of that name.
    public class RuntimeAnimatorController : Object
    {
        internal readonly List<AnimationClip> clips = new List<AnimationClip>();

        public AnimationClip[] animationClips => clips.ToArray();

        internal AnimationClip Clip(string stateName)
        {
            foreach (AnimationClip c in clips)
                if (c.name == stateName) return c;
            var clip = new AnimationClip { name = stateName };
            clips.Add(clip);
            return clip;
        }
    }

    // Play(state) plays the clip of that name; its AnimationEvents go to the object's scripts (SendMessage) as its time passes.
    public class Animator : Behaviour
    {
        internal static readonly List<Animator> playing = new List<Animator>();

        AnimationClip clip;
        float clipTime;

        public RuntimeAnimatorController runtimeAnimatorController { get; } = new RuntimeAnimatorController();

        // No state machine here: a trigger changes nothing.
        public void SetTrigger(string name) { }

        public void Play(string stateName) => Play(stateName, -1, 0f);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            clip = runtimeAnimatorController.Clip(stateName);
            clipTime = normalizedTime * clip.length;
            if (!playing.Contains(this)) playing.Add(this);
        }

        // Called once a frame by the player loop (the Animations' clips too).
        internal static void Advance(float dt)
        {
            foreach (Animator a in playing.ToArray())
                if (Step(a, a.clip, ref a.clipTime, dt)) playing.Remove(a);
            foreach (Animation a in Animation.playing.ToArray())
                if (Step(a, a.clip, ref a.clipTime, dt)) Animation.playing.Remove(a);
        }

        // Moves a clip on by dt, sending the events passed on the way; true once it has ended (or its object is gone).
        internal static bool Step(Behaviour b, AnimationClip clip, ref float clipTime, float dt)
        {
            if (b.destroyed) return true;
            if (!b.enabledField || !b.go.activeInHierarchy) return false;
            float from = clipTime, to = from + dt;
            clipTime = to;
            foreach (AnimationEvent e in clip.eventList.ToArray())
                if (e.time >= from && e.time < to)
                    b.go.SendMessage(e.functionName, e.stringParameter, SendMessageOptions.DontRequireReceiver);
            return to > clip.length;
        }
    }

    // Play() plays the default clip; its AnimationEvents go to the object's scripts as its time passes.
    public class Animation : Behaviour
    {
        internal static readonly List<Animation> playing = new List<Animation>();

        internal float clipTime;

        public AnimationClip clip { get; set; }

        public bool Play()
        {
            if (clip == null) return false;
            clipTime = 0f;
            if (!playing.Contains(this)) playing.Add(this);
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        // Nothing is heard here.
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position { get; set; }
        }

        public struct MainModule
        {
            internal ParticleSystem system;
            public int maxParticles
            {
                get => system.maxParticles;
                set => system.maxParticles = value;
            }
        }

        Particle[] particles = new Particle[0];
        internal int maxParticles = 1000;

        public MainModule main => new MainModule { system = this };
        public bool isPlaying { get; private set; } = true;

        public int GetParticles(Particle[] buffer)
        {
            int n = System.Math.Min(buffer.Length, particles.Length);
            System.Array.Copy(particles, buffer, n);
            return n;
        }

        public void SetParticles(Particle[] buffer, int size)
        {
            particles = new Particle[size];
            System.Array.Copy(buffer, particles, size);
        }
    }
}
