using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class COPY_WIPEOUT_CONFIG : DATA_CONFIG
{
    public int require_level;
    public int require_vital;
    public int require_normal_slot_num;
    public int require_equip_slot_num;
    public int require_servant_slot_num;

    public override void load_data(BinaryReader br)
    {
        require_level = br.ReadInt32();
        require_vital = br.ReadInt32();
        require_normal_slot_num = br.ReadInt32();
        require_equip_slot_num = br.ReadInt32();
        require_servant_slot_num = br.ReadInt32();
    }
}
