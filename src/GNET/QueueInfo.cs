/*
 * Protocol type 2002 carries an account id as raw octets, a client session id, a ushort index and
 * a one-byte vip_queue value. Marshal writes the four fields in declaration order and unmarshal
 * reads them back the same way, while Clone gives the copy its own Octets.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class QueueInfo : Protocol
    {
		
		public Octets account_id;
        public uint uclient_sid;
        public ushort index;
        public byte vip_queue;
		public const int PROTOCOL_TYPE = 2002;

        public QueueInfo() : base(PROTOCOL_TYPE)
		{
			account_id = new Octets();
            uclient_sid = 0;
            index = 0;
            vip_queue = 0;
        }
        
        public override object Clone()
        {
			QueueInfo o = new QueueInfo();
			o.account_id = (Octets)this.account_id.Clone();
            o.uclient_sid = this.uclient_sid;
            o.index = this.index;
            o.vip_queue = this.vip_queue;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.account_id);
			os.marshal(this.uclient_sid);
			os.marshal(this.index);
			os.marshal(this.vip_queue);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			// The Octets overload fills the existing account_id object instead of taking ref, so
			// the field must not be null here.
			os.unmarshal(this.account_id);
			os.unmarshal(ref this.uclient_sid);
			os.unmarshal(ref this.index);
			os.unmarshal(ref this.vip_queue);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 256;
        }
    }
}
