/*
 * Reads one config record. DATA_BASE.load and DATA_CONFIG first take the id and name; the body
 * after them is two Int32 values and a counted AwardInfo list, all read from one shared reader.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class CHAOS_WAR_CONFIG : DATA_CONFIG
{
    public int chaos_war_item_tid;
    public int chaos_war_item_max_num;

    public class AwardInfo
    {
        public int threshold;
        public int award_chaos_war_item_num;
        public int award_item_tid;
        public int award_item_num;

        public void load_data(BinaryReader br)
        {
            threshold = br.ReadInt32();
            award_chaos_war_item_num = br.ReadInt32();
            award_item_tid = br.ReadInt32();
            award_item_num = br.ReadInt32();
        }
    }

    public AwardInfo[] awardInfos;

    public override void load_data(BinaryReader br)
    {
        chaos_war_item_tid = br.ReadInt32();
        chaos_war_item_max_num = br.ReadInt32();
        // Each entry is 16 bytes, so a count of 3 consumes 4 + 48 bytes. A negative count throws,
        // and DataMan.ReadSection logs the section as failed.
        awardInfos = new AwardInfo[br.ReadInt32()];
        for (int i = 0; i < awardInfos.Length; i++)
        {
            awardInfos[i] = new AwardInfo();
            awardInfos[i].load_data(br);
        }
    }
}
