/*
 * Gives the short form of a league (id, name and level only), which is copied and sent through an
 * OctetsStream like the fuller league records.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// Short facts of a league.
    /// </summary>
    public class LeagueBriefInfo : MarshalData
    {
        public long league_id;
        public Octets name;
        public byte level;

        public LeagueBriefInfo()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            return new LeagueBriefInfo
            {
                league_id = league_id,
                name = (Octets)name.Clone(),
                level = level
            };
        }

        /// <summary>
        /// Writes the same first three fields, with the same order and types, that LeagueBasicInfo
        /// and LeagueInfo begin with.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(league_id);
            os.marshal(name);
            os.marshal(level);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref league_id);
            // name is filled in place between the long id and the byte level.
            os.unmarshal(name);
            os.unmarshal(ref level);
            return os;
        }
    }
}
