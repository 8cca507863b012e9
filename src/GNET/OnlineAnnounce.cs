/*
 * Message of type 4 carrying an account id as raw Octets, a client session id and a cluster id,
 * serialized in that order.
 */
using GNET.Common;

namespace GNET {
    public class OnlineAnnounce : Protocol {
        /// <summary>
        /// Held as bytes, not a number, and copied in Clone through Octets.Clone.
        /// </summary>
        public Octets accountid;
        public uint uclient_sid;
        public int cluster_id;
        public const int PROTOCOL_TYPE = 4;
        public OnlineAnnounce() : base(PROTOCOL_TYPE) {
            accountid = new Octets();
            uclient_sid = 0u;
            cluster_id = 0;
        }
        public override object Clone() {
            return new OnlineAnnounce(){accountid = (Octets)accountid.Clone(), uclient_sid = uclient_sid, cluster_id = cluster_id};
        }
        public override OctetsStream marshal(OctetsStream os) {
            // The account id comes first, so its variable length decides where the two ints begin
            // when the message is read.
            os.marshal(accountid);
            os.marshal(uclient_sid);
            os.marshal(cluster_id);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os) {
            os.unmarshal(accountid);
            os.unmarshal(ref uclient_sid);
            os.unmarshal(ref cluster_id);
            return os;
        }
        /// <summary>
        /// Accepts negative sizes and sizes up to 256.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 256);
        }
    }
}
