namespace War.Item
{
    /// <summary>Host states (ids the server sends in its state list) that lock the host's items.</summary>
    public static class HostStateConstants
    {
        public const uint PLAYER_STATE_LOCK = 1;
        public const uint PLAYER_STATE_SEAL = 2;
    }
}
