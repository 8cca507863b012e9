/*
 * Lists the platforms the game builds for; Android alone, as 0.
 */
namespace UEPlatform
{
    public enum PLATFORM_TYPE
    {
        PLATFORM_ANDROID = 0,
    }
}
