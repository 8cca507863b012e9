/*
 * Stores one friend as a role id and a name, with copy, write and read done in a fixed field order
 * over an OctetsStream.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A friend.
    /// </summary>
    public class FriendInfo : MarshalData
    {
        public long roleid;
        public Octets name;

        public FriendInfo()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            return new FriendInfo
            {
                roleid = roleid,
                name = (Octets)name.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            // roleid goes out before name, and unmarshal reads them in that same order, so both
            // methods must change together.
            os.marshal(roleid);
            os.marshal(name);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            return os;
        }
    }
}
