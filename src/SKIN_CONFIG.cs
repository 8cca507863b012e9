using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class SKIN_CONFIG : DATA_CONFIG
{
    public int prof_mask;
    public int unlock_type;
    public int unlock_item_id;
    public int unlock_item_num_forever;
    public uint[] unlock_equip_ids;

    public override void load_data(BinaryReader br)
    {
        prof_mask = br.ReadInt32();
        unlock_type = br.ReadInt32();
        unlock_item_id = br.ReadInt32();
        unlock_item_num_forever = br.ReadInt32();
        unlock_equip_ids = new uint[br.ReadInt32()];
        for (int i = 0; i < unlock_equip_ids.Length; i++)
        {
            unlock_equip_ids[i] = br.ReadUInt32();
        }
    }
}
