/*
 * Reply of protocol type 809 carrying retcode, a vector of TempFriendInfo named value, and
 * uclient_sid, in that wire order.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class GetTempFriends_Re : Protocol
	{
		public int retcode;
		public GNET.Common.RpcDataVector<GNET.Rpcdata.TempFriendInfo> value;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 809;
		

		public GetTempFriends_Re() : base ( PROTOCOL_TYPE ) 
		{
			retcode = 0;
			// The vector is created non-null here so that unmarshal can fill it and Clone can call
			// value.Clone() on a freshly built message.
			value = new GNET.Common.RpcDataVector<GNET.Rpcdata.TempFriendInfo>();
			uclient_sid = 0;
		}
		public override Object Clone()
		{
			GetTempFriends_Re retval = new GetTempFriends_Re();
			retval.retcode = retcode;
			retval.value = (GNET.Common.RpcDataVector<GNET.Rpcdata.TempFriendInfo>)value.Clone();
			retval.uclient_sid = uclient_sid;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(value);
			os.marshal(uclient_sid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(value);
			os.unmarshal(ref uclient_sid);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// Accepts sizes up to 16384, which is 64 times the request's 256 limit.
			return size<=16384;
		}
	}
}
