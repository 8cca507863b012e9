/*
 * Reply of type 936 that puts an unsigned retcode before roleid and uclient_sid, written and read
 * in that order.
 */
namespace GNET {
    public class LeagueUpgrade_Re : Protocol {
        /// <summary>
        /// Zero after construction until the caller or unmarshal sets it.
        /// </summary>
        public uint retcode;
        public long roleid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 936;
        public LeagueUpgrade_Re() : base(PROTOCOL_TYPE) {
            retcode = 0u;
            roleid = 0L;
            uclient_sid = 0u;
        }
        public override object Clone() {
            return new LeagueUpgrade_Re(){retcode = retcode, roleid = roleid, uclient_sid = uclient_sid};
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
        /// Allows negative sizes and sizes up to 128; 129 is refused.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 128);
        }
    }
}
