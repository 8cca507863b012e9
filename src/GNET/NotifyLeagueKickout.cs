/*
 * Notice of type 959 carrying a role id and a client session id, marshalled and unmarshalled as
 * roleid then uclient_sid.
 */
namespace GNET {
    public class NotifyLeagueKickout : Protocol {
        public long roleid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 959;
        public NotifyLeagueKickout() : base(PROTOCOL_TYPE) {
            roleid = 0L;
            uclient_sid = 0u;
        }
        public override object Clone() {
            return new NotifyLeagueKickout(){roleid = roleid, uclient_sid = uclient_sid};
        }
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os) {
            os.marshal(roleid);
            os.marshal(uclient_sid);
            return os;
        }
        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os) {
            os.unmarshal(ref roleid);
            os.unmarshal(ref uclient_sid);
            return os;
        }
        /// <summary>
        /// True for negative sizes and for sizes 0 through 128.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 128);
        }
    }
}
