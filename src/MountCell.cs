/// <summary>
/// Holds one mount's level, lock, stage, activation and name state, with lists of slot indexes and
/// equip ids.
/// </summary>
public class MountCell
{
    public int level;
    public bool islock;
    public int mountID;
    public bool isMaxStage;
    public string name;
    public bool isActive;
    public bool isTimeActive;
    public System.Collections.Generic.List<uint> mount_slot; // of slot_index
    public System.Collections.Generic.List<int> mount_equip_id; // of equip_id

    public MountCell()
    {
        // Both lists stay null until assigned.
        isTimeActive = false;
    }
}
