/*
 * Notification of type 2001 sending a role id, a client session id and a vector of RoleItem
 * equipment entries, encoded in that order.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET {
    public class NotifyCachedEquipInfo : Protocol {
        public long roleid;
        public uint uclient_sid;
        public RpcDataVector<RoleItem> equipment;
        public const int PROTOCOL_TYPE = 2001;
        public NotifyCachedEquipInfo() : base(PROTOCOL_TYPE) {
            roleid = 0L;
            uclient_sid = 0u;
            equipment = new RpcDataVector<RoleItem>();
        }
        public override object Clone() {
            // Copies the two ids directly and takes the equipment vector through its Clone.
            return new NotifyCachedEquipInfo(){roleid = roleid, uclient_sid = uclient_sid, equipment = (RpcDataVector<RoleItem>)equipment.Clone()};
        }
        public override OctetsStream marshal(OctetsStream os) {
            os.marshal(roleid);
            os.marshal(uclient_sid);
            os.marshal(equipment);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os) {
            os.unmarshal(ref roleid);
            os.unmarshal(ref uclient_sid);
            // Fills the existing vector, so the constructor's instance must still be in place.
            os.unmarshal(equipment);
            return os;
        }
        /// <summary>
        /// Accepts negative sizes and sizes up to 409600.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 409600);
        }
    }
}
