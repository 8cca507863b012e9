/*
 * Protocol type 31 carries a role id and an int line id, serialized in that order with a 128 size
 * limit.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class ReLogin : Protocol
    {
		
		public long roleid;
        public int line_id;
		public const int PROTOCOL_TYPE = 31;

        public ReLogin() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            line_id = 0;
        }
        
        public override object Clone()
        {
			ReLogin o = new ReLogin();
			o.roleid = this.roleid;
            o.line_id = this.line_id;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.roleid);
			os.marshal(this.line_id);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.roleid);
			// line_id follows roleid on the wire, so reading line_id first would misinterpret both
			// values.
			os.unmarshal(ref this.line_id);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 128;
        }
    }
}
