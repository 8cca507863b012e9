/*
 * Sort key and direction of an auction list query, marshalled as sort_type then ascend and read
 * back in the same order.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// The sort order of an auction list query.
    /// </summary>
    public class AuctionSortType : MarshalData
    {
        public int sort_type;
        /// <summary>
        /// A byte, so marshal and unmarshal pick the byte overloads; changing its type selects
        /// other overloads and can change the layout.
        /// </summary>
        public byte ascend;

        public override object Clone()
        {
            return new AuctionSortType
            {
                sort_type = sort_type,
                ascend = ascend
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(sort_type);
            os.marshal(ascend);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref sort_type);
            os.unmarshal(ref ascend);
            return os;
        }
    }
}
