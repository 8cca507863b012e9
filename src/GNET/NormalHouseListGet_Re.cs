/*
 * Reply of type 1532 returning a world id, a client session id and a vector of HouseItem records.
 * The vector is written last, after the two ints.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET {
    public class NormalHouseListGet_Re : Protocol {
        public int world_id;
        /// <summary>
        /// Signed int here, unlike the uint uclient_sid of the other message classes in this set.
        /// </summary>
        public int uclient_sid;
        public RpcDataVector<HouseItem> house_item_vector;
        public const int PROTOCOL_TYPE = 1532;
        public NormalHouseListGet_Re() : base(PROTOCOL_TYPE) {
            world_id = 0;
            uclient_sid = 0;
            house_item_vector = new RpcDataVector<HouseItem>();
        }
        public override object Clone() {
            return new NormalHouseListGet_Re(){world_id = world_id, uclient_sid = uclient_sid, house_item_vector = (RpcDataVector<HouseItem>)house_item_vector.Clone()};
        }
        public override OctetsStream marshal(OctetsStream os) {
            os.marshal(world_id);
            os.marshal(uclient_sid);
            os.marshal(house_item_vector);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os) {
            os.unmarshal(ref world_id);
            os.unmarshal(ref uclient_sid);
            os.unmarshal(house_item_vector);
            return os;
        }
        /// <summary>
        /// Negative sizes and sizes up to 409600 pass, a large bound that leaves room for many
        /// HouseItem entries.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 409600);
        }
    }
}
