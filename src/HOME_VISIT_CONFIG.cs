/*
 * Reads home-visit rewards: three float rates, then the low, middle and high gift bags, then one
 * indoor_mine_tid. Each GiftBag reads five guest gifts before five host gifts. Each gift is a tid
 * and a count, so a bag takes 80 bytes and the record 12 + 240 + 4 = 256.
 */
using System.IO;

public class HOME_VISIT_CONFIG : DATA_CONFIG
{
    public class GiftBag
    {
        public class Gift
        {
            public uint tid;
            public uint count;
            public void load_data(BinaryReader br)
            {
                tid = br.ReadUInt32();
                count = br.ReadUInt32();
            }
        };
        public Gift[] guest_gifts = new Gift[5];
        public Gift[] host_gifts = new Gift[5];

        public void load_data(BinaryReader br)
        {
            for (int i = 0; i < guest_gifts.Length; i++)
            {
                guest_gifts[i] = new Gift();
                guest_gifts[i].load_data(br);
            }
            for (int i = 0; i < host_gifts.Length; i++)
            {
                host_gifts[i] = new Gift();
                host_gifts[i].load_data(br);
            }
        }
    }

    /// <summary>
    /// Low, Middle and High are 0, 1 and 2, and Count is 3, the number of bag tiers held in the
    /// three gift bag fields.
    /// </summary>
    public enum GIFT_BAG_TYPE
    {
        Low,
        Middle,
        High,
        Count
    }

    public float low_giftbag_rate;
    public float middle_giftbag_rate;
    public float high_giftbag_rate;
    /// <summary>
    /// The bags are created along with the object, so load_data fills them in place, in the order
    /// low, middle, high.
    /// </summary>
    public GiftBag low_giftbag = new GiftBag();
    public GiftBag middle_giftbag = new GiftBag();
    public GiftBag high_giftbag = new GiftBag();

    public uint indoor_mine_tid;

    public override void load_data(BinaryReader br)
    {
        // The three rates are read before any bag, in the same low, middle, high order.
        low_giftbag_rate = br.ReadSingle();
        middle_giftbag_rate = br.ReadSingle();
        high_giftbag_rate = br.ReadSingle();

        low_giftbag.load_data(br);
        middle_giftbag.load_data(br);
        high_giftbag.load_data(br);

        indoor_mine_tid = br.ReadUInt32();
    }
}
