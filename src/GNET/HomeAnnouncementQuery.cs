/*
 * Request of protocol type 1535 with two role ids, roleid_Raise then roleid_Query. marshal and
 * unmarshal keep that order, and Clone copies both.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeAnnouncementQuery : Protocol
	{
		public long roleid_Raise;
		public long roleid_Query;
		
		public const int PROTOCOL_TYPE = 1535;

		public HomeAnnouncementQuery() : base ( PROTOCOL_TYPE ) 
		{
			roleid_Raise = 0;
			roleid_Query = 0;
		}
		public override Object Clone()
		{
			HomeAnnouncementQuery retval = new HomeAnnouncementQuery();
			retval.roleid_Raise = roleid_Raise;
			retval.roleid_Query = roleid_Query;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid_Raise);
			// Both fields are longs, so swapping the two calls on only one side would still decode
			// without error but would exchange the ids.
			os.marshal(roleid_Query);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid_Raise);
			os.unmarshal(ref roleid_Query);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			return size<=1024;
		}
	}
}
