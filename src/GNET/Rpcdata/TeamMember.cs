/*
 * Holds one team member's role id, name, line id and level, and copies them or moves them through
 * an OctetsStream in a fixed order.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A team member.
    /// </summary>
    public class TeamMember : MarshalData
    {
        public long roleid;
        public Octets name;
        /// <summary>
        /// An int line id, the same type as LineInfo.line_id.
        /// </summary>
        public int line_id;
        /// <summary>
        /// An int here, unlike the one-byte level of the league and player records, so it takes int
        /// width on the wire.
        /// </summary>
        public int level;

        public TeamMember()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            return new TeamMember
            {
                roleid = roleid,
                name = (Octets)name.Clone(),
                line_id = line_id,
                level = level
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(name);
            os.marshal(line_id);
            os.marshal(level);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            os.unmarshal(ref line_id);
            os.unmarshal(ref level);
            return os;
        }
    }
}
