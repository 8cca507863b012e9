/*
 * Message of type 960 carrying a role id, a client session id and new announcement text as raw
 * Octets, serialized in that order with the text last.
 */
using GNET.Common;

namespace GNET {
    public class ModifyLeagueAnnounce : Protocol {
        public long roleid;
        public uint uclient_sid;
        /// <summary>
        /// Not decoded here; the bytes pass through as they are.
        /// </summary>
        public Octets league_announce;
        public const int PROTOCOL_TYPE = 960;
        public ModifyLeagueAnnounce() : base(PROTOCOL_TYPE) {
            roleid = 0L;
            uclient_sid = 0u;
            league_announce = new Octets();
        }
        public override object Clone() {
            return new ModifyLeagueAnnounce(){roleid = roleid, uclient_sid = uclient_sid, league_announce = (Octets)league_announce.Clone()};
        }
        public override OctetsStream marshal(OctetsStream os) {
            os.marshal(roleid);
            os.marshal(uclient_sid);
            os.marshal(league_announce);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os) {
            os.unmarshal(ref roleid);
            os.unmarshal(ref uclient_sid);
            os.unmarshal(league_announce);
            return os;
        }
        /// <summary>
        /// Accepts negative sizes and sizes up to 2048, while its reply type 961 stops at 128.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 2048);
        }
    }
}
