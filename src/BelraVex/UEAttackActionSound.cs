using UnityEngine;

namespace BelraVex
{
    /// <summary>
    /// The sound an attack-action component plays on an entity.
    /// </summary>
    public class UEAttackActionSound
    {
        UEAudioParam mPlaying;

        public string SoundPath = string.Empty;

        /// <summary>
        /// Plays the sound at the entity; true when there is no sound to play.
        /// </summary>
        public bool PlaySound(UEEntity entity)
        {
            if (string.IsNullOrEmpty(SoundPath))
            {
                return true;
            }
            if (BelraVexRoot.SoundMan == null)
            {
                return false;
            }
            Vector3 pos = entity != null ? entity.Position : Vector3.zero;
            mPlaying = BelraVexRoot.SoundMan.PlaySoundByType(SoundPath, UE_SOUND_TYPE.SOUND_ACTION, pos);
            return mPlaying != null;
        }

        public void StopSound()
        {
            if (mPlaying != null && BelraVexRoot.SoundMan != null)
            {
                BelraVexRoot.SoundMan.StopSound(SoundPath, UE_SOUND_TYPE.SOUND_ACTION);
            }
            mPlaying = null;
        }
    }
}
