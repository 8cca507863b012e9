/*
 * Records one account invited as an account friend: the account bytes, a role id and a name, all
 * copied and carried through an OctetsStream.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// An account invited as account friend.
    /// </summary>
    public class HestiaAccountInviteInfo : MarshalData
    {
        public Octets account;
        public long roleid;
        public Octets name;

        public HestiaAccountInviteInfo()
        {
            // Both Octets fields are created here, and unmarshal fills them in place rather than
            // replacing them.
            account = new Octets();
            name = new Octets();
        }

        public override object Clone()
        {
            return new HestiaAccountInviteInfo
            {
                account = (Octets)account.Clone(),
                roleid = roleid,
                name = (Octets)name.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(account);
            os.marshal(roleid);
            os.marshal(name);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // The order is account, roleid, name, the same as marshal, with the long placed
            // between the two byte strings.
            os.unmarshal(account);
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            return os;
        }
    }
}
