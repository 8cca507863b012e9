/*
 * Reads a cultivate stage record: cost and limit values, six CultivateAttr pairs, then break and
 * bless settings. The flag arrives as a 32-bit integer and the ratio as a 4-byte single, so every
 * field takes four bytes, 96 bytes in total.
 */
using System.IO;
public class COMMON_CULTIVATE_STAGE_CONFIG : DATA_CONFIG
{
    public struct CultivateAttr
    {
        public int upgrade_per_times;
        public int base_times;
    }

    public int cultivate_need_money;
    public uint need_item_id;
    public int need_item_num;
    public int cultivate_max_times;
    public CultivateAttr[] cultivate_attrs = new CultivateAttr[6];
    public bool is_open_break;
    public uint break_item_id;
    public int break_item_num;
    public float break_ratio;
    public int break_need_money;
    public int bless_max_num;
    public int bless_fail_get_downlimit;
    public int bless_fail_get_uplimit;

    public override void load_data(BinaryReader br)
    {
        cultivate_need_money = br.ReadInt32();
        need_item_id = br.ReadUInt32();
        need_item_num = br.ReadInt32();
        cultivate_max_times = br.ReadInt32();
        // Structs are filled in place, with upgrade_per_times read before base_times for each of
        // the six.
        for (int i = 0; i < cultivate_attrs.Length; i++)
        {
            cultivate_attrs[i].upgrade_per_times = br.ReadInt32();
            cultivate_attrs[i].base_times = br.ReadInt32();
        }
        // Any nonzero value turns break on, not only 1; for example 2 gives true.
        is_open_break = (br.ReadInt32() == 0) ? false : true;
        break_item_id = br.ReadUInt32();
        break_item_num = br.ReadInt32();
        break_ratio = br.ReadSingle();
        break_need_money = br.ReadInt32();
        bless_max_num = br.ReadInt32();
        bless_fail_get_downlimit = br.ReadInt32();
        bless_fail_get_uplimit = br.ReadInt32();
    }
}
