/*
 * A message describing a team invitation. It carries the inviting role, platform, table ID, pool
 * ID, waiting team ID, timeout, the list of invited members and the connection ID. Fields start at
 * zero and the member list starts empty. Clone copies the scalars and clones the list. marshal and
 * unmarshal walk all eight fields in the same order, and that order is the wire layout shared with
 * the peer.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    // 邀请队友
    public class PlatformTeamInvite : Protocol
    {
        public const int PROTOCOL_TYPE = 709;// 0x02C5

        public PlatformTeamInvite() : base(PROTOCOL_TYPE)
        {
            this.roleid = 0L;
            this.platform_type = 0;
            this.tid = 0;
            this.pool_id = 0;
            this.wait_team_id = 0L;
            this.timeout = 0;

            // Created here because unmarshal reads into this existing list instead of replacing
            // it.
            this.member_list = new RpcDataVector<PlatformMemberInfo>();
            this.uclient_sid = 0U;
        }

        public override object Clone()
        {
            return new PlatformTeamInvite
            {
                roleid = this.roleid,
                platform_type = this.platform_type,
                tid = this.tid,
                pool_id = this.pool_id,
                wait_team_id = this.wait_team_id,
                timeout = this.timeout,
                member_list = (RpcDataVector<PlatformMemberInfo>)this.member_list.Clone(),
                uclient_sid = this.uclient_sid
            };
        }

        /// <summary>
        /// The field order here defines the encoding, so a new field must be added at the same
        /// position in both marshal and unmarshal.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.platform_type);
            os.marshal(this.tid);
            os.marshal(this.pool_id);
            os.marshal(this.wait_team_id);
            os.marshal(this.timeout);
            os.marshal(this.member_list);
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
            os.unmarshal(ref this.timeout);
            os.unmarshal(this.member_list);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // The limit is inclusive: 2048 passes and 2049 fails. The member list is the only
            // variable-length field counted against it.
            return size <= 2048;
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
        // ! 超时时间
        public int timeout;
        // ! 邀请成员
        public RpcDataVector<PlatformMemberInfo> member_list;
        // ! 链接ID
        public uint uclient_sid;
    }
}
