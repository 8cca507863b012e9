/*
 * Reads the shared servant settings as six length-prefixed arrays in a fixed order: three int
 * arrays, the StarConf list, then the stone ids and their experience values. Each array carries
 * its own count, so nothing in this reader makes the arrays the same length.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class SERVANT_COMMNON_CONFIG : DATA_CONFIG
{
    public int[] summon_pos_unlock_level;
    public int[] summon_pos_unlock_price;
    public int[] skill_level_point_req;

    /// <summary>
    /// Wraps one int per star. Stored as an object list, it still takes a count prefix and then one
    /// int per entry, the same bytes as an int array.
    /// </summary>
    public class StarConf
    {
        public int cost_stone_num;

        public void load_data(BinaryReader br)
        {
            cost_stone_num = br.ReadInt32();
        }
    }

    public StarConf[] star_conf;
    // the item id and the experience of each kind of servant experience stone (ExpStoneType)
    public uint[] exp_stone_ids;
    /// <summary>
    /// This array is paired by index with exp_stone_ids, as the comment above says. With counts of
    /// 3 and 2, index 2 exists only in the ids.
    /// </summary>
    public int[] exp_stone_exps;

    public override void load_data(BinaryReader br)
    {
        summon_pos_unlock_level = new int[br.ReadInt32()];
        for (int i = 0; i < summon_pos_unlock_level.Length; i++)
        {
            summon_pos_unlock_level[i] = br.ReadInt32();
        }
        summon_pos_unlock_price = new int[br.ReadInt32()];
        for (int i = 0; i < summon_pos_unlock_price.Length; i++)
        {
            summon_pos_unlock_price[i] = br.ReadInt32();
        }
        skill_level_point_req = new int[br.ReadInt32()];
        for (int i = 0; i < skill_level_point_req.Length; i++)
        {
            skill_level_point_req[i] = br.ReadInt32();
        }
        star_conf = new StarConf[br.ReadInt32()];
        for (int i = 0; i < star_conf.Length; i++)
        {
            star_conf[i] = new StarConf();
            star_conf[i].load_data(br);
        }
        exp_stone_ids = new uint[br.ReadInt32()];
        for (int i = 0; i < exp_stone_ids.Length; i++)
        {
            exp_stone_ids[i] = br.ReadUInt32();
        }
        exp_stone_exps = new int[br.ReadInt32()];
        for (int i = 0; i < exp_stone_exps.Length; i++)
        {
            exp_stone_exps[i] = br.ReadInt32();
        }
    }
}
