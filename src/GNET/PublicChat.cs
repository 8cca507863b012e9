/*
 * A chat message sent to a channel by one role. It has a channel number, emotion code, VIP flag,
 * role ID, connection ID, message text and a data block. The buffers start empty, and Clone clones
 * them and copies the scalars. marshal and unmarshal encode the fields in the same order.
 */
using System;
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    // 大众聊天
    public class PublicChat : Protocol
    {
        public const int PROTOCOL_TYPE = 114;// 0x0072

        public PublicChat() : base(PROTOCOL_TYPE)
        {
            // channel, emotion and src_vip are all Byte, so each holds 0 to 255. Because the three
            // share a type, a reorder of them on one side would not be caught when decoding.
            this.channel = 0;
            this.emotion = 0;
            this.src_vip = 0;
            this.roleid = 0L;
            this.uclient_sid = 0U;
            this.msg = new Octets();
            this.data = new Octets();
        }

        public override object Clone()
        {
            return new PublicChat
            {
                channel = this.channel,
                emotion = this.emotion,
                src_vip = this.src_vip,
                roleid = this.roleid,
                uclient_sid = this.uclient_sid,
                msg = (Octets)this.msg.Clone(),
                data = (Octets)this.data.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.channel);
            os.marshal(this.emotion);
            os.marshal(this.src_vip);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.msg);
            os.marshal(this.data);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.channel);
            os.unmarshal(ref this.emotion);
            os.unmarshal(ref this.src_vip);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            // msg and data are read into existing buffers, so both depend on the constructor
            // having created them.
            os.unmarshal(this.msg);
            os.unmarshal(this.data);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // Twice the PrivateChat limit; 2048 passes and 2049 fails.
            return size <= 2048;
        }

        // ! 频道
        public Byte channel;
        // ! 表情
        public Byte emotion;
        // ! 是否 vip 聊天
        public Byte src_vip;
        // ! 发送者角色id
        public long roleid;
        // ! 客户端链接ID
        public uint uclient_sid;
        // ! 信息
        public Octets msg;
        // ! 数据
        public Octets data;
    }
}
