using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class LEAGUE_ACTIVITY_CONFIG : DATA_CONFIG
{
    public int freewar_buff_task_id;

    public override void load_data(BinaryReader br)
    {
        freewar_buff_task_id = br.ReadInt32();
    }
}
