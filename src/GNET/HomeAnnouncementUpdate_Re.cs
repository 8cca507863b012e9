/*
 * Reply of protocol type 1534 with an int uclient_sid and an sbyte retcode, written and read in
 * that order. Clone copies both, and SizePolicy accepts sizes up to 1024.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeAnnouncementUpdate_Re : Protocol
	{
		public int uclient_sid;
		/// <summary>
		/// retcode is a signed byte here, whereas several other replies in this group use an int.
		/// </summary>
		public sbyte retcode;
		
		public const int PROTOCOL_TYPE = 1534;

		public HomeAnnouncementUpdate_Re() : base ( PROTOCOL_TYPE ) 
		{
			uclient_sid = 0;
			retcode = 0;
		}
		public override Object Clone()
		{
			HomeAnnouncementUpdate_Re retval = new HomeAnnouncementUpdate_Re();
			retval.uclient_sid = uclient_sid;
			retval.retcode = retcode;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(uclient_sid);
			os.marshal(retcode);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref retcode);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			return size<=1024;
		}
	}
}
