/*
 * Reads the VIP template from a binary stream. It reads a 4-byte count, then that many per-level
 * records, each read field by field in declaration order. The stream must match this layout
 * exactly, since nothing marks where a field ends, and one misplaced read shifts every later
 * value.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class VIP_CONFIG : DATA_CONFIG
{
    public class LevelConf
    {
        public int max_midas_times;
        public int need_charge;
        public int portrait_path;
        public int max_challenge_tower_buy_time;
        public int max_dungeon_buy_times;
        public int hell_instance_reset_time;
        public int inferno_instance_reset_time;
        public int max_fatigue_clear_times;
        public float bounty_exp_ratio;
        public float compensate_ext_ratio;
        public int award_content_id;
        public int award_gift_price;
        public int award_gift_original_price;

        public void load_data(BinaryReader br)
        {
            max_midas_times = br.ReadInt32();
            need_charge = br.ReadInt32();
            portrait_path = br.ReadInt32();
            max_challenge_tower_buy_time = br.ReadInt32();
            max_dungeon_buy_times = br.ReadInt32();
            hell_instance_reset_time = br.ReadInt32();
            inferno_instance_reset_time = br.ReadInt32();
            max_fatigue_clear_times = br.ReadInt32();
            // These two are the record's only floats; reading them as ints would take the same 4
            // bytes but garble the values.
            bounty_exp_ratio = br.ReadSingle();
            compensate_ext_ratio = br.ReadSingle();
            award_content_id = br.ReadInt32();
            award_gift_price = br.ReadInt32();
            award_gift_original_price = br.ReadInt32();
        }
    }

    public LevelConf[] level_conf;

    public override void load_data(BinaryReader br)
    {
        // The count comes straight from the stream. Zero gives an empty array; a negative count
        // makes the array allocation throw.
        level_conf = new LevelConf[br.ReadInt32()];
        for (int i = 0; i < level_conf.Length; i++)
        {
            level_conf[i] = new LevelConf();
            level_conf[i].load_data(br);
        }
    }
}
