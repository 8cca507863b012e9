/*
 * Request of protocol type 804 with roleid and uclient_sid. marshal and unmarshal handle them in
 * that order, and Clone copies both values.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class GetTempFriends : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		
		public const int PROTOCOL_TYPE = 804;
		

		public GetTempFriends() : base ( PROTOCOL_TYPE ) 
		{
			roleid = 0;
			uclient_sid = 0;
		}
		public override Object Clone()
		{
			GetTempFriends retval = new GetTempFriends();
			retval.roleid = roleid;
			retval.uclient_sid = uclient_sid;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// Accepts sizes up to 256, twice the 128 used by the single-roleid requests in this
			// group.
			return size<=256;
		}
	}
}
