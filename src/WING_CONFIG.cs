/*
 * Reads one wing template: fixed unlock, upgrade and time-limit fields, then a counted array of
 * time-limit activation pairs. Field order and read widths must match the stream exactly.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class WING_CONFIG : DATA_CONFIG
{
    public int unlock_level;
    public uint unlock_front_id;
    public uint unlock_task_id;
    public int unlock_task_cnt;
    public uint upgrade_tid;
    public uint quenching_tid;
    public bool is_use_substitue;
    public uint time_limit;

    public class TimeLimitActive
    {
        public uint time_limit_active_task_tid;
        public uint time_limit_active_task_cnt;

        public void load_data(BinaryReader br)
        {
            time_limit_active_task_tid = br.ReadUInt32();
            time_limit_active_task_cnt = br.ReadUInt32();
        }
    }

    public TimeLimitActive[] time_limit_active;

    public override void load_data(BinaryReader br)
    {
        unlock_level = br.ReadInt32();
        unlock_front_id = br.ReadUInt32();
        unlock_task_id = br.ReadUInt32();
        unlock_task_cnt = br.ReadInt32();
        upgrade_tid = br.ReadUInt32();
        quenching_tid = br.ReadUInt32();
        // The flag is stored as a 4-byte int, and any nonzero value reads as true.
        is_use_substitue = br.ReadInt32() != 0;
        time_limit = br.ReadUInt32();
        // The count comes first, then that many tid/count pairs of 8 bytes each; a count of 2
        // takes 4 + 16 bytes.
        time_limit_active = new TimeLimitActive[br.ReadInt32()];
        for (int i = 0; i < time_limit_active.Length; i++)
        {
            time_limit_active[i] = new TimeLimitActive();
            time_limit_active[i].load_data(br);
        }
    }
}
