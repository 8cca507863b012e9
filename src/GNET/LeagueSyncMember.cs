/*
 * Member-sync message of type 956 sending a role id, a client session id and a
 * LeagueMemberChangeInfo record. The record is written after the two ids and read back in the same
 * position.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET {
    public class LeagueSyncMember : Protocol {
        public long roleid;
        public uint uclient_sid;
        /// <summary>
        /// Created by the constructor and cloned through its own Clone, so a copied message holds
        /// whatever object that call returns.
        /// </summary>
        public LeagueMemberChangeInfo member_change_info;
        public const int PROTOCOL_TYPE = 956;
        public LeagueSyncMember() : base(PROTOCOL_TYPE) {
            roleid = 0L;
            uclient_sid = 0u;
            member_change_info = new LeagueMemberChangeInfo();
        }
        public override object Clone() {
            return new LeagueSyncMember(){roleid = roleid, uclient_sid = uclient_sid, member_change_info = (LeagueMemberChangeInfo)member_change_info.Clone()};
        }
        public override OctetsStream marshal(OctetsStream os) {
            os.marshal(roleid);
            os.marshal(uclient_sid);
            os.marshal(member_change_info);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os) {
            os.unmarshal(ref roleid);
            os.unmarshal(ref uclient_sid);
            // Fills the existing record in place rather than assigning a new one.
            os.unmarshal(member_change_info);
            return os;
        }
        /// <summary>
        /// Accepts negative sizes and sizes up to 256.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 256);
        }
    }
}
