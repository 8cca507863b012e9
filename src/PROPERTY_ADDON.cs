using System.IO;

/// <summary>
/// Record of the addon space: one property an addon adds.
/// </summary>
public class PROPERTY_ADDON : DATA_BASE
{
    public int addon_type;
    public int param_type;
    public int int_value;
    public float float_value;

    public override void load_data(BinaryReader br)
    {
        addon_type = br.ReadInt32();
        param_type = br.ReadInt32();
        int_value = br.ReadInt32();
        float_value = br.ReadSingle();
    }
}
