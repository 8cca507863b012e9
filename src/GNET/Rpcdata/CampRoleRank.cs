/*
 * A ranked role: role id, name bytes and score, marshalled in that order and read back in the same
 * order. Clone copies the two numbers and clones name.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A role in a camp ranking.
    /// </summary>
    public class CampRoleRank : MarshalData
    {
        public long roleid;
        public Octets name;
        public int score;

        public CampRoleRank()
        {
            // name is filled in place by unmarshal, so it is created here.
            name = new Octets();
        }

        public override object Clone()
        {
            return new CampRoleRank
            {
                roleid = roleid,
                name = (Octets)name.Clone(),
                score = score
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(name);
            os.marshal(score);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            // score is read last, matching its place in marshal.
            os.unmarshal(ref score);
            return os;
        }
    }
}
