/*
 * Manages one group of Unity AudioSources hung on a single GameObject, each wrapped in a
 * UEAudioClip and tracked in mChannelMap until it finishes. Looping music is keyed by the hash of
 * its name, so only one channel per music name exists, while one-shot sounds are keyed by the clip
 * object's own hash, so the same sound can overlap itself. Every play call adds a channel in
 * LOADING_CLIP state and asks the resource manager for the asset asynchronously. The load
 * callbacks start playback only if a matching channel is still waiting, and otherwise release the
 * asset. Update must be called each frame to advance clips and drop finished ones, and the owning
 * UEAudioMan supplies the mute and ducking state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    public class UEAudio
    {
        /// <summary>
        /// The key is musicname.GetHashCode() for music and UEAudioClip.GetHashCode() for one-shot
        /// sounds; StopMusic and StopSound each remove by the matching kind of key.
        /// </summary>
        protected Dictionary<int, UEAudioClip> mChannelMap = new Dictionary<int, UEAudioClip>();
        /// <summary>
        /// Reused by Update to collect finished keys, since removing from mChannelMap while
        /// enumerating it would throw.
        /// </summary>
        protected List<int> mRemoveList = new List<int>();
        protected GameObject mSoundObject;
        protected UE_SOUND_TYPE mType;
        /// <summary>
        /// Copied into VolumeScaleOuter of each new channel; SetVolumeScale also pushes it to
        /// existing ones.
        /// </summary>
        protected float mVolumeScale = 1.0f;
        protected UEAudioMan mParent;
        /// <summary>
        /// Name of the music last started by PlayMusicInFade, which the next such call fades out;
        /// PlayMusic does not update it.
        /// </summary>
        protected string mLastSound = string.Empty;

        /// <summary>
        /// The holder object is kept across scene loads only in play mode; DontDestroyOnLoad is
        /// skipped otherwise.
        /// </summary>
        public UEAudio(UE_SOUND_TYPE type, string audioname, UEAudioMan parent)
        {
            mParent = parent;
            mType = type;
            mSoundObject = SyraTixObjectUtil.NewGameObject(audioname);

            if (Application.isPlaying)
            {
                UnityEngine.Object.DontDestroyOnLoad(mSoundObject);
            }
        }

        public float VolumeScale
        {
            get { return mVolumeScale; }
            // Unlike SetVolumeScale, this setter leaves existing channels at their old
            // VolumeScaleOuter and only affects channels created later.
            set { mVolumeScale = value; }
        }

        public UE_SOUND_TYPE SoundType
        {
            get { return mType; }
        }

        /// <summary>
        /// Crossfades to musicname. A channel already PLAYING that name is returned as is, and a
        /// channel for it in any other state is stopped and replaced. The PLAYING channel of
        /// mLastSound then fades from its current VolumeScale to 0 over fadeout, or, with fadeout
        /// of 0 or less, is marked FINISHED so the next Update stops and removes it. The new
        /// channel is set to BEFORE_FADEIN with a 0-to-1 fade lasting fadein stored in its Param.
        /// </summary>
        public UEAudioParam PlayMusicInFade(string musicname, float fadein, float fadeout)
        {
            UEAudioClip playclip = GetMusicInMap(musicname);
            if (playclip != null)
            {
                if (playclip.PlayType == AUDIO_PLAY_TYPE.PLAYING)
                    return playclip.Param;

                playclip.Stop();
                // Removing by name hash frees the key, so PlayMusicImpl can Add the same name
                // without a duplicate-key exception.
                mChannelMap.Remove(musicname.GetHashCode());
            }

            UEAudioClip fadeoutclip = GetClipInMap(mLastSound);
            if (fadeoutclip != null)
            {
                fadeoutclip.PlayType = AUDIO_PLAY_TYPE.FADEINGOUT;
                if (fadeout > 0.0f)
                {
                    // A channel flagged as ducked has its running fade stopped before the fade-out
                    // begins.
                    if (fadeoutclip.Surrpress)
                    {
                        fadeoutclip.StopFade();
                    }
                    fadeoutclip.BeginFade(fadeout, fadeoutclip.Param.VolumeScale, 0.0f);
                }
                else
                    fadeoutclip.PlayType = AUDIO_PLAY_TYPE.FINISHED;
            }

            playclip = PlayMusicImpl(musicname);
            if (playclip == null)
                return null;

            playclip.PlayType = AUDIO_PLAY_TYPE.BEFORE_FADEIN;
            playclip.Param.FadeTime = fadein;
            playclip.Param.FadeBeginVolum = 0.0f;
            playclip.Param.FadeEndVolum = 1.0f;
            // Recorded only after the old channel was handled, so the next call fades this one
            // out.
            mLastSound = musicname;
            BelraVexRoot.ResMgrImp.GetAsset(musicname, OnLoadSoundInLoop, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
   
            return playclip.Param;
        }

        /// <summary>
        /// Same replace-or-return rule as PlayMusicInFade, but with no crossfade: the channel stays
        /// in LOADING_CLIP until the asset arrives, and mLastSound is unchanged, so a later
        /// PlayMusicInFade will not fade this music out.
        /// </summary>
        public UEAudioParam PlayMusic(string musicname)
        {
            UEAudioClip playclip = GetMusicInMap(musicname);
            if (playclip != null)
            {
                if (playclip.PlayType == AUDIO_PLAY_TYPE.PLAYING)
                    return playclip.Param;

                playclip.Stop();
                mChannelMap.Remove(musicname.GetHashCode());
            }

            playclip = PlayMusicImpl(musicname);
            if (playclip == null)
                return null;

            BelraVexRoot.ResMgrImp.GetAsset(musicname, OnLoadSoundInLoop, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
            return playclip.Param;
        }

        public UEAudioClip PlaySound(string audioname, Vector3 pos)
        {
            UEAudioClip audioclip = null;

            // Returns null after Destroy has cleared mSoundObject or for an empty name, so callers
            // must check the result.
            if ((null == mSoundObject) || string.IsNullOrEmpty(audioname))
                return audioclip;

            audioclip = PlaySoundImpl(audioname, pos);
            return audioclip;
        }

        public void StopMusic(string audioname)
        {
            // Music keys are the name hash, so lookup and removal need no scan; Remove on a
            // missing key does nothing.
            if (string.IsNullOrEmpty(audioname))
                return;
            UEAudioClip audioclip = null;
            if(mChannelMap.TryGetValue(audioname.GetHashCode(), out audioclip))
            {
                audioclip.Stop();
            }
            mChannelMap.Remove(audioname.GetHashCode());
        }

        public void StopSound(string soundname)
        {
            if (string.IsNullOrEmpty(soundname))
                return;

            // Only a channel currently PLAYING under this name is stopped; one still loading is
            // left alone, and with several playing copies only the first one found is stopped.
            UEAudioClip audioclip = GetClipInMap(soundname);
            if (audioclip != null)
            {
                audioclip.Stop();
                mChannelMap.Remove(audioclip.GetHashCode());
            }
        }

        public void StopAllSound()
        {
            // Stops every channel, music and sounds alike, then empties the map; load callbacks
            // that arrive later find no channel and release their assets.
            var i = mChannelMap.GetEnumerator();
            while (i.MoveNext())
            {
                i.Current.Value.Stop();
            }
            mChannelMap.Clear();
        }

        /// <summary>
        /// Reaches only current channels; channels created later take the owner's IsSpeech as their
        /// Mute value instead.
        /// </summary>
        internal void UnityMute(bool mute)
        {
            var i = mChannelMap.GetEnumerator();
            while (i.MoveNext())
            {
                i.Current.Value.UnityMute(mute);
            }
        }

        /// <summary>
        /// Passes the ducking fade time to every channel, whatever its state.
        /// </summary>
        internal void BeginSurrpress(float time)
        {
            var i = mChannelMap.GetEnumerator();
            while(i.MoveNext())
            {
                UEAudioClip play = i.Current.Value;
                play.BeginSurrpress(time);
            }
        }

        internal void EndSurrpress(float time)
        {
            var i = mChannelMap.GetEnumerator();
            while(i.MoveNext())
            {
                UEAudioClip play = i.Current.Value;
                play.EndSurrpress(time);
            }
        }

        /// <summary>
        /// Used by UEAudioMan to end ducking; channels still loading or fading in do not count as
        /// playing.
        /// </summary>
        internal bool HasClipInPlay()
        {
            var i = mChannelMap.GetEnumerator();
            while(i.MoveNext())
            {
                UEAudioClip play = i.Current.Value;
                if(play.PlayType == AUDIO_PLAY_TYPE.PLAYING)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches by name in any state, unlike GetClipInMap, which only returns PLAYING channels;
        /// both scan linearly and return the first match.
        /// </summary>
        protected UEAudioClip GetMusicInMap(string name)
        {
            var i = mChannelMap.GetEnumerator();
            while (i.MoveNext())
            {
                var clip = i.Current.Value;
                if (clip.ClipName == name)
                    return clip;
            }
            return null;
        }

        protected UEAudioClip GetClipInMap(string name)
        {
            var i = mChannelMap.GetEnumerator();
            while (i.MoveNext())
            {
                var clip = i.Current.Value;
                if (clip.ClipName == name && clip.PlayType == AUDIO_PLAY_TYPE.PLAYING)
                    return clip;
            }
            return null;
        }
       
        /// <summary>
        /// The comparison only guards the assignment: the scale is pushed to every channel either
        /// way, so calling with 0.5 twice still rewrites each VolumeScaleOuter.
        /// </summary>
        public void SetVolumeScale(float scale)
        {
            if(mVolumeScale != scale)
            {
                mVolumeScale = scale;
            }

            var i = mChannelMap.GetEnumerator();
            while(i.MoveNext())
            {
                i.Current.Value.Param.VolumeScaleOuter = mVolumeScale;
            }
        }

        /// <summary>
        /// After this mSoundObject is null, so PlaySound returns null.
        /// </summary>
        public virtual void Destroy()
        {
            ClearChannel();
            if (null != mSoundObject)
            {
                SyraTixObjectUtil.Destroy(mSoundObject, false);
                mSoundObject = null;
            }
        }

        /// <summary>
        /// Advances every channel, then removes those that reached FINISHED in this pass after
        /// stopping them; removal runs in a second loop because the dictionary cannot change during
        /// enumeration.
        /// </summary>
        public void Update()
        {
            mRemoveList.Clear();
            var iterator = mChannelMap.GetEnumerator();
            while (iterator.MoveNext())
            {
                UEAudioClip clip = iterator.Current.Value;
                clip.Update();
                if (clip.PlayType == AUDIO_PLAY_TYPE.FINISHED)
                {
                    clip.Stop();
                    mRemoveList.Add(iterator.Current.Key);
                }
            }

            if (mRemoveList.Count == 0)
                return;

            for (int i = 0; i< mRemoveList.Count; i++ )
            {
                int audioid = mRemoveList[i];
                mChannelMap.Remove(audioid);
            }

        }

        protected void ClearChannel()
        {
            var iterator = mChannelMap.GetEnumerator();
            while (iterator.MoveNext())
            {
                UEAudioClip clip = iterator.Current.Value;
                clip.Stop();
            }
            mChannelMap.Clear();
        }

        /// <summary>
        /// Creates a looping channel on the shared holder object, keyed by the name hash. The
        /// caller must have removed any existing key for this name, since Dictionary.Add throws on
        /// duplicates. The asset is not requested here; callers do that after setting the channel
        /// state.
        /// </summary>
        protected UEAudioClip PlayMusicImpl(string audioname)
        {
            AudioSource source = mSoundObject.AddComponent<AudioSource>();
            SetDefaultAudioSourceProperty(source);

            UEAudioParam param = new UEAudioParam();
            param.Reset();
            param.Loop = true;
            if (mParent != null)
            {
                param.Mute = mParent.IsSpeech;
            }
            param.VolumeScaleOuter = mVolumeScale;
            UEAudioClip clip = new UEAudioClip(source, audioname, param);
            clip.PlayType = AUDIO_PLAY_TYPE.LOADING_CLIP;
            mChannelMap.Add(audioname.GetHashCode(), clip);
            return clip;
        }

        /// <summary>
        /// A nonzero pos gets its own child object placed at pos, so the source plays from that
        /// point, and that object is stored in AudioSourceObj. A sound at Vector3.zero uses the
        /// shared holder object instead. Unlike PlayMusicImpl, this requests the asset itself.
        /// </summary>
        protected UEAudioClip PlaySoundImpl(string soundname, Vector3 pos)
        {
            GameObject gameobj = mSoundObject;
            if (pos != Vector3.zero)
            {
                gameobj = SyraTixObjectUtil.NewGameObject("sound_" + soundname);
                gameobj.transform.parent = mSoundObject.transform;
                gameobj.transform.position = pos;
            }

            AudioSource source = gameobj.AddComponent<AudioSource>();
            SetDefaultAudioSourceProperty(source);

            UEAudioParam param = new UEAudioParam();
            param.Reset();
            param.Loop = false;
            if (mParent != null)
            {
                param.Mute = mParent.IsSpeech;
            }
            param.VolumeScaleOuter = mVolumeScale;
            UEAudioClip clip = new UEAudioClip(source, soundname, param);
            if(pos != Vector3.zero)
            {
                clip.AudioSourceObj = gameobj;
            }

            clip.PlayType = AUDIO_PLAY_TYPE.LOADING_CLIP;
            mChannelMap.Add(clip.GetHashCode(), clip);
            BelraVexRoot.ResMgrImp.GetAsset(soundname, OnLoadSoundInOnce, LOADPRIORITY.NORMAL, ASSET_STAY_TYPE.USE_LIFE, LOAD_ASYNC.ASYNC);
            return clip;
        }

        protected void SetDefaultAudioSourceProperty(AudioSource source)
        {
            source.dopplerLevel = 1.0f;
            source.playOnAwake = false;
        }

        /// <summary>
        /// Plays the loaded clip only if the channel keyed by this name is still waiting in
        /// LOADING_CLIP or BEFORE_FADEIN. A failed load stops the channel, and a load arriving
        /// after the channel was stopped, replaced or already playing just releases the asset.
        /// </summary>
        protected void OnLoadSoundInLoop(string name, object obj)
        {
            AudioClip clip = obj as AudioClip;
            UEAudioClip audiochnnel = null;
            if(mChannelMap.TryGetValue(name.GetHashCode(), out audiochnnel)
                && (audiochnnel.PlayType == AUDIO_PLAY_TYPE.LOADING_CLIP || audiochnnel.PlayType == AUDIO_PLAY_TYPE.BEFORE_FADEIN))
            {
                if (clip == null)
                {
                    BelraVexRoot.ResMgrImp.ReleaseAsset(name, false);
                    audiochnnel.Stop();
                }          
                else
                {
                    audiochnnel.Play(clip, Vector3.zero);
                }
            }
            else
            { 
                BelraVexRoot.ResMgrImp.ReleaseAsset(name, false);
            }
        }

        /// <summary>
        /// One-shot channels are found by name rather than key, so each callback takes the first
        /// waiting channel of that name; with none waiting, the asset is released.
        /// </summary>
        protected void OnLoadSoundInOnce(string name, object obj)
        {
            AudioClip clip = obj as AudioClip;
            UEAudioClip audiochannel = GetNoPlayClip(name);
            if (audiochannel != null)
            {
                if (null == clip)
                {
                    BelraVexRoot.ResMgrImp.ReleaseAsset(name, false);
                    audiochannel.Stop();
                }
                else
                {
                    //surrpress the other
                    if (mType == UE_SOUND_TYPE.SOUND_QUEST)
                    {
                        // Quest sounds start ducking the other groups just before they play;
                        // BeginSurrpress ignores repeat calls while ducking is already on.
                        if(mParent != null)
                        {
                            mParent.BeginSurrpress();
                        }
                    }

                    audiochannel.Play(clip, Vector3.zero);
                    // Action and UI sounds that start while ducking is active begin at the ducked
                    // level 0.25 and are flagged Surrpress; quest and background channels are not
                    // adjusted here.
                    if (mType == UE_SOUND_TYPE.SOUND_ACTION || mType == UE_SOUND_TYPE.SOUND_UI)
                    {
                        if (mParent != null && mParent.Surrpress)
                        {
                            audiochannel.Surrpress = true;
                            audiochannel.Param.VolumeScale = 0.25f;
                        }
                    }
                }
                
            }
            else
            {
                BelraVexRoot.ResMgrImp.ReleaseAsset(name, false);
                return;
            }
        }
        /// <summary>
        /// Returns the first channel with this name still waiting for its asset; playing or
        /// finished channels of the same name are skipped.
        /// </summary>
        protected UEAudioClip GetNoPlayClip(string name)
        {
            var iterator = mChannelMap.GetEnumerator();

            while (iterator.MoveNext())
            {
                UEAudioClip clip = iterator.Current.Value;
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
