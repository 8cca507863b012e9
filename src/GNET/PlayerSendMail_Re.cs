/*
 * A reply to sending mail, returning a result code, the sender's role ID and connection ID, the
 * receiver's role ID, and an attachment count and position. Every field is a scalar, so Clone is a
 * direct copy, and marshal and unmarshal share one order.
 */
using GNET.Common;

namespace GNET
{
    public class PlayerSendMail_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 413;// 0x019D

        public PlayerSendMail_Re() : base(PROTOCOL_TYPE)
        {
            this.retcode = 0;
            this.roleid = 0L;
            this.uclient_sid = 0U;
            this.receiver = 0L;
            this.attach_obj_num = 0;
            this.attach_obj_pos = 0;
        }

        public override object Clone()
        {
            return new PlayerSendMail_Re
            {
                retcode = this.retcode,
                roleid = this.roleid,
                uclient_sid = this.uclient_sid,
                receiver = this.receiver,
                attach_obj_num = this.attach_obj_num,
                attach_obj_pos = this.attach_obj_pos
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.retcode);
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.receiver);
            // The count comes before the position on the wire, the reverse of PlayerSendMail. Both
            // are int, so reading them in the other order would decode but exchange the values.
            os.marshal(this.attach_obj_num);
            os.marshal(this.attach_obj_pos);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.retcode);
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.receiver);
            os.unmarshal(ref this.attach_obj_num);
            os.unmarshal(ref this.attach_obj_pos);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // 4096 passes and 4097 fails.
            return size <= 4096;
        }

        // ! retcode
        public int retcode;
        // ! 角色ID
        public long roleid;
        // ! 客户端链接ID
        public uint uclient_sid;
        // ! receiver_rid
        public long receiver;
        // ! 附件物品数
        public int attach_obj_num;
        // ! 附件状态里面的位置
        public int attach_obj_pos;
    }
}
