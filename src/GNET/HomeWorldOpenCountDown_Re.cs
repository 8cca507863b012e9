/*
 * Reply of protocol type 1556 carrying a long uclient_sid, a byte index, and two ints, now and
 * limit, in that wire order. Clone copies all four.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeWorldOpenCountDown_Re : Protocol
	{
		public long uclient_sid;
		/// <summary>
		/// index is an unsigned byte, so it ranges from 0 to 255.
		/// </summary>
		public byte index;
		public int now;
		public int limit;
		
		public const int PROTOCOL_TYPE = 1556;

		public HomeWorldOpenCountDown_Re() : base ( PROTOCOL_TYPE ) 
		{
			uclient_sid = 0;
			index = 0;
			now = 0;
			limit = 0;
		}
		public override Object Clone()
		{
			HomeWorldOpenCountDown_Re retval = new HomeWorldOpenCountDown_Re();
			retval.uclient_sid = uclient_sid;
			retval.index = index;
			retval.now = now;
			retval.limit = limit;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(uclient_sid);
			os.marshal(index);
			os.marshal(now);
			os.marshal(limit);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref index);
			os.unmarshal(ref now);
			os.unmarshal(ref limit);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// Accepts sizes up to 1024.
			return size<=1024;
		}
	}
}
