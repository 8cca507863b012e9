/*
 * Protocol type 6 carries an account id as octets, a client session id and an int handle,
 * serialized in that order within a 256 size limit.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class RoleList : Protocol
    {
		
		public Octets accountid;
        public uint uclient_sid;
        public int handle;
		public const int PROTOCOL_TYPE = 6;

        public RoleList() : base(PROTOCOL_TYPE)
		{
			accountid = new Octets();
            uclient_sid = 0;
            handle = 0;
        }
        
        public override object Clone()
        {
			RoleList o = new RoleList();
			// The account id is cloned so that the copy and the original do not share one Octets
			// object.
			o.accountid = (Octets)this.accountid.Clone();
            o.uclient_sid = this.uclient_sid;
            o.handle = this.handle;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.accountid);
			os.marshal(this.uclient_sid);
			os.marshal(this.handle);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			// accountid is read first and filled in place, and the two value fields follow by ref
			// in marshal order.
			os.unmarshal(this.accountid);
			os.unmarshal(ref this.uclient_sid);
			os.unmarshal(ref this.handle);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 256;
        }
    }
}
