/*
 * A notification of where a team invitation stands, split into members who have accepted and
 * members still waiting. It also carries the role, platform, table, pool and waiting team IDs and
 * the gate and client connection IDs. The constructor starts both lists empty and Clone clones
 * each list separately. marshal and unmarshal process accept_list before wait_list in the same
 * fixed order.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    // 队友状态, 游戏gs -> gate
    public class PlatformTeamInviteStatusNotify : Protocol
    {
        public const int PROTOCOL_TYPE = 711;// 0x02C7

        public PlatformTeamInviteStatusNotify() : base(PROTOCOL_TYPE)
        {
            this.roleid = 0L;
            this.platform_type = 0;
            this.tid = 0;
            this.pool_id = 0;
            this.wait_team_id = 0L;

            // Both lists are created up front because unmarshal reads into the existing instances
            // rather than replacing them.
            this.accept_list = new RpcDataVector<PlatformMemberInfo>();
            this.wait_list = new RpcDataVector<PlatformMemberInfo>();
            this.gate_sid = 0U;
            this.uclient_sid = 0U;
        }

        public override object Clone()
        {
            return new PlatformTeamInviteStatusNotify
            {
                roleid = this.roleid,
                platform_type = this.platform_type,
                tid = this.tid,
                pool_id = this.pool_id,
                wait_team_id = this.wait_team_id,
                accept_list = (RpcDataVector<PlatformMemberInfo>)this.accept_list.Clone(),
                wait_list = (RpcDataVector<PlatformMemberInfo>)this.wait_list.Clone(),
                gate_sid = this.gate_sid,
                uclient_sid = this.uclient_sid
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.platform_type);
            os.marshal(this.tid);
            os.marshal(this.pool_id);
            os.marshal(this.wait_team_id);
            // The two lists share an element type, so exchanging their order on only one side
            // would still decode. It would quietly report accepted members as waiting and waiting
            // members as accepted.
            os.marshal(this.accept_list);
            os.marshal(this.wait_list);
            os.marshal(this.gate_sid);
            os.marshal(this.uclient_sid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.platform_type);
            os.unmarshal(ref this.tid);
            os.unmarshal(ref this.pool_id);
            os.unmarshal(ref this.wait_team_id);
            os.unmarshal(this.accept_list);
            os.unmarshal(this.wait_list);
            os.unmarshal(ref this.gate_sid);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // With two variable-length lists this uses the same 40960 limit as
            // PlatformRegisterInfo_Re; 40960 passes and 40961 fails.
            return size <= 40960;
        }

        // ! 角色ID
        public long roleid;
        // ! 匹配平台
        public int platform_type;
        // ! 匹配表ID
        public int tid;
        // ! 池ID
        public int pool_id;
        // ! 组队ID
        public long wait_team_id;
        // ! 已接收人
        public RpcDataVector<PlatformMemberInfo> accept_list;
        // ! 等待接收人
        public RpcDataVector<PlatformMemberInfo> wait_list;
        // ! 网关服id
        public uint gate_sid;
        // ! 链接ID
        public uint uclient_sid;
    }
}
