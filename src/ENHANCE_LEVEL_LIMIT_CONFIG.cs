using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class ENHANCE_LEVEL_LIMIT_CONFIG : DATA_CONFIG
{
    public int[] level_limit;

    public override void load_data(BinaryReader br)
    {
        level_limit = new int[br.ReadInt32()];
        for (int i = 0; i < level_limit.Length; i++)
        {
            level_limit[i] = br.ReadInt32();
        }
    }
}
