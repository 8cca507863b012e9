/*
 * A reply to a team invitation request, holding a result code together with the role, platform,
 * table, pool and waiting team IDs and the connection ID. It repeats PlatformTeamInvite's
 * identifying fields but drops the timeout and member list. retcode is added as the first field on
 * the wire. Clone is a plain copy because every field is a scalar.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    // 邀请队友
    public class PlatformTeamInvite_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 710;// 0x02C6

        public PlatformTeamInvite_Re() : base(PROTOCOL_TYPE)
        {
            this.retcode = 0;
            this.roleid = 0L;
            this.platform_type = 0;
            this.tid = 0;
            this.pool_id = 0;
            this.wait_team_id = 0L;
            this.uclient_sid = 0U;
        }

        public override object Clone()
        {
            return new PlatformTeamInvite_Re
            {
                retcode = this.retcode,
                roleid = this.roleid,
                platform_type = this.platform_type,
                tid = this.tid,
                pool_id = this.pool_id,
                wait_team_id = this.wait_team_id,
                uclient_sid = this.uclient_sid
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            // retcode is written first, ahead of roleid, so a reader must take an int before the
            // long role ID.
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.platform_type);
            os.marshal(this.tid);
            os.marshal(this.pool_id);
            os.marshal(this.wait_team_id);
            os.marshal(this.uclient_sid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Mirrors marshal, so the reads begin with retcode rather than roleid.
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.platform_type);
            os.unmarshal(ref this.tid);
            os.unmarshal(ref this.pool_id);
            os.unmarshal(ref this.wait_team_id);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // 256 passes and 257 fails.
            return size <= 256;
        }

        // ! 返回结果
        public int retcode;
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
        // ! 链接ID
        public uint uclient_sid;
    }
}
