/*
 * A request from a role to send mail. It holds the receiver's role ID and name, the sender's name,
 * a title, the body in context, a location value, an attachment position and count, and an extra
 * data block. The constructor creates every byte buffer empty. Clone clones each buffer while
 * copying scalars directly. marshal and unmarshal walk all eleven fields in one shared order, and
 * that order makes up the encoding.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET
{
    public class PlayerSendMail : Protocol
    {
        public const int PROTOCOL_TYPE = 412;// 0x019C

        public PlayerSendMail() : base(PROTOCOL_TYPE)
        {
            this.roleid = 0L;
            this.uclient_sid = 0U;
            this.receiver = 0L;
            // Each Octets field is created here because unmarshal reads into the existing instance
            // rather than assigning one.
            this.title = new Octets();
            this.context = new Octets();
            this.location = 0;
            this.attach_obj_pos = 0;
            this.attach_obj_num = 0;
            this.receiver_name = new Octets();
            this.sender_name = new Octets();
            this.vdata = new Octets();
        }

        public override object Clone()
        {
            return new PlayerSendMail
            {
                roleid = this.roleid,
                uclient_sid = this.uclient_sid,
                receiver = this.receiver,
                title = (Octets)this.title.Clone(),
                context = (Octets)this.context.Clone(),
                location = this.location,
                attach_obj_pos = this.attach_obj_pos,
                attach_obj_num = this.attach_obj_num,
                receiver_name = (Octets)this.receiver_name.Clone(),
                sender_name = (Octets)this.sender_name.Clone(),
                vdata = (Octets)this.vdata.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(this.roleid);
            os.marshal(this.uclient_sid);
            os.marshal(this.receiver);
            os.marshal(this.title);
            os.marshal(this.context);
            os.marshal(this.location);
            // attach_obj_pos is written before attach_obj_num here, while PlayerSendMail_Re writes
            // the count before the position. Code that copies between the two must match fields by
            // name, not by position.
            os.marshal(this.attach_obj_pos);
            os.marshal(this.attach_obj_num);
            os.marshal(this.receiver_name);
            os.marshal(this.sender_name);
            os.marshal(this.vdata);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref this.roleid);
            os.unmarshal(ref this.uclient_sid);
            os.unmarshal(ref this.receiver);
            os.unmarshal(this.title);
            os.unmarshal(this.context);
            os.unmarshal(ref this.location);
            os.unmarshal(ref this.attach_obj_pos);
            os.unmarshal(ref this.attach_obj_num);
            os.unmarshal(this.receiver_name);
            os.unmarshal(this.sender_name);
            os.unmarshal(this.vdata);
            return os;
        }

        override internal bool SizePolicy(int size)
        {
            // At 102400 this is the largest limit among these messages. It has to cover title,
            // context, both names and vdata together; 102400 passes and 102401 fails.
            return size <= 102400;
        }

        // ! 角色ID
        public long roleid;
        // ! 客户端链接ID
        public uint uclient_sid;
        // ! receiver_rid
        public long receiver;
        // ! title
        public Octets title;
        // ! context
        public Octets context;
        // ! location
        public int location;
        // ! 附件状态里面的位置
        public int attach_obj_pos;
        // ! 附件物品数
        public int attach_obj_num;
        // ! receiver_name
        public Octets receiver_name;
        // ! sender_name
        public Octets sender_name;
        // ! data
        public Octets vdata;
    }
}
