/*
 * Pairs an AuctionInfo with the item's bytes. marshal writes info then item_data, and unmarshal
 * reads them in that order, so the layout must match the peer's.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// An auction with the marshalled item it sells.
    /// </summary>
    public class AuctionDetail : MarshalData
    {
        public AuctionInfo info;
        public Octets item_data;

        public AuctionDetail()
        {
            // Both members are created here because unmarshal fills existing objects rather than
            // assigning new ones.
            info = new AuctionInfo();
            item_data = new Octets();
        }

        public override object Clone()
        {
            return new AuctionDetail
            {
                info = (AuctionInfo)info.Clone(),
                item_data = (Octets)item_data.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(info);
            os.marshal(item_data);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(info);
            os.unmarshal(item_data);
            return os;
        }
    }
}
