/// <summary>Gender a common cultivation package is for.</summary>
public enum COMMON_CULTIVATE_GENDER
{
    COMMON_CULTIVATE_GENDER_COMMON = 0,
}
