/*
 * Carries a team member's role id with hp and max_hp as two ints, copied and sent through an
 * OctetsStream.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// Live state of a team member.
    /// </summary>
    public class TeamMemberInfo : MarshalData
    {
        public long roleid;
        public int hp;
        public int max_hp;

        public override object Clone()
        {
            return new TeamMemberInfo
            {
                roleid = roleid,
                hp = hp,
                max_hp = max_hp
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(hp);
            os.marshal(max_hp);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // The order is roleid, hp, max_hp. This record keeps no rule between hp and max_hp.
            os.unmarshal(ref roleid);
            os.unmarshal(ref hp);
            os.unmarshal(ref max_hp);
            return os;
        }
    }
}
