/// <summary>War ranking lists.</summary>
public enum WAR_RANK_TYPE
{
    RANK_JIFENG = 0,
}
