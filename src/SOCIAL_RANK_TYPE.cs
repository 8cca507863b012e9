/// <summary>Social ranking lists.</summary>
public enum SOCIAL_RANK_TYPE
{
    RANK_FLOWER_GIVE = 0,
    RANK_FLOWER_RECV = 1,
}
