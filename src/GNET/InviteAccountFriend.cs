/*
 * Request of protocol type 1704 with roleid, two Octets buffers (src_aid and dest_aid), and
 * uclient_sid, written and read in that order. Clone copies the scalars and takes Clone of each
 * buffer.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class InviteAccountFriend : Protocol
	{
		public long roleid;
		public GNET.Common.Octets src_aid;
		public GNET.Common.Octets dest_aid;
		public uint uclient_sid;
		
		public const int PROTOCOL_TYPE = 1704;
		

		public InviteAccountFriend() : base ( PROTOCOL_TYPE ) 
		{
			roleid = 0;
			src_aid = new GNET.Common.Octets();
			dest_aid = new GNET.Common.Octets();
			uclient_sid = 0;
		}
		
		public override Object Clone()
		{
			InviteAccountFriend retval = new InviteAccountFriend();
			retval.roleid = roleid;
			retval.src_aid = (GNET.Common.Octets)src_aid.Clone();
			retval.dest_aid = (GNET.Common.Octets)dest_aid.Clone();
			retval.uclient_sid = uclient_sid;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(src_aid);
			// src_aid precedes dest_aid and both are Octets, so swapping them on only one side
			// would still decode but would exchange the two values.
			os.marshal(dest_aid);
			os.marshal(uclient_sid);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(src_aid);
			os.unmarshal(dest_aid);
			os.unmarshal(ref uclient_sid);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// Accepts sizes up to 512.
			return size<=512;
		}
	}
}
