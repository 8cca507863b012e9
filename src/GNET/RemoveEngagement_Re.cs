/*
 * Protocol type 878 reports an int retcode with a role id and client session id. The retcode comes
 * first in both marshal and unmarshal, whereas in RemoveEngagement (type 877) the role id leads.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class RemoveEngagement_Re : Protocol
    {
		
		public int retcode;
        public long roleid;
        public uint uclient_sid;
		public const int PROTOCOL_TYPE = 878;

        public RemoveEngagement_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
            roleid = 0;
            uclient_sid = 0;
        }
        
        public override object Clone()
        {
			RemoveEngagement_Re o = new RemoveEngagement_Re();
			o.retcode = this.retcode;
            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.retcode);
			os.marshal(this.roleid);
			os.marshal(this.uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			// retcode is read first to match marshal, and a reorder on one side alone would
			// corrupt the long and uint that follow.
			os.unmarshal(ref this.retcode);
			os.unmarshal(ref this.roleid);
			os.unmarshal(ref this.uclient_sid);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 512;
        }
    }
}
