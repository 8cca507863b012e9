/// <summary>Display type of a common cultivation package.</summary>
public enum COMMON_CULTIVATE_DISPLAY_TYPE
{
    COMMON_CULTIVATE_DISPLAY_TYPE_NOMAL = 0,
}
