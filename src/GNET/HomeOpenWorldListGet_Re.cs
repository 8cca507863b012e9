/*
 * Reply of protocol type 1544 carrying an int uclient_sid followed by an IntVector named
 * open_world_list. Clone copies the id and takes Clone of the vector.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeOpenWorldListGet_Re : Protocol
	{
		public int uclient_sid;
		public GNET.Common.IntVector open_world_list;
		
		public const int PROTOCOL_TYPE = 1544;

		public HomeOpenWorldListGet_Re() : base ( PROTOCOL_TYPE ) 
		{
			uclient_sid = 0;
			// The vector is created here so that unmarshal, which takes it without ref, has an
			// object to fill.
			open_world_list = new GNET.Common.IntVector();
		}
		public override Object Clone()
		{
			HomeOpenWorldListGet_Re retval = new HomeOpenWorldListGet_Re();
			retval.uclient_sid = uclient_sid;
			retval.open_world_list = (GNET.Common.IntVector)open_world_list.Clone();
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(uclient_sid);
			os.marshal(open_world_list);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref uclient_sid);
			os.unmarshal(open_world_list);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// Accepts sizes up to 1024.
			return size<=1024;
		}
	}
}
