/// <summary>
/// Sign-in kinds of the login dialog's south-east Asia buttons.
/// </summary>
public enum SOUTHEAST_LOGIN_TYPE
{
    GUEST = 0,
    LINE,
    GOOGLEPLAY,
}
