using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class HOME_LIVABLE_LEVEL_CONFIG : DATA_CONFIG
{
    public class livable_info
    {
        public int wipeout_week_task_max_num;

        public void load_data(BinaryReader br)
        {
            wipeout_week_task_max_num = br.ReadInt32();
        }
    }
}
