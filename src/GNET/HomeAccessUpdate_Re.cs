/*
 * Reply of protocol type 1540 that sends uclient_sid and retcode ahead of the same five sbyte
 * flags the update request carries. The reply therefore repeats the whole flag set alongside the
 * result code.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeAccessUpdate_Re : Protocol
	{
		/// <summary>
		/// Declared as a long here, so marshal uses the long overload. The other messages in this
		/// group use int or uint for uclient_sid, and both ends must read the width this class
		/// writes.
		/// </summary>
		public long uclient_sid;
		public int retcode;
		public sbyte is_couple;
		public sbyte is_friend;
		public sbyte is_league;
		public sbyte is_team;
		public sbyte is_strange;
		
		public const int PROTOCOL_TYPE = 1540;

		public HomeAccessUpdate_Re() : base ( PROTOCOL_TYPE ) 
		{
			uclient_sid = 0;
			retcode = 0;
			is_couple = 0;
			is_friend = 0;
			is_league = 0;
			is_team = 0;
			is_strange = 0;
		}
		public override Object Clone()
		{
			HomeAccessUpdate_Re retval = new HomeAccessUpdate_Re();
			retval.uclient_sid = uclient_sid;
			retval.retcode = retcode;
			retval.is_couple = is_couple;
			retval.is_friend = is_friend;
			retval.is_league = is_league;
			retval.is_team = is_team;
			retval.is_strange = is_strange;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(uclient_sid);
			os.marshal(retcode);
			os.marshal(is_couple);
			os.marshal(is_friend);
			os.marshal(is_league);
			os.marshal(is_team);
			os.marshal(is_strange);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref retcode);
			os.unmarshal(ref is_couple);
			os.unmarshal(ref is_friend);
			os.unmarshal(ref is_league);
			os.unmarshal(ref is_team);
			os.unmarshal(ref is_strange);
			return os;
		}
		
		internal override bool SizePolicy(int size) 
		{
			// Accepts sizes up to 1024.
			return size<=1024;
		}
	}
}
