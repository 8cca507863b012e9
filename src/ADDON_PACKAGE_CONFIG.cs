using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class ADDON_PACKAGE_CONFIG : DATA_CONFIG
{
    public uint desc_text;
    public int fight_power;
    public int[] id_addon_prop;
    public int[] addon_fight_power;

    public override void load_data(BinaryReader br)
    {
        desc_text = br.ReadUInt32();
        fight_power = br.ReadInt32();
        id_addon_prop = new int[br.ReadInt32()];
        for (int i = 0; i < id_addon_prop.Length; i++)
        {
            id_addon_prop[i] = br.ReadInt32();
        }
        addon_fight_power = new int[br.ReadInt32()];
        for (int i = 0; i < addon_fight_power.Length; i++)
        {
            addon_fight_power[i] = br.ReadInt32();
        }
    }
}
