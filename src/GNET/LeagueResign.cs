/*
 * Message of type 918 carrying only a role id and a client session id, serialized with roleid
 * first and uclient_sid second.
 */
namespace GNET {
    public class LeagueResign : Protocol {
        public long roleid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 918;
        public LeagueResign() : base(PROTOCOL_TYPE) {
            roleid = 0L;
            uclient_sid = 0u;
        }
        public override object Clone() {
            return new LeagueResign(){roleid = roleid, uclient_sid = uclient_sid};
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
        /// True for negative sizes and for sizes 0 through 128; 129 returns false.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 128);
        }
    }
}
