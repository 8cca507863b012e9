namespace UEPlatform
{
    /// <summary>
    /// Which build of the game this is. Builds from LaunchGameID.UE1_GAME on sign in through the
    /// channel SDK (unless the settings force it off). SPECIAL is the in-house build: it reads the
    /// package's own server list and skips the update check and the skip-grab file.
    /// </summary>
    public enum GAME_ID
    {
        NORTHAMERICA_ANDROID = 1,
        SPECIAL = 2,
    }
}
