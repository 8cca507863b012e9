/*
 * Message of type 935 carrying a role id and a client session id, with the same two fields in the
 * same order as types 918 and 976.
 */
namespace GNET {
    public class LeagueUpgrade : Protocol {
        public long roleid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 935;
        public LeagueUpgrade() : base(PROTOCOL_TYPE) {
            roleid = 0L;
            uclient_sid = 0u;
        }
        public override object Clone() {
            return new LeagueUpgrade(){roleid = roleid, uclient_sid = uclient_sid};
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
