/// <summary>Result of an item check.</summary>
public enum ItemUseError
{
    ERR_SUCCESS = 0,
    ERR_COMMON = 1,
}
