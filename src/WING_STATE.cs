/// <summary>State of a wing.</summary>
public enum WING_STATE
{
    WING_STATE_NULL = 0,
    WING_STATE_LOCKED = 1,
    WING_STATE_UPGRADE = 2,
    WING_STATE_BREAK = 3,
    WING_STATE_OK = 4,
}
