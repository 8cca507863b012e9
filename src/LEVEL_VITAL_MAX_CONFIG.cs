using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class LEVEL_VITAL_MAX_CONFIG : DATA_CONFIG
{
    public int[] max_vital;

    public override void load_data(BinaryReader br)
    {
        max_vital = new int[br.ReadInt32()];
        for (int i = 0; i < max_vital.Length; i++)
        {
            max_vital[i] = br.ReadInt32();
        }
    }
}
