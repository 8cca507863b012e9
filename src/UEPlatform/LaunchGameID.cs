namespace UEPlatform
{
    /// <summary>
    /// The first game id of the builds that sign in through the channel SDK.
    /// </summary>
    public static class LaunchGameID
    {
        public const GAME_ID UE1_GAME = GAME_ID.NORTHAMERICA_ANDROID;
    }
}
