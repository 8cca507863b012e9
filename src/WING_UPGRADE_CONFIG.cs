/*
 * Reads one wing upgrade template. It reads the activation and upgrade costs, then two counted
 * arrays: the upgrade item requirements and then the attribute items. Each array is a 4-byte count
 * followed by 16-byte records. The second count is read only after every record of the first, so
 * the order of the two loops must stay as it is.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class WING_UPGRADE_CONFIG : DATA_CONFIG
{
    public uint active_need_item_id;
    public int active_need_item_num;
    public uint active_need_money;
    public int up_need_money;

    public class UpReqItem
    {
        public int up_req_item_tid;
        public int up_req_item_num;
        public int up_star_req_substitute_tid;
        public int up_star_req_substitute_num;

        public void load_data(BinaryReader br)
        {
            up_req_item_tid = br.ReadInt32();
            up_req_item_num = br.ReadInt32();
            up_star_req_substitute_tid = br.ReadInt32();
            up_star_req_substitute_num = br.ReadInt32();
        }
    }

    public UpReqItem[] up_req_item;

    public class AttrItem
    {
        public int incr_attr_each_up;
        public int is_open_attr;
        public int attr_base;
        public int attr_max_num;

        public void load_data(BinaryReader br)
        {
            incr_attr_each_up = br.ReadInt32();
            is_open_attr = br.ReadInt32();
            attr_base = br.ReadInt32();
            attr_max_num = br.ReadInt32();
        }
    }

    public AttrItem[] attr_item;

    public override void load_data(BinaryReader br)
    {
        active_need_item_id = br.ReadUInt32();
        active_need_item_num = br.ReadInt32();
        active_need_money = br.ReadUInt32();
        up_need_money = br.ReadInt32();
        // A count of 3 takes 4 + 3 × 16 = 52 bytes before the attribute count is read.
        up_req_item = new UpReqItem[br.ReadInt32()];
        for (int i = 0; i < up_req_item.Length; i++)
        {
            up_req_item[i] = new UpReqItem();
            up_req_item[i].load_data(br);
        }
        // A zero count gives an empty array and reads no records.
        attr_item = new AttrItem[br.ReadInt32()];
        for (int i = 0; i < attr_item.Length; i++)
        {
            attr_item[i] = new AttrItem();
            attr_item[i].load_data(br);
        }
    }
}
