/// <summary>
/// Battery grades, lowest first.
/// </summary>
public enum POWER_STATE
{
    LOW = 0,
    NORMAL,
    HIGH,
}
