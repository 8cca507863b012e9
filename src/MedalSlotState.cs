/// <summary>State of a medal slot.</summary>
public enum MedalSlotState
{
    INVALID = -1,
    DISABLE = 0,
    LOCK = 1,
    LOCKED = 2,
    UNLOCK = 3,
    INLAY = 4,
    USING = 5,
}
