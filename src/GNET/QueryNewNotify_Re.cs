/*
 * Protocol type 441 carries a role id, an int flag and a client session id, which is the layout of
 * type 440 with the flag inserted between the two. Marshal and unmarshal walk the fields in the
 * same order, and Clone copies each value.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class QueryNewNotify_Re : Protocol
    {
		
		public long roleid;
        public int flag;
        public uint uclient_sid;
		public const int PROTOCOL_TYPE = 441;

        public QueryNewNotify_Re() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            flag = 0;
            uclient_sid = 0;
        }
        
        public override object Clone()
        {
			QueryNewNotify_Re o = new QueryNewNotify_Re();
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
            // A size of 128 passes and 129 does not.
            return size <= 128;
        }
    }
}
