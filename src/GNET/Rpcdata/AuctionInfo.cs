/*
 * Describes one auction as seven fields marshalled in declaration order: two longs, the seller's
 * name bytes, item and count ints, a long price and an int end time. unmarshal reads the same
 * sequence, so any field that is added or moved must change both methods together.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// An auction: who sells what, for how much, until when.
    /// </summary>
    public class AuctionInfo : MarshalData
    {
        public long auction_id;
        public long seller_id;
        public Octets seller_name;
        public int item_id;
        public int count;
        public long price;
        public int end_time;

        public AuctionInfo()
        {
            // seller_name is the only reference member; unmarshal fills it in place, so it is
            // created here.
            seller_name = new Octets();
        }

        public override object Clone()
        {
            // seller_name goes through its own Clone; the other fields are value types copied
            // directly.
            return new AuctionInfo
            {
                auction_id = auction_id,
                seller_id = seller_id,
                seller_name = (Octets)seller_name.Clone(),
                item_id = item_id,
                count = count,
                price = price,
                end_time = end_time
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(auction_id);
            os.marshal(seller_id);
            os.marshal(seller_name);
            os.marshal(item_id);
            os.marshal(count);
            os.marshal(price);
            os.marshal(end_time);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref auction_id);
            os.unmarshal(ref seller_id);
            os.unmarshal(seller_name);
            os.unmarshal(ref item_id);
            os.unmarshal(ref count);
            os.unmarshal(ref price);
            os.unmarshal(ref end_time);
            return os;
        }
    }
}
