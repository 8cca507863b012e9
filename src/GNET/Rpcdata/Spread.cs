using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A referral group: the leader (null when the host has bound no one; an empty slot, role id
    /// 0, on the wire) and the followers.
    /// </summary>
    public class Spread : MarshalData
    {
        public SpreadMember leader;
        public RpcDataVector<SpreadMember> followers;

        public Spread()
        {
            followers = new RpcDataVector<SpreadMember>();
        }

        public override object Clone()
        {
            return new Spread
            {
                leader = leader != null ? (SpreadMember)leader.Clone() : null,
                followers = (RpcDataVector<SpreadMember>)followers.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(leader ?? new SpreadMember());
            os.marshal(followers);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            leader = new SpreadMember();
            os.unmarshal(leader);
            if (leader.roleid == 0)
            {
                leader = null;
            }
            os.unmarshal(followers);
            return os;
        }
    }
}
