/*
 * Pairs a role id with a name for one entry of the enemy list, and copies, writes and reads that
 * pair through an OctetsStream.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A role on the enemy list.
    /// </summary>
    public class EnemyInfo : MarshalData
    {
        public long roleid;
        public Octets name;

        public EnemyInfo()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            return new EnemyInfo
            {
                roleid = roleid,
                name = (Octets)name.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(name);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // The role id is read first as a long, then name is filled in place, matching the
            // order marshal writes them.
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            return os;
        }
    }
}
