/*
 * A request to set or clear the preserve flag on one mail of a role. It carries the role ID,
 * connection ID, a mail ID and the flag byte, all scalars that Clone copies directly and that
 * marshal and unmarshal encode in the same order.
 */
using System;
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    public class PreserveMail : Protocol
    {
        public const int PROTOCOL_TYPE = 410;// 0x019A

        public PreserveMail() : base(PROTOCOL_TYPE)
        {
            this.roleid = 0L;
            this.uclient_sid = 0U;
            // mail_id is UInt16, so IDs run from 0 to 65535. preserve is a Byte holding 0 to 255.
            this.mail_id = 0;
            this.preserve = 0;
        }

        public override object Clone()
        {
            return new PreserveMail
            {
                roleid = this.roleid,
                uclient_sid = this.uclient_sid,
                mail_id = this.mail_id,
                preserve = this.preserve
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.mail_id);
            os.marshal(this.preserve);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.mail_id);
            os.unmarshal(ref this.preserve);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // 128 passes and 129 fails.
            return size <= 128;
        }

        // ! 角色ID
        public long roleid;
        // ! 客户端链接ID
        public uint uclient_sid;
        // ! mail id
        public UInt16 mail_id;
        // ! 是否设置 1 设置 0不设置
        public Byte preserve;
    }
}
