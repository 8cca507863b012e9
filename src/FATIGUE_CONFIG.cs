using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class FATIGUE_CONFIG : DATA_CONFIG
{
    public class LEVEL_DATA
    {
        public int fatigue_value;

        public void load_data(BinaryReader br)
        {
            fatigue_value = br.ReadInt32();
        }
    }

    public LEVEL_DATA[] level_data;
    public int[] clear_times_cost_vital;

    public override void load_data(BinaryReader br)
    {
        level_data = new LEVEL_DATA[br.ReadInt32()];
        for (int i = 0; i < level_data.Length; i++)
        {
            level_data[i] = new LEVEL_DATA();
            level_data[i].load_data(br);
        }
        clear_times_cost_vital = new int[br.ReadInt32()];
        for (int i = 0; i < clear_times_cost_vital.Length; i++)
        {
            clear_times_cost_vital[i] = br.ReadInt32();
        }
    }
}
