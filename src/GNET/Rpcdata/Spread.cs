using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A referral group: the leader and the followers.
    /// </summary>
    public class Spread : MarshalData
    {
        public SpreadMember leader;
        public RpcDataVector<SpreadMember> followers;

        public Spread()
        {
            leader = new SpreadMember();
            followers = new RpcDataVector<SpreadMember>();
        }

        public override object Clone()
        {
            return new Spread
            {
                leader = (SpreadMember)leader.Clone(),
                followers = (RpcDataVector<SpreadMember>)followers.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(leader);
            os.marshal(followers);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(leader);
            os.unmarshal(followers);
            return os;
        }
    }
}
