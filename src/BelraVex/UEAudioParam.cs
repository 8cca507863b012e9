namespace BelraVex
{
    /// <summary>
    /// Volume and play settings of a clip. The heard volume is VolumeScale (the clip's own,
    /// changed by fades and suppression) times VolumeScaleOuter (its channel's).
    /// </summary>
    public class UEAudioParam
    {
        public float VolumeScale = 1.0f;
        public float VolumeScaleOuter = 1.0f;
        public bool Loop;
        public bool Mute;
        public float FadeTime;
        public float FadeBeginVolum;
        public float FadeEndVolum = 1.0f;

        public void Reset()
        {
            VolumeScale = 1.0f;
            VolumeScaleOuter = 1.0f;
            Loop = false;
            Mute = false;
            FadeTime = 0.0f;
            FadeBeginVolum = 0.0f;
            FadeEndVolum = 1.0f;
        }
    }
}
