/*
 * A role id and a name, marshalled in that order and read back in the same order.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A blacklisted role.
    /// </summary>
    public class BlackInfo : MarshalData
    {
        public long roleid;
        public Octets name;

        public BlackInfo()
        {
            // Created here because unmarshal fills name in place; Clone gives the copy
            // name.Clone() rather than this reference.
            name = new Octets();
        }

        public override object Clone()
        {
            return new BlackInfo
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
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            return os;
        }
    }
}
