/*
 * Request of protocol type 1568 holding roleid, gender and uclient_sid. marshal writes them in
 * that order and unmarshal reads them back in the same order, so the two lists must always change
 * together.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class GetRandomRoleName : Protocol
	{
		public long roleid;
		public byte gender;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 1568;

		public GetRandomRoleName() : base ( PROTOCOL_TYPE ) 
		{
			roleid = 0;
			gender = 0;
			uclient_sid = 0;
		}
		public override Object Clone()
		{
			GetRandomRoleName retval = new GetRandomRoleName();
			retval.roleid = roleid;
			retval.gender = gender;
			retval.uclient_sid = uclient_sid;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(gender);
			os.marshal(uclient_sid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref gender);
			os.unmarshal(ref uclient_sid);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// Returns true only for sizes up to 1024; a size of 1025 gives false.
			return size<=1024;
		}
	}
}
