/*
 * Carries an account and a cluster id as a marshallable value. marshal and unmarshal use the same
 * field order, which is the wire layout both ends must share.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// An account on another cluster whose roles are asked for.
    /// </summary>
    public class AccountClusterInfo : MarshalData
    {
        public Octets account;
        public int cluster_id;

        public AccountClusterInfo()
        {
            // unmarshal fills this existing object in place, so it has to be created before any
            // unmarshal.
            account = new Octets();
        }

        public override object Clone()
        {
            return new AccountClusterInfo
            {
                account = (Octets)account.Clone(),
                cluster_id = cluster_id
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(account);
            os.marshal(cluster_id);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(account);
            os.unmarshal(ref cluster_id);
            return os;
        }
    }
}
