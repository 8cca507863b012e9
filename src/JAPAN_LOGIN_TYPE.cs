/// <summary>
/// The account kind the SDK signed in with in the Japan build.
/// </summary>
public enum JAPAN_LOGIN_TYPE
{
    GUEST = 0,
    FACEBOOK,
    GOOGLEPLAY,
    TWITTER,
}
