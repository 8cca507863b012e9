/*
 * Holds one league application (the applicant's role id, name, level, profession and apply time)
 * and copies it or moves it through an OctetsStream field by field.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A role applying to join a league.
    /// </summary>
    public class LeagueApplyInfo : MarshalData
    {
        public long roleid;
        public Octets name;
        public byte level;
        public byte prof;
        /// <summary>
        /// apply_time is an int, so marshal writes it with the int overload. Widening it would
        /// change the record's size on the wire.
        /// </summary>
        public int apply_time;

        public LeagueApplyInfo()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            return new LeagueApplyInfo
            {
                roleid = roleid,
                name = (Octets)name.Clone(),
                level = level,
                prof = prof,
                apply_time = apply_time
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(name);
            os.marshal(level);
            os.marshal(prof);
            os.marshal(apply_time);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            // level and prof are one byte each, read in the same level-then-prof order that
            // marshal writes.
            os.unmarshal(ref level);
            os.unmarshal(ref prof);
            os.unmarshal(ref apply_time);
            return os;
        }
    }
}
