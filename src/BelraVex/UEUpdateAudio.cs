/*
 * Plays looping background music during the update phase on one persistent GameObject that gets a
 * new AudioSource for each clip started. Clips live in mChannelMap keyed by the hash of their
 * name. PlayMusic and PlayMusicInFade look up an entry by name and return it if it is playing;
 * otherwise they stop and drop it, and PlayMusicImpl adds a fresh entry that is filled by a
 * synchronous Resources.Load. Update has to be called every frame: it advances each clip and
 * removes those that reached FINISHED. Destroy stops everything, destroys the object and clears
 * the singleton so that Get builds a new instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    public class UEUpdateAudio
    {
        /// <summary>
        /// Fixed name used by PlayMusic and StopMusic; its hash code is also the channel key for
        /// that music.
        /// </summary>
        private const string UPDATE_AUDIO_PATHNAME = "Update/02_(Secret)_Master";

        // for play muisc and sound
        protected GameObject mSoundObject;
        /// <summary>
        /// Entries are keyed by string.GetHashCode of the clip name, but the name lookups scan the
        /// values and compare ClipName instead.
        /// </summary>
        protected Dictionary<int, UEAudioClip> mChannelMap = new Dictionary<int, UEAudioClip>();
        /// <summary>
        /// Scratch list reused by Update to collect the keys of finished clips, because the
        /// dictionary can't be changed while it is being enumerated.
        /// </summary>
        protected List<int> mRemoveList = new List<int>();
        
        /// <summary>
        /// Name of the music last started by PlayMusicInFade, used to find the clip to fade out on
        /// the next call; it starts empty, so the first call fades nothing.
        /// </summary>
        protected string mLastSound = string.Empty;
        protected UE_SOUND_TYPE mType;
        private static UEUpdateAudio mInstance;
        /// <summary>
        /// Outer volume multiplier copied into each new clip's param as VolumeScaleOuter.
        /// </summary>
        protected float mVolumeScale = 1.0f;
        
        public UEUpdateAudio() {
            mType = UE_SOUND_TYPE.SOUND_BACKGROUND;
        }

        /// <summary>
        /// Lazily creates the shared instance on first use; no locking is done.
        /// </summary>
        public static UEUpdateAudio Get() {
            if (mInstance == null) {
                mInstance = new UEUpdateAudio();
            }
            return mInstance;
        }

        public float VolumeScale
        {
            get { return mVolumeScale; }
            // Only stores the value; clips that already exist keep their old VolumeScaleOuter
            // until SetVolumeScale pushes it to them.
            set { mVolumeScale = value; }
        }

        public UE_SOUND_TYPE SoundType
        {
            get { return mType; }     
        }


        /// <summary>
        /// PlayMusicImpl adds components to mSoundObject, so this has to run before it; the object
        /// is created once and kept across scene loads.
        /// </summary>
        protected void CreateSoundObj() {
            if (null == mSoundObject) {
                mSoundObject = SyraTixObjectUtil.NewGameObject("UpdateAudio");
                GameObject.DontDestroyOnLoad(mSoundObject);
            }
        }
        
        /// <summary>
        /// Starts musicname with a fade-in and fades out the previously started music over fadeout;
        /// returns the new clip's param, or the existing one when the same name is already playing.
        /// </summary>
        public UEAudioParam PlayMusicInFade(string musicname, float fadein, float fadeout) {

            UEAudioClip oldclip = GetMusicInMap(musicname);
            if (oldclip != null) {
                // 同名的声音正在播放或正在准备播放,直接返回正在播放的
                if (oldclip.PlayType == AUDIO_PLAY_TYPE.PLAYING) {
                    return oldclip.Param;
                }
                
                // A same-name entry in any other state (loading, fading) is stopped and removed so
                // that PlayMusicImpl can add the same key again without a duplicate-key error.
                oldclip.Stop();
                mChannelMap.Remove(musicname.GetHashCode());
            }
            
            // GetClipInMap returns the last music only while it is PLAYING; a clip that is still
            // loading or already fading is left untouched.
            UEAudioClip cur_clip = GetClipInMap(mLastSound);
            // 淡出上一个声音
            if (cur_clip != null) {
                // 设置为淡入淡出
                cur_clip.PlayType = AUDIO_PLAY_TYPE.FADEINGOUT;
                // A positive fadeout ramps the clip from its current VolumeScale down to 0; with
                // zero or a negative value the clip is marked FINISHED, and the next Update stops
                // and removes it.
                if (fadeout > 0) {
                    if (cur_clip.Surrpress) { // 正在占音的话,先停止再播放
                        cur_clip.StopFade();
                    }
                    cur_clip.BeginFade(fadeout, cur_clip.Param.VolumeScale, 0f);
                }
                else {
                    // 立即停止
                    cur_clip.PlayType = AUDIO_PLAY_TYPE.FINISHED;
                }
            }

            CreateSoundObj();
            // The variable is reused for the newly created clip, which starts in LOADING_CLIP.
            oldclip = PlayMusicImpl(musicname);
            if (oldclip == null)
                return null;
            
            // 设置之前先设置淡入
            oldclip.PlayType = AUDIO_PLAY_TYPE.BEFORE_FADEIN;
            // The fade-in runs over fadein from volume 0 to 1; how the fade is applied over time
            // is left to UEAudioClip.
            oldclip.Param.FadeTime = fadein;
            oldclip.Param.FadeBeginVolum = 0f;
            oldclip.Param.FadeEndVolum = 1f;
            // Set before the load, so even if the clip fails to load, this name is the one faded
            // out by the next call.
            mLastSound = musicname;

            string path = BelraVexFileUtil.GetResourcesLoadPathByName(musicname);
            // If the resource is missing, Play is skipped: the entry stays in the map in
            // BEFORE_FADEIN and a non-null param is still returned.
            AudioClip clip = Resources.Load<AudioClip>(path);
            if (null != clip) {
                oldclip.Play(clip, Vector3.zero);
            }
            return oldclip.Param;
        }
        
        /// <summary>
        /// Same flow as PlayMusicInFade for the fixed name, but with no fades and without touching
        /// mLastSound.
        /// </summary>
        public UEAudioParam PlayMusic()
        {
            string musicname = UPDATE_AUDIO_PATHNAME;
            UEAudioClip oldclip = GetMusicInMap(musicname);

            if (oldclip != null)
            {
                // 同名的声音正在播放或正在准备播放,直接返回正在播放的
                if (oldclip.PlayType == AUDIO_PLAY_TYPE.PLAYING)
                {
                    return oldclip.Param;
                }

                oldclip.Stop();
                mChannelMap.Remove(musicname.GetHashCode());
            }

            CreateSoundObj();

            oldclip = PlayMusicImpl(musicname);
            if (oldclip == null)
                return null;

            string path = BelraVexFileUtil.GetResourcesLoadPathByName(musicname);
            AudioClip clip = Resources.Load<AudioClip>(path);
            if (null != clip) {
                oldclip.Play(clip, Vector3.zero);
            }
            return oldclip.Param;
        }
        
        /// <summary>
        /// Stops and removes only the fixed music's entry; removing a key that is absent does
        /// nothing.
        /// </summary>
        public void StopMusic()
        {
            var path = UPDATE_AUDIO_PATHNAME;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            UEAudioClip clip = null;

            if (mChannelMap.TryGetValue(path.GetHashCode(), out clip))
            {
                clip.Stop();
            }

            mChannelMap.Remove(path.GetHashCode());
        }

        // stop所有音乐和音效
        public void StopAllSound()
        {
            var it = mChannelMap.GetEnumerator();
            while (it.MoveNext()) {
                UEAudioClip clip = it.Current.Value;
                clip.Stop();
            }
            mChannelMap.Clear();
        }

        /// <summary>
        /// True as soon as any entry is PLAYING; loading or fading entries don't count.
        /// </summary>
        internal bool HasClipInPlay()
        {
            var it = mChannelMap.GetEnumerator();
            while (it.MoveNext()) {
                UEAudioClip clip = it.Current.Value;
                if (clip.PlayType == AUDIO_PLAY_TYPE.PLAYING)
                    return true;
            }
            return false;
        }
        
        /// <summary>
        /// Linear scan that returns the first entry with a matching name, whatever its state.
        /// </summary>
        protected UEAudioClip GetMusicInMap(string name) {
            var it = mChannelMap.GetEnumerator();
            while (it.MoveNext()) {
                UEAudioClip clip = it.Current.Value;
                if (clip.ClipName == name ) {
                    return clip;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Like GetMusicInMap, but it matches only entries in the PLAYING state.
        /// </summary>
        protected UEAudioClip GetClipInMap(string name) {
            var it = mChannelMap.GetEnumerator();
            while (it.MoveNext()) {

                UEAudioClip clip = it.Current.Value;
                if (clip.ClipName == name && clip.PlayType == AUDIO_PLAY_TYPE.PLAYING) {
                    return clip;
                }
            }

            return null;
        }

        /// <summary>
        /// Pushes the scale into every clip's param even when it is unchanged, so existing clips
        /// are brought in line with mVolumeScale.
        /// </summary>
        public void SetVolumeScale(float scale)
        {
            if (mVolumeScale != scale)
            {
                mVolumeScale = scale;
            }
            var it = mChannelMap.GetEnumerator();
            while (it.MoveNext())
            {
                UEAudioClip clip = it.Current.Value;
                clip.Param.VolumeScaleOuter = mVolumeScale;
            }
        }

        /// <summary>
        /// After this, Get creates a new instance with an empty map and no sound object.
        /// </summary>
        public virtual void Destroy()
        {
            ClearChannel();
            if (null != mSoundObject) {
                SyraTixObjectUtil.Destroy(mSoundObject, false);
                mSoundObject = null;
            }
            mInstance = null;
        }

        /// <summary>
        /// Each clip's Update runs before its state is checked, so a clip that finishes during this
        /// call is removed in the same frame.
        /// </summary>
        public void Update()
        {
            mRemoveList.Clear();

            Dictionary<int, UEAudioClip>.Enumerator it = mChannelMap.GetEnumerator();
            while (it.MoveNext())
            {
                UEAudioClip clip = it.Current.Value;
                clip.Update();

                // 如果播放完毕应该删除
                if (clip.PlayType == AUDIO_PLAY_TYPE.FINISHED)
                {
                    clip.Stop();
                    mRemoveList.Add(it.Current.Key);
                }
            }

            if (mRemoveList.Count == 0)
                return;

            for (int i = 0; i < mRemoveList.Count; i++)
            {
                mChannelMap.Remove(mRemoveList[i]);
            }
            return;
        }

        /// <summary>
        /// Stops every clip before clearing the map; it does the same as StopAllSound.
        /// </summary>
        protected void ClearChannel()
        {
            Dictionary<int, UEAudioClip>.Enumerator it = mChannelMap.GetEnumerator();
            while (it.MoveNext())
            {
                UEAudioClip clip = it.Current.Value;
                clip.Stop();
            }
            mChannelMap.Clear();
        }
        
        /// <summary>
        /// Adds a new AudioSource for every call; Dictionary.Add throws if the name's key is
        /// already present, which is why callers remove a same-name entry first.
        /// </summary>
        protected UEAudioClip PlayMusicImpl(string audioname)
        {
            AudioSource audiosource = mSoundObject.AddComponent<AudioSource>();
            SetDefaultAudioSourceProperty(audiosource);

            UEAudioParam param = new UEAudioParam();
            param.Reset();
            // Music loops, and the volume scale in effect at creation is applied.
            param.Loop = true;
            param.VolumeScaleOuter = mVolumeScale;

            UEAudioClip clip = new UEAudioClip(audiosource, audioname, param);
            clip.PlayType = AUDIO_PLAY_TYPE.LOADING_CLIP;
            mChannelMap.Add(audioname.GetHashCode(), clip);

            return clip;
        }

        /// <summary>
        /// playOnAwake is off so the source stays silent until UEAudioClip.Play is called.
        /// </summary>
        protected void SetDefaultAudioSourceProperty(AudioSource source)
        {
            source.dopplerLevel = 1.0f;
            source.playOnAwake = false;
        }

        /// <summary>
        /// Returns the same-name clip only while it hasn't started playing yet (LOADING_CLIP or
        /// BEFORE_FADEIN).
        /// </summary>
        protected UEAudioClip GetNoPlayClip(string name)
        {
            Dictionary<int, UEAudioClip>.Enumerator it = mChannelMap.GetEnumerator();
            while (it.MoveNext())
            {
                UEAudioClip clip = it.Current.Value;
                if (clip.ClipName == name)
                {
                    if (clip.PlayType == AUDIO_PLAY_TYPE.LOADING_CLIP || clip.PlayType == AUDIO_PLAY_TYPE.BEFORE_FADEIN)
                    {
                        return clip;
                    }
                }
            }
            return null;
        }
    }
}
