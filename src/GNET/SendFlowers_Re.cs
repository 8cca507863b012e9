/*
 * Protocol type 155 returns a retcode, a role id, the int fields send_flowers and money, a name as
 * octets and a client session id. Marshal and unmarshal walk these six fields in the same order,
 * and the name is the only field filled in place instead of by ref. Clone copies the value fields
 * and clones the name.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class SendFlowers_Re : Protocol
    {
		
		public int retcode;
        public long roleid;
        public int send_flowers;
        public int money;
        public Octets name;
        public uint uclient_sid;
		public const int PROTOCOL_TYPE = 155;

        public SendFlowers_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
            roleid = 0;
            send_flowers = 0;
            money = 0;
            name = new Octets();
            uclient_sid = 0;
        }
        
        public override object Clone()
        {
			SendFlowers_Re o = new SendFlowers_Re();
			o.retcode = this.retcode;
            o.roleid = this.roleid;
            o.send_flowers = this.send_flowers;
            o.money = this.money;
            // The name is cloned so that the copy and this instance do not share one Octets
            // buffer.
            o.name = (Octets)this.name.Clone();
            o.uclient_sid = this.uclient_sid;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.retcode);
			os.marshal(this.roleid);
			os.marshal(this.send_flowers);
			os.marshal(this.money);
			os.marshal(this.name);
			os.marshal(this.uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.retcode);
			os.unmarshal(ref this.roleid);
			os.unmarshal(ref this.send_flowers);
			os.unmarshal(ref this.money);
			os.unmarshal(this.name);
			os.unmarshal(ref this.uclient_sid);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 256;
        }
    }
}
