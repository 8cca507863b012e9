/*
 * Reads the resurrect settings: first a float for free resurrection, then a length-prefixed list
 * of paid options. Each option is created and then filled in turn by Resurrect.load_data.
 */
using System.IO;

/// <summary>
/// Template record; load_data reads the fields in the order they are declared, arrays with
/// their length first.
/// </summary>
public class RESURRECT_TIME_CONFIG : DATA_CONFIG
{
    public float resurrect_free_hp_recover;

    /// <summary>
    /// One list entry takes 16 bytes: a uint, two ints and a float, in that order.
    /// </summary>
    public class Resurrect
    {
        public uint resurrect_item_tid;
        public int resurrect_item_num;
        public int resurrect_cash_price;
        public float resurrect_hp_recover;

        public void load_data(BinaryReader br)
        {
            resurrect_item_tid = br.ReadUInt32();
            resurrect_item_num = br.ReadInt32();
            resurrect_cash_price = br.ReadInt32();
            resurrect_hp_recover = br.ReadSingle();
        }
    }

    public Resurrect[] ResurrectList;

    public override void load_data(BinaryReader br)
    {
        resurrect_free_hp_recover = br.ReadSingle();
        // A count of 0 leaves ResurrectList empty but not null.
        ResurrectList = new Resurrect[br.ReadInt32()];
        for (int i = 0; i < ResurrectList.Length; i++)
        {
            ResurrectList[i] = new Resurrect();
            ResurrectList[i].load_data(br);
        }
    }
}
