/*
 * Request of protocol type 2006 that carries one roleid. marshal and unmarshal move just that
 * long, Clone copies it, and SizePolicy accepts sizes up to 128.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class GetSpreadInfo : Protocol
	{
		public long roleid;
		
		public const int PROTOCOL_TYPE = 2006;

		public GetSpreadInfo() : base ( PROTOCOL_TYPE ) 
		{
			roleid = 0;
		}
		public override Object Clone()
		{
			GetSpreadInfo retval = new GetSpreadInfo();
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
