/*
 * Reply of protocol type 1569 that pairs a vector of RandomRoleName entries with uclient_sid. The
 * vector is written first and the id second, and unmarshal reads them in that same order.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class GetRandomRoleName_Re : Protocol
	{
		public GNET.Common.RpcDataVector<GNET.Rpcdata.RandomRoleName> names;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 1569;

		public GetRandomRoleName_Re() : base ( PROTOCOL_TYPE ) 
		{
			// The vector is created here so that unmarshal can fill it in place and Clone can call
			// names.Clone() on a freshly built message.
			names = new GNET.Common.RpcDataVector<GNET.Rpcdata.RandomRoleName>();
			uclient_sid = 0;
		}
		public override Object Clone()
		{
			GetRandomRoleName_Re retval = new GetRandomRoleName_Re();
			retval.uclient_sid = uclient_sid;
			retval.names = (GNET.Common.RpcDataVector<GNET.Rpcdata.RandomRoleName>)names.Clone();
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(names);
			os.marshal(uclient_sid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(names);
			os.unmarshal(ref uclient_sid);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			return size<=1024;
		}
	}
}
