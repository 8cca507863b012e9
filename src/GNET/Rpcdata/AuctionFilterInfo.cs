/*
 * Two ints, filter_type then value, marshalled and read back in that order; reordering either side
 * changes the wire layout.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// One filter of an auction list query.
    /// </summary>
    public class AuctionFilterInfo : MarshalData
    {
        public int filter_type;
        public int value;

        /// <summary>
        /// A plain field copy is the whole clone, since both members are value types.
        /// </summary>
        public override object Clone()
        {
            return new AuctionFilterInfo
            {
                filter_type = filter_type,
                value = value
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(filter_type);
            os.marshal(value);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Reads into the fields by ref, in the order marshal wrote them.
            os.unmarshal(ref filter_type);
            os.unmarshal(ref value);
            return os;
        }
    }
}
