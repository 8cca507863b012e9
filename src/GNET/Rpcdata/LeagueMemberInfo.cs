/*
 * Holds one league member's role id, name and caste, for copying and for LeagueInfo's members
 * list.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A league member.
    /// </summary>
    public class LeagueMemberInfo : MarshalData
    {
        public long roleid;
        public Octets name;
        /// <summary>
        /// A one-byte caste, the same type as LeagueRightsInfo.caste, which pairs a caste with its
        /// rights.
        /// </summary>
        public byte caste;

        public LeagueMemberInfo()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            return new LeagueMemberInfo
            {
                roleid = roleid,
                name = (Octets)name.Clone(),
                caste = caste
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(name);
            os.marshal(caste);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Reads roleid, then name, then caste, mirroring marshal.
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            os.unmarshal(ref caste);
            return os;
        }
    }
}
