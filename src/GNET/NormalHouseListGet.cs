/*
 * Request of type 1531 carrying a role id and a world id; it has no uclient_sid field.
 */
namespace GNET {
    public class NormalHouseListGet : Protocol {
        public long roleid;
        /// <summary>
        /// Signed int, matching the world_id type in reply 1532.
        /// </summary>
        public int world_id;
        public const int PROTOCOL_TYPE = 1531;
        public NormalHouseListGet() : base(PROTOCOL_TYPE) {
            roleid = 0L;
            world_id = 0;
        }
        public override object Clone() {
            return new NormalHouseListGet(){roleid = roleid, world_id = world_id};
        }
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os) {
            os.marshal(roleid);
            os.marshal(world_id);
            return os;
        }
        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os) {
            os.unmarshal(ref roleid);
            os.unmarshal(ref world_id);
            return os;
        }
        /// <summary>
        /// Accepts negative sizes and sizes up to 1024.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 1024);
        }
    }
}
