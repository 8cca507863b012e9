// Stands in for the Unity engine: Animator, Animation, clips and curves (states and clocks kept; nothing is drawn).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public class AnimationClip : Object
    {
        public AnimationClip() { name = ""; }

        public float length { get; set; }
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
        public Bounds localBounds { get; set; }
        public void SampleAnimation(GameObject go, float time) { }
    }

    public class AnimationState
    {
        internal float mStartTime;
        internal bool mPlaying;

        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
            wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; } = 1f;
        public float speed { get; set; } = 1f;
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        public float time
        {
            get { return mPlaying ? (Time.time - mStartTime) * speed : 0f; }
            set { mStartTime = Time.time - (speed != 0f ? value / speed : 0f); }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 1f; }
            set { time = value * length; }
        }

        internal bool IsRunning
        {
            get
            {
                if (!mPlaying) return false;
                if (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever) return true;
                return time < length;
            }
        }
    }

    // Legacy Animation: plays clips by name; a clip runs for its length.
    public class Animation : Behaviour, IEnumerable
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
        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name] { get { return GetState(name); } }

        AnimationState GetState(string name) { return mStates.Find(s => s.name == name); }

        public int GetClipCount() { return mStates.Count; }
        public AnimationClip GetClip(string name) { AnimationState s = GetState(name); return s != null ? s.clip : null; }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = GetState(newName);
            if (s != null) mStates.Remove(s);
            mStates.Add(new AnimationState(clip, newName));
        }

        public void RemoveClip(string clipName) { mStates.RemoveAll(s => s.name == clipName); }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in mStates)
                {
                    if (s.IsRunning) return true;
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = GetState(name);
            return s != null && s.IsRunning;
        }

        public bool Play() { return mClip != null && Play(mClip.name, PlayMode.StopSameLayer); }
        public bool Play(PlayMode mode) { return mClip != null && Play(mClip.name, mode); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = GetState(animation);
            if (s == null) return false;
            foreach (AnimationState o in mStates)
            {
                if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.mPlaying = false;
            }
            s.mPlaying = true;
            s.enabled = true;
            s.mStartTime = Time.time;
            return true;
        }

        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

        public void Stop()
        {
            foreach (AnimationState s in mStates) s.mPlaying = false;
        }

        public void Stop(string name)
        {
            AnimationState s = GetState(name);
            if (s != null) s.mPlaying = false;
        }

        public void Rewind()
        {
            foreach (AnimationState s in mStates) s.time = 0f;
        }

        public void Rewind(string name)
        {
            AnimationState s = GetState(name);
            if (s != null) s.time = 0f;
        }

        public void Sample() { }

        public IEnumerator GetEnumerator() { return mStates.ToArray().GetEnumerator(); }
    }

    public struct AnimatorStateInfo
    {
        internal int mNameHash;
        internal float mNormalizedTime;
        internal float mLength;
        internal bool mLoop;

        public bool IsName(string name) { return Animator.StringToHash(name) == mNameHash; }
        public int fullPathHash { get { return mNameHash; } }
        public int shortNameHash { get { return mNameHash; } }
        public int nameHash { get { return mNameHash; } }
        public float normalizedTime { get { return mNormalizedTime; } }
        public float length { get { return mLength; } }
        public bool loop { get { return mLoop; } }
        public float speed { get { return 1f; } }
        public bool IsTag(string tag) { return false; }
    }

    // Animator: keeps its parameters and the playing state; a state with no clip data lasts one second.
    public class Animator : Behaviour
    {
        readonly Dictionary<int, float> mFloats = new Dictionary<int, float>();
        readonly Dictionary<int, int> mInts = new Dictionary<int, int>();
        readonly Dictionary<int, bool> mBools = new Dictionary<int, bool>();
        int mStateHash;
        float mStateStart;

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public bool isInitialized { get { return true; } }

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

        public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
        public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            mStateHash = stateNameHash;
            mStateStart = Time.time - (float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime);
        }

        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }
        public void CrossFade(int stateHashName, float transitionDuration) { Play(stateHashName); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.mNameHash = mStateHash;
            info.mLength = 1f;
            info.mNormalizedTime = (Time.time - mStateStart) * speed;
            return info;
        }

        public bool IsInTransition(int layerIndex) { return false; }

        public void SetFloat(string name, float value) { mFloats[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { mFloats[id] = value; }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { float v; return mFloats.TryGetValue(id, out v) ? v : 0f; }
        public void SetInteger(string name, int value) { mInts[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { mInts[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { int v; return mInts.TryGetValue(id, out v) ? v : 0; }
        public void SetBool(string name, bool value) { mBools[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { mBools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { bool v; return mBools.TryGetValue(id, out v) && v; }
        public void SetTrigger(string name) { mBools[StringToHash(name)] = true; }
        public void SetTrigger(int id) { mBools[id] = true; }
        public void ResetTrigger(string name) { mBools[StringToHash(name)] = false; }
        public void ResetTrigger(int id) { mBools[id] = false; }

        public void Rebind() { }

        // Moves the current state's clock on by deltaTime.
        public void Update(float deltaTime) { mStateStart -= deltaTime; }
    }
}
