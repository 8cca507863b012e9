/*
 * A notification that one member turned down a team invitation. It names the role that receives
 * it, the rejecting role, the platform, table, pool and waiting team IDs, and both a gate server
 * ID and a client connection ID. Every field is a scalar, so Clone is a plain field copy. marshal
 * and unmarshal share one order, with rejector_id second, right after roleid.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    // 队友拒绝, 游戏gs -> gate
    public class PlatformTeamInviteRejectNotify : Protocol
    {
        public const int PROTOCOL_TYPE = 712;// 0x02C8

        public PlatformTeamInviteRejectNotify() : base(PROTOCOL_TYPE)
        {
            this.roleid = 0L;
            this.rejector_id = 0L;
            this.platform_type = 0;
            this.tid = 0;
            this.pool_id = 0;
            this.wait_team_id = 0L;
            this.gate_sid = 0U;
            this.uclient_sid = 0U;
        }

        public override object Clone()
        {
            return new PlatformTeamInviteRejectNotify
            {
                roleid = this.roleid,
                rejector_id = this.rejector_id,
                platform_type = this.platform_type,
                tid = this.tid,
                pool_id = this.pool_id,
                wait_team_id = this.wait_team_id,
                gate_sid = this.gate_sid,
                uclient_sid = this.uclient_sid
            };
        }

        /// <summary>
        /// Carries the same team-locating fields as PlatformTeamInvite plus rejector_id and
        /// gate_sid, but not its member list or timeout.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.rejector_id);
            os.marshal(this.platform_type);
            os.marshal(this.tid);
            os.marshal(this.pool_id);
            os.marshal(this.wait_team_id);
            os.marshal(this.gate_sid);
            os.marshal(this.uclient_sid);
            return os;
        }

        /// <summary>
        /// Must mirror marshal exactly. roleid and rejector_id are both long, so swapping them on
        /// one side only would decode without error but silently exchange the two roles.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.rejector_id);
            os.unmarshal(ref this.platform_type);
            os.unmarshal(ref this.tid);
            os.unmarshal(ref this.pool_id);
            os.unmarshal(ref this.wait_team_id);
            os.unmarshal(ref this.gate_sid);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            return size <= 256;
        }

        // ! 角色ID
        public long roleid;
        // ! 拒绝人ID
        public long rejector_id;
        // ! 匹配平台
        public int platform_type;
        // ! 匹配表ID
        public int tid;
        // ! 池ID
        public int pool_id;
        // ! 组队ID
        public long wait_team_id;
        // ! 网关服id
        public uint gate_sid;
        // ! 链接ID
        public uint uclient_sid;
    }
}
