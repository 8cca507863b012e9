/*
 * A reply message that returns a list of RegisterInfo entries for one role, platform type and
 * connection. The constructor creates an empty list, Clone copies the scalars and clones the list,
 * and marshal and unmarshal share one field order, with the list placed between platform_type and
 * uclient_sid.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    // 请求排队时长列表返回
    public class PlatformRegisterInfo_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 708;// 0x02C4

        public PlatformRegisterInfo_Re() : base(PROTOCOL_TYPE)
        {
            this.roleid = 0L;
            this.platform_type = 0;

            // unmarshal reads into this existing list rather than assigning a new one, so the list
            // has to exist before any read.
            this.info_list = new RpcDataVector<RegisterInfo>();
            this.uclient_sid = 0U;
        }

        public override object Clone()
        {
            return new PlatformRegisterInfo_Re
            {
                roleid = this.roleid,
                platform_type = this.platform_type,
                info_list = (RpcDataVector<RegisterInfo>)this.info_list.Clone(),
                uclient_sid = this.uclient_sid
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.platform_type);
            os.marshal(this.info_list);
            os.marshal(this.uclient_sid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.platform_type);
            os.unmarshal(this.info_list);
            os.unmarshal(ref this.uclient_sid);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // The limit of 40960 leaves room for the variable-length list; 40960 passes and 40961
            // fails.
            return size <= 40960;
        }

        // ! 角色ID
        public long roleid;
        // ! 匹配平台
        public int platform_type;
        // ! 匹配信息
        public RpcDataVector<RegisterInfo> info_list;
        // ! 链接ID
        public uint uclient_sid;
    }
}
