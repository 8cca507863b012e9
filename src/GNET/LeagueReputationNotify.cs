/*
 * Notification of type 966 that ties a league id and a one-byte category to an opaque reputation
 * blob; the blob is kept as raw Octets and is not decoded here.
 */
using GNET.Common;

namespace GNET {
    public class LeagueReputationNotify : Protocol {
        public long leagueid;
        /// <summary>
        /// Signed byte, so values range from -128 to 127.
        /// </summary>
        public sbyte category;
        public Octets reputation;
        public const int PROTOCOL_TYPE = 966;
        public LeagueReputationNotify() : base(PROTOCOL_TYPE) {
            leagueid = 0L;
            category = 0;
            reputation = new Octets();
        }
        public override object Clone() {
            return new LeagueReputationNotify(){leagueid = leagueid, category = category, reputation = (Octets)reputation.Clone()};
        }
        public override OctetsStream marshal(OctetsStream os) {
            os.marshal(leagueid);
            os.marshal(category);
            os.marshal(reputation);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os) {
            os.unmarshal(ref leagueid);
            os.unmarshal(ref category);
            // Reads into the Octets built by the constructor, which is why that field must not be
            // left null.
            os.unmarshal(reputation);
            return os;
        }
        /// <summary>
        /// Up to 8192 bytes, the largest limit among the league messages in this set.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 8192);
        }
    }
}
