/*
 * Notice of type 439 naming two roles and a client session; the session id is written last, after
 * both role ids.
 */
namespace GNET {
    public class NotifyNewMessage : Protocol {
        public long roleid;
        /// <summary>
        /// Second role id, placed between roleid and uclient_sid on the wire. Swapping it with
        /// roleid on only one side would mix up the two roles without any decoding error.
        /// </summary>
        public long opposite_roleid;
        public uint uclient_sid;
        public const int PROTOCOL_TYPE = 439;
        public NotifyNewMessage() : base(PROTOCOL_TYPE) {
            roleid = 0L;
            opposite_roleid = 0L;
            uclient_sid = 0u;
        }
        public override object Clone() {
            return new NotifyNewMessage(){roleid = roleid, opposite_roleid = opposite_roleid, uclient_sid = uclient_sid};
        }
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os) {
            os.marshal(roleid);
            os.marshal(opposite_roleid);
            os.marshal(uclient_sid);
            return os;
        }
        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os) {
            os.unmarshal(ref roleid);
            os.unmarshal(ref opposite_roleid);
            os.unmarshal(ref uclient_sid);
            return os;
        }
        /// <summary>
        /// Negative sizes and sizes up to 128 pass.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 128);
        }
    }
}
