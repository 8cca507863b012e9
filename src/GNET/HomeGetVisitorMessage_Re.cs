/*
 * Reply of protocol type 1560 carrying uclient_sid, a vector of VisitorMessage entries, then three
 * ints: high, middle and low. Clone copies the ints and takes Clone of the vector.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeGetVisitorMessage_Re : Protocol
	{
		public uint uclient_sid;
		public GNET.Common.RpcDataVector<GNET.Rpcdata.VisitorMessage> message_vector;
		public int high;
		public int middle;
		public int low;
		public const int PROTOCOL_TYPE = 1560;

		public HomeGetVisitorMessage_Re() : base ( PROTOCOL_TYPE ) 
		{
			uclient_sid = 0;
			message_vector = new GNET.Common.RpcDataVector<GNET.Rpcdata.VisitorMessage>();
			high = 0;
			middle = 0;
			low = 0;
		}
		public override Object Clone()
		{
			HomeGetVisitorMessage_Re retval = new HomeGetVisitorMessage_Re();
			retval.uclient_sid = uclient_sid;
			retval.message_vector = (GNET.Common.RpcDataVector<GNET.Rpcdata.VisitorMessage>)message_vector.Clone();
			retval.high = high;
			retval.middle = middle;
			retval.low = low;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(uclient_sid);
			// The vector sits between uclient_sid and the three ints, so its decoded length
			// decides where high starts. Any mismatch here shifts every later field.
			os.marshal(message_vector);
			os.marshal(high);
			os.marshal(middle);
			os.marshal(low);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref uclient_sid);
			os.unmarshal(message_vector);
			os.unmarshal(ref high);
			os.unmarshal(ref middle);
			os.unmarshal(ref low);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// 409600 is the largest limit in this group, shared with the two other visitor message
			// types.
			return size<=409600;
		}
	}
}
