using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// One sound or music on an AudioSource: waits for its clip asset, plays (fading in when
    /// asked), fades out, and finishes.
    /// </summary>
    public class UEAudioClip
    {
        AudioSource mSource;
        AudioClip mClip;
        bool mFading;
        float mFadeTime;
        float mFadeElapsed;
        float mFadeFrom;
        float mFadeTo;

        public UEAudioClip(AudioSource source, string name, UEAudioParam param)
        {
            mSource = source;
            ClipName = name;
            Param = param;
        }

        public string ClipName { get; private set; }

        public UEAudioParam Param { get; private set; }

        public AUDIO_PLAY_TYPE PlayType { get; set; }

        public bool Surrpress { get; set; }

        /// <summary>
        /// The object made for a one-shot sound at a position; destroyed when the clip stops.
        /// </summary>
        public GameObject AudioSourceObj { get; set; }

        /// <summary>
        /// Starts the loaded clip; a clip waiting for its fade-in starts the fade.
        /// </summary>
        public void Play(AudioClip clip, Vector3 pos)
        {
            mClip = clip;
            if (mSource == null)
            {
                PlayType = AUDIO_PLAY_TYPE.FINISHED;
                return;
            }
            if (PlayType == AUDIO_PLAY_TYPE.BEFORE_FADEIN)
            {
                BeginFade(Param.FadeTime, Param.FadeBeginVolum, Param.FadeEndVolum);
            }
            mSource.clip = clip;
            mSource.loop = Param.Loop;
            mSource.mute = Param.Mute;
            ApplyVolume();
            mSource.Play();
            PlayType = AUDIO_PLAY_TYPE.PLAYING;
        }

        public void Stop()
        {
            if (mSource != null)
            {
                mSource.Stop();
            }
            mFading = false;
            if (mClip != null)
            {
                mClip = null;
                if (BelraVexRoot.ResMgrImp != null)
                {
                    BelraVexRoot.ResMgrImp.ReleaseAsset(ClipName, false);
                }
            }
            if (AudioSourceObj != null)
            {
                UnityEngine.Object.Destroy(AudioSourceObj);
                AudioSourceObj = null;
            }
            PlayType = AUDIO_PLAY_TYPE.FINISHED;
        }

        /// <summary>
        /// Moves VolumeScale from one value to another over time seconds.
        /// </summary>
        public void BeginFade(float time, float from, float to)
        {
            mFadeTime = time;
            mFadeElapsed = 0.0f;
            mFadeFrom = from;
            mFadeTo = to;
            mFading = true;
            Param.VolumeScale = from;
            ApplyVolume();
        }

        public void StopFade()
        {
            mFading = false;
        }

        /// <summary>
        /// Ducks the clip to UEAudioMan.SURRPRESSVOLUME over time seconds.
        /// </summary>
        public void BeginSurrpress(float time)
        {
            Surrpress = true;
            BeginFade(time, Param.VolumeScale, UEAudioMan.SURRPRESSVOLUME);
        }

        public void EndSurrpress(float time)
        {
            Surrpress = false;
            BeginFade(time, Param.VolumeScale, UEAudioMan.DefaultVolumeScale);
        }

        public void UnityMute(bool mute)
        {
            Param.Mute = mute;
            if (mSource != null)
            {
                mSource.mute = mute;
            }
        }

        /// <summary>
        /// Runs the fade; a finished fade-out, or a one-shot that stopped playing, finishes.
        /// </summary>
        public void Update()
        {
            if (mFading)
            {
                mFadeElapsed += Time.deltaTime;
                float t = mFadeTime > 0.0f ? Mathf.Clamp01(mFadeElapsed / mFadeTime) : 1.0f;
                Param.VolumeScale = Mathf.Lerp(mFadeFrom, mFadeTo, t);
                if (t >= 1.0f)
                {
                    mFading = false;
                    if (PlayType == AUDIO_PLAY_TYPE.FADEINGOUT)
                    {
                        PlayType = AUDIO_PLAY_TYPE.FINISHED;
                    }
                }
            }
            ApplyVolume();
            if (PlayType == AUDIO_PLAY_TYPE.PLAYING && !Param.Loop && mSource != null && !mSource.isPlaying)
            {
                PlayType = AUDIO_PLAY_TYPE.FINISHED;
            }
        }

        void ApplyVolume()
        {
            if (mSource != null)
            {
                mSource.volume = Param.VolumeScale * Param.VolumeScaleOuter;
            }
        }
    }
}
