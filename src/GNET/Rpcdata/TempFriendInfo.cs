/*
 * Stores one temporary friend as a role id and a name, with the same fields and wire order as
 * FriendInfo.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A temporary friend.
    /// </summary>
    public class TempFriendInfo : MarshalData
    {
        public long roleid;
        public Octets name;

        public TempFriendInfo()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            return new TempFriendInfo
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
            // Reads roleid, then name, matching marshal, with name read into the instance the
            // constructor created.
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            return os;
        }
    }
}
