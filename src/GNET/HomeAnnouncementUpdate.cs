/*
 * Request of protocol type 1533 carrying roleid followed by an Octets buffer named data. Clone
 * copies roleid and stores the buffer's own Clone result.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeAnnouncementUpdate : Protocol
	{
		public long roleid;
		public GNET.Common.Octets data;
		
		public const int PROTOCOL_TYPE = 1533;

		public HomeAnnouncementUpdate() : base ( PROTOCOL_TYPE ) 
		{
			roleid = 0;
			// The buffer starts empty, so unmarshal has an object to fill and Clone never meets a
			// null.
			data = new GNET.Common.Octets();
		}
		public override Object Clone()
		{
			HomeAnnouncementUpdate retval = new HomeAnnouncementUpdate();
			retval.roleid = roleid;
			retval.data = (GNET.Common.Octets)data.Clone();
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(data);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(data);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// Accepts sizes up to 1024, so data and roleid together must fit within it.
			return size<=1024;
		}
	}
}
