/*
 * A reply to a channel chat message, returning a result code, the role ID and the channel number.
 * All three are scalars that Clone copies directly and that marshal and unmarshal handle in the
 * same order.
 */
using System;
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    public class PublicChat_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 117;// 0x0075

        public PublicChat_Re() : base(PROTOCOL_TYPE)
        {
            this.retcode = 0;
            this.roleid = 0L;
            this.channel = 0;
        }

        public override object Clone()
        {
            return new PublicChat_Re
            {
                retcode = this.retcode,
                roleid = this.roleid,
                channel = this.channel
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            // channel is a Byte here, as in PublicChat, so its range is 0 to 255.
            os.marshal(this.channel);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.channel);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // 1024 passes and 1025 fails.
            return size <= 1024;
        }

        // ! 返回结果
        public int retcode;
        // ! 角色ID
        public long roleid;
        // ! 频道
        public Byte channel;
    }
}
