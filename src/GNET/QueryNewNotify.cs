/*
 * Carries a role id and a client session id as protocol type 440, written and read in that fixed
 * order, with a clone that copies both values and a size check capped at 128.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class QueryNewNotify : Protocol
    {
		
		public long roleid;
        public uint uclient_sid;
		public const int PROTOCOL_TYPE = 440;

        public QueryNewNotify() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            uclient_sid = 0;
        }
        
        public override object Clone()
        {
			QueryNewNotify o = new QueryNewNotify();
			o.roleid = this.roleid;
			o.uclient_sid = this.uclient_sid;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			// Field order here must match unmarshal exactly; swapping the two writes would make
			// the reader take the session id bytes as part of the role id.
			os.marshal(this.roleid);
			os.marshal(this.uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.roleid);
			os.unmarshal(ref this.uclient_sid);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 128;
        }
    }
}
