/*
 * Reply of type 706 that extends the four fields of type 705 with a leading retcode and two more
 * ids, pool_id and gate_sid. The seven fields are marshalled and unmarshalled in declaration
 * order: retcode, roleid, platform_type, tid, pool_id, gate_sid, uclient_sid.
 */
namespace GNET {
    public class PlatformCancel_Re : Protocol {
        /// <summary>
        /// Signed int; it is the first value on the wire.
        /// </summary>
        public int retcode;
        public long roleid;
        public int platform_type;
        public int tid;
        /// <summary>
        /// Not part of request type 705; it appears only in this reply and in types 701 and 702.
        /// </summary>
        public int pool_id;
        /// <summary>
        /// A uint written just before uclient_sid. Keep the two in this order: both have the same
        /// type, so a swap would not be caught when decoding.
        /// </summary>
        public uint gate_sid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 706;
        public PlatformCancel_Re() : base(PROTOCOL_TYPE) {
            retcode = 0;
            roleid = 0L;
            platform_type = 0;
            tid = 0;
            pool_id = 0;
            gate_sid = 0u;
            uclient_sid = 0u;
        }
        public override object Clone() {
            return new PlatformCancel_Re(){retcode = retcode, roleid = roleid, platform_type = platform_type, tid = tid, pool_id = pool_id, gate_sid = gate_sid, uclient_sid = uclient_sid};
        }
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os) {
            os.marshal(retcode);
            os.marshal(roleid);
            os.marshal(platform_type);
            os.marshal(tid);
            os.marshal(pool_id);
            os.marshal(gate_sid);
            os.marshal(uclient_sid);
            return os;
        }
        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os) {
            os.unmarshal(ref retcode);
            os.unmarshal(ref roleid);
            os.unmarshal(ref platform_type);
            os.unmarshal(ref tid);
            os.unmarshal(ref pool_id);
            os.unmarshal(ref gate_sid);
            os.unmarshal(ref uclient_sid);
            return os;
        }
        /// <summary>
        /// Same 128-byte bound as type 705.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 128);
        }
    }
}
