/*
 * Reply of protocol type 977 with a signed int retcode ahead of the same roleid and uclient_sid
 * fields as type 976. Fields go out and come back in declaration order, retcode first.
 */
namespace GNET {
    public class LeagueRefuseAllApply_Re : Protocol {
        public int retcode;
        public long roleid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 977;
        public LeagueRefuseAllApply_Re() : base(PROTOCOL_TYPE) {
            retcode = 0;
            roleid = 0L;
            uclient_sid = 0u;
        }
        public override object Clone() {
            return new LeagueRefuseAllApply_Re(){retcode = retcode, roleid = roleid, uclient_sid = uclient_sid};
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
        /// Same bound as type 976: negative sizes and sizes up to 64 pass, and 65 fails.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 64);
        }
    }
}
