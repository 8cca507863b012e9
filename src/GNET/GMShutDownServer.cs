/*
 * Carries a single int, left_time, as protocol type 1053. Clone copies it, marshal writes it,
 * unmarshal reads it back, and SizePolicy accepts only sizes up to 128.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class GMShutDownServer : Protocol
	{
		public int left_time;
		
		public const int PROTOCOL_TYPE = 1053;

		public GMShutDownServer() : base ( PROTOCOL_TYPE ) 
		{
			left_time = 0;
		}
		public override Object Clone()
		{
			GMShutDownServer retval = new GMShutDownServer();
			retval.left_time = left_time;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(left_time);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref left_time);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			return size<=128;
		}
	}
}
