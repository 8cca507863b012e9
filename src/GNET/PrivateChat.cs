/*
 * A private chat message from one role to another. It carries an emotion code, a VIP flag, both
 * names and role IDs, the message text and a further data block. The constructor creates the four
 * byte buffers empty, and Clone clones them and copies the scalars. marshal and unmarshal share
 * one order that gives each party's name followed by its role ID.
 */
using System;
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    // 私聊
    public class PrivateChat : Protocol
    {
        public const int PROTOCOL_TYPE = 111;// 0x006F

        public PrivateChat() : base(PROTOCOL_TYPE)
        {
            this.emotion = 0;
            this.src_vip = 0;
            // The buffers must exist before unmarshal, which reads into them in place.
            this.src_name = new Octets();
            this.src_roleid = 0L;
            this.dst_name = new Octets();
            this.dst_roleid = 0L;
            this.msg = new Octets();
            this.data = new Octets();
        }

        public override object Clone()
        {
            return new PrivateChat
            {
                emotion = this.emotion,
                src_vip = this.src_vip,
                src_name = (Octets)this.src_name.Clone(),
                src_roleid = this.src_roleid,
                dst_name = (Octets)this.dst_name.Clone(),
                dst_roleid = this.dst_roleid,
                msg = (Octets)this.msg.Clone(),
                data = (Octets)this.data.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.emotion);
            os.marshal(this.src_vip);
            // Sender fields come before receiver fields, and each pair is a name followed by a
            // long ID. Swapping the two parties on one side only would decode but reverse the
            // direction of the message.
            os.marshal(this.src_name);
            os.marshal(this.src_roleid);
            os.marshal(this.dst_name);
            os.marshal(this.dst_roleid);
            os.marshal(this.msg);
            os.marshal(this.data);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.emotion);
            os.unmarshal(ref this.src_vip);
            os.unmarshal(this.src_name);
            os.unmarshal(ref this.src_roleid);
            os.unmarshal(this.dst_name);
            os.unmarshal(ref this.dst_roleid);
            os.unmarshal(this.msg);
            os.unmarshal(this.data);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            return size <= 1024;
        }

        // ! 表情
        public Byte emotion;
        // ! 是否 vip 聊天
        public Byte src_vip;
        // ! 发送者名字
        public Octets src_name;
        // ! 发送者角色id
        public long src_roleid;
        // ! 接受者名字
        public Octets dst_name;
        // ! 接受者角色id
        public long dst_roleid;
        // ! 信息
        public Octets msg;
        /// <summary>
        /// Carried after msg as a separate byte block that this class does not interpret.
        /// </summary>
        public Octets data;
    }
}
