/*
 * Request of protocol type 3067 carrying only roleid. Clone copies it, marshal and unmarshal move
 * that one long, and SizePolicy accepts sizes up to 128.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class GetRoleBindInfo : Protocol
	{		
		public long roleid;
		public const int PROTOCOL_TYPE = 3067;

		public GetRoleBindInfo() : base ( PROTOCOL_TYPE ) 
		{
			roleid = 0;
		}
		public override Object Clone()
		{
			GetRoleBindInfo retval = new GetRoleBindInfo();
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
			return size<=128;
		}
	}
}
