/*
 * A request message carrying a role ID, a platform type and a connection ID; it is built with
 * zeroed fields, copied field by field in Clone, and written and read in the fixed order roleid,
 * platform_type, uclient_sid.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    // 玩家请求匹配时长
    public class PlatformRegisterInfo : Protocol
    {
        public const int PROTOCOL_TYPE = 707;// 0x02C3

        public PlatformRegisterInfo() : base(PROTOCOL_TYPE)
        {
            this.roleid = 0L;
            this.platform_type = 0;
            this.uclient_sid = 0U;
        }

        public override object Clone()
        {
            return new PlatformRegisterInfo
            {
                roleid = this.roleid,
                platform_type = this.platform_type,
                uclient_sid = this.uclient_sid
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.platform_type);
            os.marshal(this.uclient_sid);
            return os;
        }

        /// <summary>
        /// Reads the fields in the same order marshal writes them; reordering only one side would
        /// misalign every field that follows.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.platform_type);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // The limit is inclusive: a size of 128 passes and 129 fails.
            return size <= 128;
        }

        // ! 角色ID
        public long roleid;
        // ! 匹配平台
        public int platform_type;
        // ! 链接ID
        public uint uclient_sid;
    }
}
