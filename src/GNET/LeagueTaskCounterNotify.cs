/*
 * Notification of type 969 pairing a league id with a task counter blob held as raw Octets.
 * leagueid is written before the blob and read back in that order.
 */
using GNET.Common;

namespace GNET {
    public class LeagueTaskCounterNotify : Protocol {
        public long leagueid;
        public Octets taskcounter;
        public const int PROTOCOL_TYPE = 969;
        public LeagueTaskCounterNotify() : base(PROTOCOL_TYPE) {
            leagueid = 0L;
            taskcounter = new Octets();
        }
        public override object Clone() {
            return new LeagueTaskCounterNotify(){leagueid = leagueid, taskcounter = (Octets)taskcounter.Clone()};
        }
        public override OctetsStream marshal(OctetsStream os) {
            os.marshal(leagueid);
            os.marshal(taskcounter);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os) {
            os.unmarshal(ref leagueid);
            os.unmarshal(taskcounter);
            return os;
        }
        /// <summary>
        /// Negative sizes and sizes 0 through 4096 pass; 4097 fails.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 4096);
        }
    }
}
