namespace GameClient
{
    /// <summary>Status a mount unlock condition asks for.</summary>
    public enum MountUnlockSystemStatus
    {
        Unlock = 0,
        Active = 1,
        MaxStage = 2,
    }
}
