/*
 * Reply of protocol type 1536 carrying uclient_sid, an sbyte retcode, roleid, two Octets buffers
 * (data and league_name), prof and gender, in that wire order. Clone copies the scalars and takes
 * Clone of each buffer.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeAnnouncementQuery_Re : Protocol
	{
		public int uclient_sid;
		public sbyte retcode;
		public long roleid;
		public GNET.Common.Octets data;
		public GNET.Common.Octets league_name;
		public byte prof;
		public byte gender;
		
		public const int PROTOCOL_TYPE = 1536;

		public HomeAnnouncementQuery_Re() : base ( PROTOCOL_TYPE ) 
		{
			uclient_sid = 0;
			retcode = 0;
			roleid = 0;
			// Both buffers are created here so unmarshal can fill them in place. Unlike the scalar
			// fields, unmarshal passes them without ref.
			data = new GNET.Common.Octets();
			league_name = new GNET.Common.Octets();
			prof = 0;
			gender = 0;
		}
		public override Object Clone()
		{
			HomeAnnouncementQuery_Re retval = new HomeAnnouncementQuery_Re();
			retval.uclient_sid = uclient_sid;
			retval.retcode = retcode;
			retval.roleid = roleid;
			retval.data = (GNET.Common.Octets)data.Clone();
			retval.league_name = (GNET.Common.Octets)league_name.Clone();
			retval.prof = prof;
			retval.gender = gender;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(uclient_sid);
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(data);
			os.marshal(league_name);
			os.marshal(prof);
			os.marshal(gender);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(data);
			os.unmarshal(league_name);
			os.unmarshal(ref prof);
			os.unmarshal(ref gender);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// The 1024 limit covers the two variable-length buffers together with the fixed
			// fields.
			return size<=1024;
		}
	}
}
