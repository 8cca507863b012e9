/*
 * Message of type 970 whose only payload is a league name held as raw bytes in an Octets and
 * written as one field.
 */
using GNET.Common;

namespace GNET {
    public class LeagueRename : Protocol {
        public Octets league_name;
        public const int PROTOCOL_TYPE = 970;
        public LeagueRename() : base(PROTOCOL_TYPE) {
            league_name = new Octets();
        }
        public override object Clone() {
            // The name goes through Octets.Clone instead of a plain reference copy.
            return new LeagueRename(){league_name = (Octets)league_name.Clone()};
        }
        public override OctetsStream marshal(OctetsStream os) {
            os.marshal(league_name);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os) {
            os.unmarshal(league_name);
            return os;
        }
        /// <summary>
        /// Allows negative sizes and sizes up to 256.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 256);
        }
    }
}
