using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class LEAGUE_CONFIG : DATA_CONFIG
{
    /// <summary>The day's welfare of a caste: the item handed out, how many a day, and its reputation cost.</summary>
    public class CasteWelfare
    {
        public int caste;
        public uint item_id;
        public int item_count;
        public int award_num;
        public int repu;

        public void load_data(BinaryReader br)
        {
            caste = br.ReadInt32();
            item_id = br.ReadUInt32();
            item_count = br.ReadInt32();
            award_num = br.ReadInt32();
            repu = br.ReadInt32();
        }
    }

    public CasteWelfare[] caste_welfare;

    public override void load_data(BinaryReader br)
    {
        caste_welfare = new CasteWelfare[br.ReadInt32()];
        for (int i = 0; i < caste_welfare.Length; i++)
        {
            caste_welfare[i] = new CasteWelfare();
            caste_welfare[i].load_data(br);
        }
    }
}
