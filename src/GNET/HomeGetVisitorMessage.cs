/*
 * Request of protocol type 1559 holding owner_id and visitor_id. marshal and unmarshal handle them
 * in that order, and Clone copies both.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeGetVisitorMessage : Protocol
	{
		public long owner_id;
		public long visitor_id;
		
		public const int PROTOCOL_TYPE = 1559;

		public HomeGetVisitorMessage() : base ( PROTOCOL_TYPE ) 
		{
			owner_id = 0;
			visitor_id = 0;
		}
		public override Object Clone()
		{
			HomeGetVisitorMessage retval = new HomeGetVisitorMessage();
			retval.owner_id = owner_id;
			retval.visitor_id = visitor_id;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(owner_id);
			os.marshal(visitor_id);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref owner_id);
			os.unmarshal(ref visitor_id);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// Allows sizes up to 409600, far above what two longs need. The reply and the
			// set-message request use the same limit.
			return size<=409600;
		}
	}
}
