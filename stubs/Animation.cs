// Stand-in for the Unity engine's Animator (UnityEngine). The project's animation clips are engine
// assets that it does not hold, so play/ gives each animator the few clips that the scripts rely on:
// a clip has a length, may loop, may call methods by name at given times on every component of its
// object (as SendMessage does), and may show one object while it plays. Written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, UnscaledTime }

    public class AnimationClip
    {
        public float length = 1;
        public bool loop;
        public GameObject show;
        public readonly List<(float time, string method)> events = new List<(float, string)>();
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public AnimatorUpdateMode updateMode;
        /// <summary>The state played when the object starts.</summary>
        public string entry;
        public Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        /// <summary>The state last played; it stays after a clip that does not loop has ended.</summary>
        public string state { get; private set; }
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        AnimationClip clip;
        float time;

        void Start()
        {
            if (entry != null) Play(entry);
        }

        public void Play(string stateName) => Begin(stateName);
        public void SetTrigger(string name) => Begin(name);

        /// <summary>True loops the state's clip until the bool is set false; the same value changes nothing.</summary>
        public void SetBool(string name, bool value)
        {
            bools.TryGetValue(name, out bool old);
            if (old == value) return;
            bools[name] = value;
            if (value) Begin(name);
            else if (state == name) Begin(entry);
        }

        void Begin(string name)
        {
            if (clip?.show != null) clip.show.SetActive(false);
            state = name;
            time = 0;
            clip = name != null && clips.TryGetValue(name, out var c) ? c : null;
            if (clip?.show != null) clip.show.SetActive(true);
        }

        /// <summary>Moves the clip on by this frame's time, calling the events that it passes.</summary>
        internal void Tick()
        {
            if (clip == null) return;
            var playing = clip;
            float t = time + (updateMode == AnimatorUpdateMode.UnscaledTime ? Engine.FrameTime : Time.deltaTime) * speed;
            if (t < clip.length) Fire(time, t);
            else if (clip.loop)
            {
                Fire(time, clip.length);
                t -= clip.length;
                Fire(0, t);
            }
            else
            {
                Fire(time, clip.length + 1e-4f);
                if (clip != playing) return;
                if (clip.show != null) clip.show.SetActive(false);
                clip = null;
                return;
            }
            if (clip == playing) time = t;
        }

        void Fire(float from, float to)
        {
            foreach (var (at, method) in clip.events.ToArray())
                if (at >= from && at < to) SendMessage(method);
        }

        void SendMessage(string method)
        {
            foreach (var c in gameObject.components.ToArray())
            {
                var m = Engine.Find(c.GetType(), method);
                if (m == null) continue;
                try { m.Invoke(c, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }
    }
}
