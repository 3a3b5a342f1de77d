// Stand-in for the Unity engine: legacy Animation and AnimationState (clip time advancing with game time; nothing moves).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        /// <summary>
        /// This array is never filled here, so GetClip can only find the default clip; Unity finds
        /// any clip added to the component.
        /// </summary>
        AnimationClip[] clips = new AnimationClip[0];
        List<AnimationState> states;
        int statesOwner;

        public AnimationState this[string name]
        {
            get
            {
                if (statesOwner != GetInstanceID()) { states = new List<AnimationState>(); statesOwner = GetInstanceID(); }
                foreach (var s in states)
                    if (s.name == name) return s;
                var c = GetClip(name);
                if (c == null) return null;
                var state = new AnimationState(this, c);
                states.Add(state);
                return state;
            }
        }

        public AnimationClip GetClip(string name)
        {
            foreach (var c in clips)
                if (c != null && c.name == name) return c;
            return clip != null && clip.name == name ? clip : null;
        }

        public bool isPlaying
        {
            get
            {
                if (statesOwner == GetInstanceID())
                    foreach (var s in states)
                        if (s.enabled) return true;
                return false;
            }
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation)
        {
            var state = this[animation];
            if (state == null) return false;
            foreach (var s in states)
                if (s != state) s.Stop();
            state.enabled = true;
            return true;
        }

        /// <summary>
        /// The fade length is ignored and the clip starts at once, stopping the others; Unity
        /// blends the weights over fadeLength.
        /// </summary>
        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void Stop()
        {
            if (statesOwner == GetInstanceID())
                foreach (var s in states) s.Stop();
        }
    }

    public class AnimationState
    {
        readonly Animation animation;
        readonly AnimationClip clip;
        bool playing;
        float at, mark, rate = 1;

        internal AnimationState(Animation animation, AnimationClip clip) { this.animation = animation; this.clip = clip; }

        public string name { get { return clip.name; } }
        public float length { get { return clip.length; } }
        public bool enabled { get { Advance(); return playing; } set { Advance(); playing = value; } }
        public float speed { get { return rate; } set { Advance(); rate = value; } }
        public float time { get { Advance(); return at; } set { Advance(); at = value; } }

        internal void Stop() { playing = false; at = 0; }

        // Brings the time up to the game's clock; a clip that is not looping stops (and rewinds) at its end.
        void Advance()
        {
            float now = Time.time;
            if (playing)
            {
                at += (now - mark) * rate;
                WrapMode w = animation.wrapMode;
                if (w == WrapMode.ClampForever) at = Mathf.Clamp(at, 0, length);
                else if (w != WrapMode.Loop && w != WrapMode.PingPong && (rate >= 0 ? at >= length : at <= 0)) Stop();
            }
            mark = now;
        }
    }
}
