/*
 * Invitation notice of type 954 carrying the receiving role and session, the inviter's id, name,
 * level, profession and gender, and the league's id and name. marshal and unmarshal walk the nine
 * fields in the same order, mixing fixed-width numbers with variable-length Octets. Reordering or
 * retyping any field on one side shifts every later field when it is read.
 */
using GNET.Common;

namespace GNET {
    public class NotifyLeagueInvite : Protocol {
        public long roleid;
        public uint uclient_sid;
        /// <summary>
        /// Separate from roleid; both are 64-bit ids.
        /// </summary>
        public long inviter_id;
        public Octets inviter_name;
        /// <summary>
        /// Three unsigned bytes follow, each limited to 0 through 255.
        /// </summary>
        public byte inviter_level;
        public byte inviter_prof;
        public byte inviter_gender;
        public long league_id;
        public Octets league_name;
        public const int PROTOCOL_TYPE = 954;
        public NotifyLeagueInvite() : base(PROTOCOL_TYPE) {
            roleid = 0L;
            uclient_sid = 0u;
            inviter_id = 0L;
            inviter_name = new Octets();
            inviter_level = 0;
            inviter_prof = 0;
            inviter_gender = 0;
            league_id = 0L;
            league_name = new Octets();
        }
        public override object Clone() {
            return new NotifyLeagueInvite(){roleid = roleid, uclient_sid = uclient_sid, inviter_id = inviter_id, inviter_name = (Octets)inviter_name.Clone(), inviter_level = inviter_level, inviter_prof = inviter_prof, inviter_gender = inviter_gender, league_id = league_id, league_name = (Octets)league_name.Clone()};
        }
        public override OctetsStream marshal(OctetsStream os) {
            os.marshal(roleid);
            os.marshal(uclient_sid);
            os.marshal(inviter_id);
            // The variable-length name bytes sit between the inviter id and the three byte fields.
            os.marshal(inviter_name);
            os.marshal(inviter_level);
            os.marshal(inviter_prof);
            os.marshal(inviter_gender);
            os.marshal(league_id);
            os.marshal(league_name);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os) {
            os.unmarshal(ref roleid);
            os.unmarshal(ref uclient_sid);
            os.unmarshal(ref inviter_id);
            // The name Octets are read into the objects built by the constructor, as is
            // league_name below.
            os.unmarshal(inviter_name);
            os.unmarshal(ref inviter_level);
            os.unmarshal(ref inviter_prof);
            os.unmarshal(ref inviter_gender);
            os.unmarshal(ref league_id);
            os.unmarshal(league_name);
            return os;
        }
        /// <summary>
        /// Accepts negative sizes and sizes up to 256, a bound that must hold both names together
        /// with the fixed fields.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 256);
        }
    }
}
