namespace BelraVex
{
    /// <summary>
    /// Life of a playing clip: waiting for its asset (or for its fade-in), playing, fading out,
    /// finished.
    /// </summary>
    public enum AUDIO_PLAY_TYPE
    {
        LOADING_CLIP = 0,
        BEFORE_FADEIN = 1,
        PLAYING = 2,
        FADEINGOUT = 3,
        FINISHED = 4,
    }
}
