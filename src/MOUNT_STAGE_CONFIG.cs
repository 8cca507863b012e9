/*
 * Reads a mount stage: first a length-prefixed list of Attr entries, then the star-up and
 * break-next costs as plain 32-bit values.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class MOUNT_STAGE_CONFIG : DATA_CONFIG
{
    /// <summary>
    /// One attribute row. is_open_attr is kept as a raw int, with no conversion to bool.
    /// </summary>
    public class Attr
    {
        public int is_open_attr;
        public int attr_base;
        public float incr_attr_each_up;

        public void load_data(BinaryReader br)
        {
            is_open_attr = br.ReadInt32();
            attr_base = br.ReadInt32();
            // incr_attr_each_up is read with ReadSingle and takes four bytes, like the ints around
            // it.
            incr_attr_each_up = br.ReadSingle();
        }
    }

    public Attr[] attrs;
    public int up_star_need_item_id;
    public int up_star_need_item_num;
    public uint up_star_need_money;
    public int break_next_req_level;
    public uint break_next_need_item_id;
    public int break_next_need_item_num;
    public uint break_next_need_money;

    public override void load_data(BinaryReader br)
    {
        // The attrs count comes first in the stream, before any star or break field.
        attrs = new Attr[br.ReadInt32()];
        for (int i = 0; i < attrs.Length; i++)
        {
            attrs[i] = new Attr();
            attrs[i].load_data(br);
        }
        up_star_need_item_id = br.ReadInt32();
        up_star_need_item_num = br.ReadInt32();
        up_star_need_money = br.ReadUInt32();
        break_next_req_level = br.ReadInt32();
        break_next_need_item_id = br.ReadUInt32();
        break_next_need_item_num = br.ReadInt32();
        break_next_need_money = br.ReadUInt32();
    }
}
