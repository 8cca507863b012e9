/*
 * Protocol type 877 holds a role id, an int flag and a client session id, written and read in that
 * order, with a Clone that copies all three values.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class RemoveEngagement : Protocol
    {
		
		public long roleid;
        public int flag;
        public uint uclient_sid;
		public const int PROTOCOL_TYPE = 877;

        public RemoveEngagement() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            flag = 0;
            uclient_sid = 0;
        }
        
        public override object Clone()
        {
			RemoveEngagement o = new RemoveEngagement();
			o.roleid = this.roleid;
            o.flag = this.flag;
            o.uclient_sid = this.uclient_sid;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.roleid);
			os.marshal(this.flag);
			os.marshal(this.uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.roleid);
			os.unmarshal(ref this.flag);
			os.unmarshal(ref this.uclient_sid);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            // The limit here is 512, so a size of 512 passes and 513 fails; RemoveEngagement_Re
            // (type 878) uses the same bound.
            return size <= 512;
        }
    }
}
