/// <summary>Frame a help hint draws.</summary>
public enum HINT_FRAME_TYPE
{
    FRAME_BUTTON = 0,
}
