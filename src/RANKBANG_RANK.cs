/// <summary>Top places of a ranking.</summary>
public enum RANKBANG_RANK
{
    FIRST = 1,
    SECOND = 2,
    THIRD = 3,
}
