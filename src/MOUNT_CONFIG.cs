/*
 * Reads one mount template from a binary stream: scalar fields and length-prefixed arrays,
 * interleaved in one fixed order. Elements of each object array are created here and then filled
 * by their nested class's own load_data. The reads must stay in step with the stream, because one
 * skipped or reordered read shifts every later field.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class MOUNT_CONFIG : DATA_CONFIG
{
    public int unlock_stage;
    public uint activate_effect_stage;

    public class MountSlot
    {
        public uint upgrade_cfg_id;

        public void load_data(BinaryReader br)
        {
            upgrade_cfg_id = br.ReadUInt32();
        }
    }

    public MountSlot[] mount_slot;
    public uint[] stage_addon_package_ids;

    public class UnlockItem
    {
        public uint unlock_req_item_tid;
        public uint unlock_req_item_num;

        public void load_data(BinaryReader br)
        {
            unlock_req_item_tid = br.ReadUInt32();
            unlock_req_item_num = br.ReadUInt32();
        }
    }

    public UnlockItem[] unlock_req_item;
    public uint unlock_req_mount_num;

    public class UnlockMount
    {
        public uint id;
        public int status;

        public void load_data(BinaryReader br)
        {
            id = br.ReadUInt32();
            status = br.ReadInt32();
        }
    }

    public UnlockMount[] unlock_mounts;

    public class UnlockServant
    {
        public uint unlock_req_servant_tid;
        public uint unlock_req_servant_level;
        public uint unlock_req_servant_star;

        public void load_data(BinaryReader br)
        {
            unlock_req_servant_tid = br.ReadUInt32();
            unlock_req_servant_level = br.ReadUInt32();
            unlock_req_servant_star = br.ReadUInt32();
        }
    }

    public UnlockServant[] unlock_req_servant;
    public uint unlock_req_mount_task_id1;
    public uint unlock_req_mount_task_finish_times1;
    public uint unlock_req_mount_task_id2;
    public uint unlock_req_mount_task_finish_times2;
    public uint time_limit;
    public uint time_limit_active_task_tid;
    public uint time_limit_active_task_cnt;
    // the stage config (MOUNT_STAGE_CONFIG) of each stage, stage 1 first
    public uint[] stage_config_ids;

    public override void load_data(BinaryReader br)
    {
        unlock_stage = br.ReadInt32();
        activate_effect_stage = br.ReadUInt32();
        // Each array length is a 32-bit count read just before its elements. A count of 0 gives an
        // empty array, not null, and a negative count makes the allocation throw.
        mount_slot = new MountSlot[br.ReadInt32()];
        for (int i = 0; i < mount_slot.Length; i++)
        {
            // Each slot is created before its load_data call, since a new object array starts
            // filled with nulls.
            mount_slot[i] = new MountSlot();
            mount_slot[i].load_data(br);
        }
        stage_addon_package_ids = new uint[br.ReadInt32()];
        for (int i = 0; i < stage_addon_package_ids.Length; i++)
        {
            stage_addon_package_ids[i] = br.ReadUInt32();
        }
        unlock_req_item = new UnlockItem[br.ReadInt32()];
        for (int i = 0; i < unlock_req_item.Length; i++)
        {
            unlock_req_item[i] = new UnlockItem();
            unlock_req_item[i].load_data(br);
        }
        // unlock_req_mount_num sits between the item list and the mount list in the stream, so it
        // has to be read at exactly this point.
        unlock_req_mount_num = br.ReadUInt32();
        unlock_mounts = new UnlockMount[br.ReadInt32()];
        for (int i = 0; i < unlock_mounts.Length; i++)
        {
            unlock_mounts[i] = new UnlockMount();
            unlock_mounts[i].load_data(br);
        }
        unlock_req_servant = new UnlockServant[br.ReadInt32()];
        for (int i = 0; i < unlock_req_servant.Length; i++)
        {
            unlock_req_servant[i] = new UnlockServant();
            unlock_req_servant[i].load_data(br);
        }
        // The two task pairs are read interleaved: id then finish times for pair 1, then the same
        // for pair 2.
        unlock_req_mount_task_id1 = br.ReadUInt32();
        unlock_req_mount_task_finish_times1 = br.ReadUInt32();
        unlock_req_mount_task_id2 = br.ReadUInt32();
        unlock_req_mount_task_finish_times2 = br.ReadUInt32();
        time_limit = br.ReadUInt32();
        time_limit_active_task_tid = br.ReadUInt32();
        time_limit_active_task_cnt = br.ReadUInt32();
        // stage_config_ids is the last thing read. Going by the field comment, index 0 holds stage
        // 1, so stage 3 is at index 2.
        stage_config_ids = new uint[br.ReadInt32()];
        for (int i = 0; i < stage_config_ids.Length; i++)
        {
            stage_config_ids[i] = br.ReadUInt32();
        }
    }
}
