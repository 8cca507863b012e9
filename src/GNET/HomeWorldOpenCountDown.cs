/*
 * Request of protocol type 1555 carrying only roleid. Clone copies it, marshal and unmarshal move
 * that one long, and SizePolicy accepts sizes up to 1024.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeWorldOpenCountDown : Protocol
	{
		
		public long roleid;
		
		public const int PROTOCOL_TYPE = 1555;

		public HomeWorldOpenCountDown() : base ( PROTOCOL_TYPE ) 
		{
			roleid = 0;
		}
		public override Object Clone()
		{
			HomeWorldOpenCountDown retval = new HomeWorldOpenCountDown();
			retval.roleid = roleid;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			return size<=1024;
		}
	}
}
