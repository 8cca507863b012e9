/*
 * Message of type 951 with only a role id and a client session id, written and read as roleid then
 * uclient_sid.
 */
namespace GNET {
    public class NewApplyJoinLeague : Protocol {
        public long roleid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 951;
        public NewApplyJoinLeague() : base(PROTOCOL_TYPE) {
            roleid = 0L;
            uclient_sid = 0u;
        }
        public override object Clone() {
            return new NewApplyJoinLeague(){roleid = roleid, uclient_sid = uclient_sid};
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
        /// Negative sizes and sizes up to 128 pass; 129 fails.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 128);
        }
    }
}
