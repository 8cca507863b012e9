/*
 * Request message of protocol type 976 carrying a role id and a client session id. marshal writes
 * roleid then uclient_sid, and unmarshal reads them back in that same order, so both sides must
 * keep it.
 */
namespace GNET {
    public class LeagueRefuseAllApply : Protocol {
        public long roleid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 976;
        public LeagueRefuseAllApply() : base(PROTOCOL_TYPE) {
            roleid = 0L;
            uclient_sid = 0u;
        }
        public override object Clone() {
            return new LeagueRefuseAllApply(){roleid = roleid, uclient_sid = uclient_sid};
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
        /// True for any negative size and for sizes 0 through 64; 65 returns false.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 64);
        }
    }
}
