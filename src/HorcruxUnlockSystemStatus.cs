/// <summary>Status a horcrux unlock condition asks for.</summary>
public enum HorcruxUnlockSystemStatus
{
    Unlock = 0,
    Active = 1,
    MaxStage = 2,
}
