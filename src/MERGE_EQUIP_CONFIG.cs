/*
 * Reads merge rates: high and low (diff, rate) pairs, fifteen more pairs, a special item and
 * ratio, twenty stage counts and 77 floats, 532 bytes in all.
 */
using System.IO;

public class MERGE_EQUIP_CONFIG : DATA_CONFIG
{
    public struct rating_difference
    {
        public int diff;
        public float rate;
    };

    /// <summary>
    /// These are struct fields of the class, so load_data sets their members in place and not on a
    /// copy; the same holds for the rating_diff elements.
    /// </summary>
    public rating_difference rating_high = new rating_difference();
    public rating_difference rating_low = new rating_difference();
    public rating_difference[] rating_diff = new rating_difference[15];
    public int special_item_id;
    public int special_add_ratio;
    public int[] stage_consume_num=new int[20];
    public float[] ptype = new float[77];

    public override void load_data(BinaryReader br)
    {
        rating_high.diff = br.ReadInt32();
        rating_high.rate = br.ReadSingle();
        rating_low.diff = br.ReadInt32();
        rating_low.rate = br.ReadSingle();
        for (int i = 0; i < rating_diff.Length; ++i)
        {
            rating_diff[i].diff = br.ReadInt32();
            rating_diff[i].rate = br.ReadSingle();
        }
        special_item_id = br.ReadInt32();
        special_add_ratio = br.ReadInt32();
        for (int i = 0; i < stage_consume_num.Length; ++i)
        {
            stage_consume_num[i] = br.ReadInt32();
        }
        for (int i = 0; i < ptype.Length; ++i)
        {
            ptype[i] = br.ReadSingle();
        }
    }
}
