/*
 * A reply to a preserve-flag request. It returns a result code ahead of the same role ID,
 * connection ID, mail ID and flag fields that the request carries, all scalars that Clone copies
 * directly.
 */
using System;
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    public class PreserveMail_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 411;// 0x019B

        public PreserveMail_Re() : base(PROTOCOL_TYPE)
        {
            this.retcode = 0;
            this.roleid = 0L;
            this.uclient_sid = 0U;
            this.mail_id = 0;
            this.preserve = 0;
        }

        public override object Clone()
        {
            return new PreserveMail_Re
            {
                retcode = this.retcode,
                roleid = this.roleid,
                uclient_sid = this.uclient_sid,
                mail_id = this.mail_id,
                preserve = this.preserve
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            // retcode comes before roleid. After it, the layout matches PreserveMail field for
            // field, so once the leading int is consumed the remaining fields read in the
            // request's order.
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.mail_id);
            os.marshal(this.preserve);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.mail_id);
            os.unmarshal(ref this.preserve);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // Same 128 limit as the request; 128 passes and 129 fails.
            return size <= 128;
        }

        // ! retcode
        public int retcode;
        // ! 角色ID
        public long roleid;
        // ! 客户端链接ID
        public uint uclient_sid;
        // ! 邮件ID
        public UInt16 mail_id;
        // ! 保存标志
        public Byte preserve;
    }
}
