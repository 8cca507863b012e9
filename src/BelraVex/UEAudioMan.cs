/*
 * Owns the four audio groups (background music, quest, UI and action sounds) and routes play, stop
 * and volume calls to the group for each sound type. Per-type volumes are kept in _VolumeMap and
 * pushed into the matching group, and the UI volume is mirrored into NGUITools.soundVolume. While
 * a quest sound plays, the background, UI and action groups are ducked. Update must run each frame
 * to advance all groups and to end ducking once no quest clip is playing. Destroy tears down every
 * group and leaves the manager without groups.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BelraVex
{
    public class UEAudioMan
    {
        public const float DefaultVolumeScale = 1.0f;
        public const float SURRPRESSTIME = 0.5f;
        public const float SURRPRESSVOLUME = 0.25f;

        private UEAudio mBackGroundSound;
        private UEAudio mQuestSound;
        private UEAudio mUISound;
        private UEAudio mActionSound;

        /// <summary>
        /// True between BeginSurrpress and EndSurrpress; UEAudio reads it to start new action and
        /// UI sounds already ducked.
        /// </summary>
        private bool mSurrpress = false;

        private List<UEAudio> mSoundList = new List<UEAudio>();

        /// <summary>
        /// Last volume set per sound type; the UI entry also holds the NGUI sound volume saved by
        /// Mute(true).
        /// </summary>
        private Dictionary<UE_SOUND_TYPE, float> _VolumeMap = new Dictionary<UE_SOUND_TYPE, float>();

        public UEAudioMan()
        {
            mBackGroundSound = new UEAudio(UE_SOUND_TYPE.SOUND_BACKGROUND, "BackGroundSound", this);
            mSoundList.Add(mBackGroundSound);
            mQuestSound = new UEAudio(UE_SOUND_TYPE.SOUND_QUEST, "QuestSound", this);
            mSoundList.Add(mQuestSound);
            mUISound = new UEAudio(UE_SOUND_TYPE.SOUND_UI, "UISound", this);
            mSoundList.Add(mUISound);
            mActionSound = new UEAudio(UE_SOUND_TYPE.SOUND_ACTION, "ActionSound", this);
            mSoundList.Add(mActionSound);

            // Music starts at half volume, while quest, UI and action sounds start at full volume.
            SetMusicVolume(0.5f);
            SetSoundVolume(1.0f);
        }

        /// <summary>
        /// Set by UnityMute and copied into the Mute flag of every channel created afterwards.
        /// </summary>
        public bool IsSpeech
        {
            get;
            set;
        }

        public bool Surrpress
        {
            get { return mSurrpress; }
        }

        public void UnityMute(bool mute)
        {
            IsSpeech = mute;
            for(int i = 0; i < mSoundList.Count; i++)
            {
                mSoundList[i].UnityMute(mute);
            }
        }

        /// <summary>
        /// Muting zeroes the global AudioListener volume and stores the current NGUI sound volume
        /// under the UI type before zeroing it. Unmuting restores the listener to 1 and NGUI to
        /// that stored entry, so a UI volume set while muted is the value unmute restores.
        /// </summary>
        public void Mute(bool bmute)
        {
            if (bmute)
            {
                AudioListener.volume = 0.0f;
                
                float soundvolume = NGUITools.soundVolume;
                SetSaveScaleVolume(UE_SOUND_TYPE.SOUND_UI, soundvolume);

                NGUITools.soundVolume = 0.0f;
            }
            else
            {
                AudioListener.volume = 1.0f;

                float soundvolume = this.GetSaveVolume(UE_SOUND_TYPE.SOUND_UI);
                NGUITools.soundVolume = soundvolume;
            }
        }

        /// <summary>
        /// Values outside 0 to 1 are ignored; for example, 1.2 leaves the music volume unchanged.
        /// </summary>
        public void SetMusicVolume(float volume)
        {
            if (volume < 0 || volume > 1.0f)
                return;

            SetScaleVolume(UE_SOUND_TYPE.SOUND_BACKGROUND, volume);
        }

        /// <summary>
        /// Applies one value to the action, UI and quest groups; out-of-range values are ignored as
        /// in SetMusicVolume.
        /// </summary>
        public void SetSoundVolume(float volume)
        {
            if (volume < 0 || volume > 1.0f)
                return;

            SetScaleVolume(UE_SOUND_TYPE.SOUND_ACTION, volume);
            SetScaleVolume(UE_SOUND_TYPE.SOUND_UI, volume);
            SetScaleVolume(UE_SOUND_TYPE.SOUND_QUEST, volume);
        }

        public void PlayBackGroundSound(string musicname, float fadein, float fadeout)
        {
            this.PlayMusicInFade(musicname, fadein, fadeout);
        }

        public UEAudioParam PlayMusicInFade(string musicname, float fadein, float fadeout)
        { 
            return mBackGroundSound.PlayMusicInFade(musicname, fadein, fadeout);
        }

        public UEAudioParam PlayMusic(string musicname)
        {
            return mBackGroundSound.PlayMusic(musicname);
        }

        public void StopMusic(string musicname)
        {
            mBackGroundSound.StopMusic(musicname);
        }

        public void StopAllMusic()
        {
            mBackGroundSound.StopAllSound();
        }

        public UEAudioParam PlayUISound(string soundname)
        {
            return PlaySoundByType(soundname, UE_SOUND_TYPE.SOUND_UI, Vector3.zero);
        }
       
        /// <summary>
        /// The background type has no case here, so it yields null; music goes through PlayMusic or
        /// PlayMusicInFade. Null also comes back when the group refuses the sound.
        /// </summary>
        public UEAudioParam PlaySoundByType(string soundname, UE_SOUND_TYPE type, Vector3 pos)
        {
            UEAudio audio = null;

            switch(type)
            {
                case UE_SOUND_TYPE.SOUND_ACTION: audio = mActionSound; break;
                case UE_SOUND_TYPE.SOUND_QUEST: audio = mQuestSound; break;
                case UE_SOUND_TYPE.SOUND_UI: audio = mUISound; break;
            }

            if (audio == null)
                return null;

            UEAudioClip clip = audio.PlaySound(soundname, pos);
            if (clip == null)
                return null;
            return clip.Param;
        }

        public void StopSound(string soundname, UE_SOUND_TYPE type)
        {
            UEAudio audio = null;
            switch (type)
            {
                case UE_SOUND_TYPE.SOUND_ACTION: audio = mActionSound; break;
                case UE_SOUND_TYPE.SOUND_QUEST: audio = mQuestSound; break;
                case UE_SOUND_TYPE.SOUND_UI: audio = mUISound; break;
            }
            if (audio == null)
                return;
            audio.StopSound(soundname);
        }

        /// <summary>
        /// Does nothing while ducking is already active; otherwise it ducks the background, UI and
        /// action groups over SURRPRESSTIME and leaves the quest group untouched.
        /// </summary>
        internal void BeginSurrpress()
        {
            if (mSurrpress)
                return;
            mSurrpress = true;
 
            mBackGroundSound.BeginSurrpress(SURRPRESSTIME);
            mUISound.BeginSurrpress(SURRPRESSTIME);
            mActionSound.BeginSurrpress(SURRPRESSTIME);
        }

        internal void EndSurrpress()
        {
            if (!mSurrpress)
                return;
            mSurrpress = false;

            mBackGroundSound.EndSurrpress(SURRPRESSTIME);
            mUISound.EndSurrpress(SURRPRESSTIME);
            mActionSound.EndSurrpress(SURRPRESSTIME);
        }

        /// <summary>
        /// mSurrpress is cleared first, so a later Update short-circuits before the quest check,
        /// which would otherwise touch the nulled mQuestSound.
        /// </summary>
        internal void Destroy()
        {
            mSurrpress = false;
            for(int i = 0; i < mSoundList.Count; i++)
            {
                mSoundList[i].Destroy();
            }
            mSoundList.Clear();
            _VolumeMap.Clear();
            mActionSound = null;
            mUISound = null;
            mQuestSound = null;
            mBackGroundSound = null;
        }

        /// <summary>
        /// Saves the value, mirrors the UI volume into NGUITools.soundVolume, then pushes the scale
        /// to the group of that type.
        /// </summary>
        protected void SetScaleVolume(UE_SOUND_TYPE type, float volume)
        {
            SetSaveScaleVolume(type, volume);
            if (type == UE_SOUND_TYPE.SOUND_UI)
            {
                NGUITools.soundVolume = volume;
            }
            SetChannelScale(type, volume);
        }

        /// <summary>
        /// A missing type reads as 0, the same as GetSaveVolume.
        /// </summary>
        protected float GetScaleVolume(UE_SOUND_TYPE type)
        {
            if (_VolumeMap.ContainsKey(type))
            {
                return _VolumeMap[type];
            }
            return 0;
        }

        protected void SetSaveScaleVolume(UE_SOUND_TYPE type, float volume)
        {
            if (_VolumeMap.ContainsKey(type))
            {
                _VolumeMap[type] = volume;
            }
            else
            {
                _VolumeMap.Add(type, volume);
            }
        }

        protected float GetSaveVolume(UE_SOUND_TYPE type)
        {
            float volume = 0;
            _VolumeMap.TryGetValue(type, out volume);
            return volume;
        }

        /// <summary>
        /// After all groups update, ducking ends on the first frame in which the quest group has no
        /// PLAYING channel.
        /// </summary>
        internal void Update()
        {
            for (int i = 0; i < mSoundList.Count; i++)
            {
                mSoundList[i].Update();
            }

            if(mSurrpress && !mQuestSound.HasClipInPlay())
            {
                this.EndSurrpress();
            }
        }
        /// <summary>
        /// Sets the scale on every group of that type; the constructor creates one group per type.
        /// </summary>
        private void SetChannelScale(UE_SOUND_TYPE type, float scale)
        {
            for (int i = 0; i < mSoundList.Count; i++)
            {
                if (mSoundList[i].SoundType == type)
                {
                    mSoundList[i].SetVolumeScale(scale);
                }
            }
        }
    }
}
