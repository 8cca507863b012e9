/*
 * Request of protocol type 1537 carrying one roleid. marshal and unmarshal move that long, Clone
 * copies it, and SizePolicy accepts sizes up to 1024.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeMaintainQuery : Protocol
	{
		public long roleid;
		
		public const int PROTOCOL_TYPE = 1537;

		public HomeMaintainQuery() : base ( PROTOCOL_TYPE ) 
		{
			roleid = 0;
		}
		public override Object Clone()
		{
			HomeMaintainQuery retval = new HomeMaintainQuery();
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
