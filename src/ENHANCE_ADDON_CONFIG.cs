using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class ENHANCE_ADDON_CONFIG : DATA_CONFIG
{
    public float[] ratio_addon;

    public override void load_data(BinaryReader br)
    {
        ratio_addon = new float[br.ReadInt32()];
        for (int i = 0; i < ratio_addon.Length; i++)
        {
            ratio_addon[i] = br.ReadSingle();
        }
    }
}
