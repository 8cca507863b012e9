/*
 * Reply of protocol type 2007 holding retcode, a Spread record, uclient_sid and a LongVector of
 * online_members, written and read in that order. Clone copies the two scalars and takes Clone of
 * the record and of the vector.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class GetSpreadInfo_Re : Protocol
	{
		public int retcode;
		public GNET.Rpcdata.Spread info;
		public uint uclient_sid;
		public GNET.Common.LongVector online_members;
		public const int PROTOCOL_TYPE = 2007;

		public GetSpreadInfo_Re() : base ( PROTOCOL_TYPE ) 
		{
			retcode = 0;
			info = new GNET.Rpcdata.Spread();
			uclient_sid = 0;
			online_members = new GNET.Common.LongVector();
		}
		public override Object Clone()
		{
			GetSpreadInfo_Re retval = new GetSpreadInfo_Re();
			retval.retcode = retcode;
			retval.info = (GNET.Rpcdata.Spread)info.Clone();
			retval.uclient_sid = uclient_sid;
			retval.online_members = (GNET.Common.LongVector)online_members.Clone();
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(info);
			os.marshal(uclient_sid);
			os.marshal(online_members);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(info);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(online_members);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// The 102400 limit is 800 times the request's 128, and both the variable-length Spread
			// record and the member list count toward it.
			return size<=102400;
		}
	}
}
