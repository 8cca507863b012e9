using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class SUITE_CONFIG : DATA_CONFIG
{
    public uint[] equip_parts;
    public uint[] active_addon_id;

    public override void load_data(BinaryReader br)
    {
        equip_parts = new uint[br.ReadInt32()];
        for (int i = 0; i < equip_parts.Length; i++)
        {
            equip_parts[i] = br.ReadUInt32();
        }
        active_addon_id = new uint[br.ReadInt32()];
        for (int i = 0; i < active_addon_id.Length; i++)
        {
            active_addon_id[i] = br.ReadUInt32();
        }
    }
}
