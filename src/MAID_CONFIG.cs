/*
 * Reads one maid record: six ints covering type, buy type, price, livable need, path and gender,
 * then one Outward entry. The Outward reads its own three ints and then four arrays of two
 * MaidAction each, and every action is a tid, a buy_type and a price. That gives 24 + 108 = 132
 * bytes.
 */
using System.IO;

public class MAID_CONFIG : DATA_CONFIG
{
    /// <summary>
    /// Values run 0 to 2 in declaration order; maid_buy_type and the nested buy type fields are
    /// kept as raw ints.
    /// </summary>
    public enum BuyType
    {
        ONLY_HOME_COIN,
        ONLY_CASH,
        HOME_COIN_FIRST,
    }

    public int home_indoor_type;
    public int maid_buy_type;
    public int price;
    public int need_livable;
    public int path_id;
    public int gender;

    public class MaidAction
    {
        public int tid;
        public int buy_type;
        public int price;
        /// <summary>
        /// Each action reads tid, buy_type and price, 12 bytes.
        /// </summary>
        public void load_data(BinaryReader br)
        {
            tid = br.ReadInt32();
            buy_type = br.ReadInt32();
            price = br.ReadInt32();
        }
    }
    public class Outward
    {
        public int tid;
        public int tbuy_type;
        public int price;
        /// <summary>
        /// The four action arrays are read in the order welcome_host, rest_host, welcome_hostess,
        /// rest_hostess, two actions each, so an Outward takes 12 + 8 × 12 = 108 bytes.
        /// </summary>
        public MaidAction[] welcome_host = new MaidAction[2];
        public MaidAction[] rest_host = new MaidAction[2];
        public MaidAction[] welcome_hostess = new MaidAction[2];
        public MaidAction[] rest_hostess = new MaidAction[2];

        public void load_data(BinaryReader br)
        {
            tid = br.ReadInt32();
            tbuy_type = br.ReadInt32();
            price = br.ReadInt32();
            for (int i = 0; i < welcome_host.Length; i++)
            {
                welcome_host[i] = new MaidAction();
                welcome_host[i].load_data(br);
            }
            for (int i = 0; i < rest_host.Length; i++)
            {
                rest_host[i] = new MaidAction();
                rest_host[i].load_data(br);
            }
            for (int i = 0; i < welcome_hostess.Length; i++)
            {
                welcome_hostess[i] = new MaidAction();
                welcome_hostess[i].load_data(br);
            }
            for (int i = 0; i < rest_hostess.Length; i++)
            {
                rest_hostess[i] = new MaidAction();
                rest_hostess[i].load_data(br);
            }
        }
    }
    /// <summary>
    /// A single outward entry is allocated and read after gender.
    /// </summary>
    public Outward[] outward = new Outward[1];
    public override void load_data(BinaryReader br)
    {
        home_indoor_type = br.ReadInt32();
        maid_buy_type = br.ReadInt32();
        price = br.ReadInt32();
        need_livable = br.ReadInt32();
        path_id = br.ReadInt32();
        gender = br.ReadInt32();
        for (int i = 0; i < outward.Length; i++)
        {
            outward[i] = new Outward();
            outward[i].load_data(br);
        }
    }
}
