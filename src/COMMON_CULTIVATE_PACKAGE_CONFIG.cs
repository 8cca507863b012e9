/*
 * Loads a cultivate package record: nine scalar unlock and stage values, six addon open entries,
 * then twelve pairs of stage config id and addon package id. The final loop fills both arrays in
 * one pass, so the stream alternates stage id and addon id rather than holding two contiguous
 * blocks.
 */
using System.IO;
public class COMMON_CULTIVATE_PACKAGE_CONFIG : DATA_CONFIG
{
    /// <summary>
    /// AddonOpenInfo is a struct, so array elements already exist and are filled in place without
    /// new.
    /// </summary>
    public struct AddonOpenInfo
    {
        public uint addon_package_config_id;
        public int open_stage;
    }

    public uint unlock_task_id;
    public uint unlock_item_id;
    public int unlock_item_num;
    public int unlock_system_type;
    public uint unlock_system_id;
    public int unlock_system_status;
    public int active_stage;
    public int max_stage;
    public int passive_skill_id;
    public AddonOpenInfo[] addon_open_info = new AddonOpenInfo[6];
    public uint[] cultivate_stage_config_ids = new uint[12];
    public uint[] stage_addon_package_ids = new uint[12];

    public override void load_data(BinaryReader br)
    {
        unlock_task_id = br.ReadUInt32();
        unlock_item_id = br.ReadUInt32();
        unlock_item_num = br.ReadInt32();
        unlock_system_type = br.ReadInt32();
        unlock_system_id = br.ReadUInt32();
        unlock_system_status = br.ReadInt32();
        active_stage = br.ReadInt32();
        max_stage = br.ReadInt32();
        passive_skill_id = br.ReadInt32();
        for (int i = 0; i < addon_open_info.Length; i++)
        {
            addon_open_info[i].addon_package_config_id = br.ReadUInt32();
            addon_open_info[i].open_stage = br.ReadInt32();
        }
        // The bound comes from cultivate_stage_config_ids alone; both arrays hold 12, and the
        // shared index relies on that equal length.
        for (int i = 0; i < cultivate_stage_config_ids.Length; i++)
        {
            cultivate_stage_config_ids[i] = br.ReadUInt32();
            stage_addon_package_ids[i] = br.ReadUInt32();
        }
    }
}
