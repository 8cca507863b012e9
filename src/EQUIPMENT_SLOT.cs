/// <summary>Slots of the equipment pack (ten slots: the code scans slots below 10).</summary>
public enum EQUIPMENT_SLOT
{
    INVALID = -1,
    WEAPON = 0,
    RING1 = 8,
    RING2 = 9,
    SIZE = 10,
}
