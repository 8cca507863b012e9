/*
 * Cancel request of type 705 with a role id, a platform type, a tid and a client session id,
 * written and read in that order. Reply type 706 repeats all four of these fields.
 */
namespace GNET {
    public class PlatformCancel : Protocol {
        public long roleid;
        /// <summary>
        /// platform_type and tid are plain ints passed through without any checks here.
        /// </summary>
        public int platform_type;
        public int tid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 705;
        public PlatformCancel() : base(PROTOCOL_TYPE) {
            roleid = 0L;
            platform_type = 0;
            tid = 0;
            uclient_sid = 0u;
        }
        public override object Clone() {
            return new PlatformCancel(){roleid = roleid, platform_type = platform_type, tid = tid, uclient_sid = uclient_sid};
        }
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os) {
            os.marshal(roleid);
            os.marshal(platform_type);
            os.marshal(tid);
            os.marshal(uclient_sid);
            return os;
        }
        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os) {
            os.unmarshal(ref roleid);
            os.unmarshal(ref platform_type);
            os.unmarshal(ref tid);
            os.unmarshal(ref uclient_sid);
            return os;
        }
        /// <summary>
        /// Accepts negative sizes and sizes up to 128.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 128);
        }
    }
}
