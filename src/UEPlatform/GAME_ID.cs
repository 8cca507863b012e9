namespace UEPlatform
{
    /// <summary>
    /// Which build of the game this is. SPECIAL is the in-house build: no channel SDK, the package's
    /// own server list and no update check. Builds from LaunchGameID.UE1_GAME on sign in through the
    /// channel SDK.
    /// </summary>
    public enum GAME_ID
    {
        SPECIAL = 0,
        NORTHAMERICA_ANDROID = 1,
    }
}
