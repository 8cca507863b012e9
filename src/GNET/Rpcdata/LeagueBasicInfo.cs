/*
 * Describes one entry of the league list by id, name, level and member count, with copy and an
 * ordered write and read over an OctetsStream.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A league of the league list.
    /// </summary>
    public class LeagueBasicInfo : MarshalData
    {
        public long league_id;
        public Octets name;
        /// <summary>
        /// A byte, so a level is held in the range 0 to 255.
        /// </summary>
        public byte level;
        /// <summary>
        /// An int count, written after level, which unmarshal reads last.
        /// </summary>
        public int member_count;

        public LeagueBasicInfo()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            return new LeagueBasicInfo
            {
                league_id = league_id,
                name = (Octets)name.Clone(),
                level = level,
                member_count = member_count
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(league_id);
            os.marshal(name);
            os.marshal(level);
            os.marshal(member_count);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Reads the fields back in marshal's order: league_id, name, level, member_count.
            os.unmarshal(ref league_id);
            os.unmarshal(name);
            os.unmarshal(ref level);
            os.unmarshal(ref member_count);
            return os;
        }
    }
}
