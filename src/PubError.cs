/// <summary>Result of a command handler.</summary>
public enum PubError
{
    SERR_SUCCESS = 0,
    SERR_INVALID_PARAMETER = 1,
}
