using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class TITLE_PROP_CONFIG : DATA_CONFIG
{
    public int id_title;
    public uint id_prop;
    public double duration;
    public uint effect_path_id;

    public override void load_data(BinaryReader br)
    {
        id_title = br.ReadInt32();
        id_prop = br.ReadUInt32();
        duration = br.ReadDouble();
        effect_path_id = br.ReadUInt32();
    }
}
