namespace BelraVex
{
    /// <summary>
    /// Sound channels of UEAudioMan.
    /// </summary>
    public enum UE_SOUND_TYPE
    {
        SOUND_BACKGROUND = 0,
        SOUND_QUEST = 1,
        SOUND_UI = 2,
        SOUND_ACTION = 3,
    }
}
