/// <summary>How a help hint closes.</summary>
public enum HINT_CLOSE_TYPE
{
    HINT_CLICK = 0,
    HINT_INTERMISSION = 1,
}
