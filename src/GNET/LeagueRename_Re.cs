/*
 * Reply of type 971 with an int retcode, roleid and uclient_sid. Unlike type 970 it carries no
 * name, and both marshal and unmarshal handle its fields in the order retcode, roleid,
 * uclient_sid.
 */
namespace GNET {
    public class LeagueRename_Re : Protocol {
        public int retcode;
        public long roleid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 971;
        public LeagueRename_Re() : base(PROTOCOL_TYPE) {
            retcode = 0;
            roleid = 0L;
            uclient_sid = 0u;
        }
        public override object Clone() {
            return new LeagueRename_Re(){retcode = retcode, roleid = roleid, uclient_sid = uclient_sid};
        }
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os) {
            os.marshal(retcode);
            os.marshal(roleid);
            os.marshal(uclient_sid);
            return os;
        }
        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os) {
            os.unmarshal(ref retcode);
            os.unmarshal(ref roleid);
            os.unmarshal(ref uclient_sid);
            return os;
        }
        /// <summary>
        /// Accepts negative sizes and sizes 0 through 256; 257 is rejected.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 256);
        }
    }
}
