/*
 * Reads a returning-role configuration: scalar ints, two 64-bit mail ids, a five-level list, and a
 * fixed 5 × 5 grid of award brackets, each holding a count and ten 64-bit mail ids.
 */
using System.IO;

public class RETURNROLE_CONFIG:DATA_CONFIG
{
    public class award_bracket
    {
        public int mail_num;
        public long[] mail_ids = new long[10];
        /// <summary>
        /// Consumes 84 bytes. mail_num is only stored, and all ten ids are always read.
        /// </summary>
        public void load_data(BinaryReader br)
        {
            mail_num = br.ReadInt32();
            for (int i = 0; i < mail_ids.Length; i++)
                mail_ids[i] = br.ReadInt64();
        }
    }
    public int days;
    public int level;
    public int interval;
    public int last;
    public int [] level_list = new int[5];
    public int title_id;
    public int bind_times;
    public int bound_times;
    public int bind_award;
    public int bound_award;
    public int charge_award_self;
    public int charge_award_partner;
    public long return_end_mail;
    public long charge_mail;
    public int level_breacket;
    public int time_bracket;
    public award_bracket[][] award_breackets;

    /// <summary>
    /// The stream order differs from the declaration order: level_list follows level_breacket, not
    /// last. The header takes 88 bytes (eleven ints, two longs, level_breacket, five levels and
    /// time_bracket), plus 25 × 84 = 2100 bytes for the grid, 2188 bytes in all.
    /// </summary>
    public override void load_data(BinaryReader br)
    {
        days = br.ReadInt32();
        level = br.ReadInt32();
        interval = br.ReadInt32();
        last = br.ReadInt32();
        title_id = br.ReadInt32();
        bind_times = br.ReadInt32();
        bound_times = br.ReadInt32();
        bind_award = br.ReadInt32();
        bound_award = br.ReadInt32();
        charge_award_self = br.ReadInt32();
        charge_award_partner = br.ReadInt32();
        return_end_mail = br.ReadInt64();
        charge_mail = br.ReadInt64();
        level_breacket = br.ReadInt32();
        for (int i = 0; i < level_list.Length; i++)
            level_list[i] = br.ReadInt32();
        time_bracket = br.ReadInt32();
        // The grid is always 5 × 5 and is rebuilt on each call; level_breacket and time_bracket do
        // not size it.
        award_breackets = new award_bracket[5][];
        for(int i=0;i< award_breackets.Length;i++)
        {
            award_breackets[i]=new award_bracket[5];
            for(int j=0;j< award_breackets[i].Length;j++)
            {
                award_breackets[i][j] = new award_bracket();
                award_breackets[i][j].load_data(br);
            }
        }       
    }
}
