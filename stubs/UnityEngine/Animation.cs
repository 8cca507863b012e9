// Stands in for the Unity engine: Animator, Animation and clips (states and clocks kept; nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public AnimationClip() { name = ""; }

        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        internal float mStartTime;
        internal bool mPlaying;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float time { get { return mPlaying ? Time.time - mStartTime : 0f; } }

        internal bool IsRunning
        {
            get
            {
                if (!mPlaying) return false;
                WrapMode w = clip != null ? clip.wrapMode : WrapMode.Default;
                if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
                return time < length;
            }
        }
    }

    // Legacy Animation: plays clips by name; a clip runs for its length.
    public class Animation : Behaviour
    {
        readonly List<AnimationState> mStates = new List<AnimationState>();
        AnimationClip mClip;

        public AnimationClip clip
        {
            get { return mClip; }
            set
            {
                mClip = value;
                if (value != null && GetState(value.name) == null) mStates.Add(new AnimationState(value, value.name));
            }
        }

        public bool playAutomatically { get; set; } = true;

        public AnimationState this[string name] { get { return GetState(name); } }

        AnimationState GetState(string name) { return mStates.Find(s => s.name == name); }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = GetState(newName);
            if (s != null) mStates.Remove(s);
            mStates.Add(new AnimationState(clip, newName));
        }

        public bool isPlaying { get { return mStates.Exists(s => s.IsRunning); } }

        public bool IsPlaying(string name)
        {
            AnimationState s = GetState(name);
            return s != null && s.IsRunning;
        }

        public bool Play() { return mClip != null && Play(mClip.name, PlayMode.StopSameLayer); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        // One layer here: either mode stops the other clips.
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = GetState(animation);
            if (s == null) return false;
            foreach (AnimationState o in mStates) o.mPlaying = false;
            s.mPlaying = true;
            s.enabled = true;
            s.mStartTime = Time.time;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in mStates) s.mPlaying = false;
        }

        public void Stop(string name)
        {
            AnimationState s = GetState(name);
            if (s != null) s.mPlaying = false;
        }
    }

    public struct AnimatorStateInfo
    {
        internal int mNameHash;
        internal float mNormalizedTime;
        internal float mLength;

        public bool IsName(string name) { return Animator.StringToHash(name) == mNameHash; }
        public int shortNameHash { get { return mNameHash; } }
        public float normalizedTime { get { return mNormalizedTime; } }
        public float length { get { return mLength; } }
    }

    // Animator: keeps the playing state; a state with no clip data lasts one second.
    public class Animator : Behaviour
    {
        int mStateHash;
        float mStateStart;

        public float speed { get; set; } = 1f;

        public static int StringToHash(string name) { return name == null ? 0 : StableHash(name); }

        static int StableHash(string s)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in s) h = (h ^ c) * 16777619;
                return (int)h;
            }
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            mStateHash = StringToHash(stateName);
            // Negative infinity restarts the state here, where Unity keeps a state that is already
            // playing at its current time.
            mStateStart = Time.time - (float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.mNameHash = mStateHash;
            // The layer index is ignored and the length is fixed at one second. So normalizedTime
            // is just the seconds since Play times speed, where in Unity it is the elapsed
            // fraction of the state's real length.
            info.mLength = 1f;
            info.mNormalizedTime = (Time.time - mStateStart) * speed;
            return info;
        }
    }
}
