/*
 * Request of protocol type 1539 that carries roleid followed by five sbyte flags: is_couple,
 * is_friend, is_league, is_team and is_strange. marshal and unmarshal walk them in that order, and
 * Clone copies each one.
 */
using System;
using GNET.Rpcdata;
using GNET.Common;

namespace GNET 
{
	public class HomeAccessUpdate : Protocol
	{
		public long roleid;
		/// <summary>
		/// The flags are signed bytes, so each holds a value from -128 to 127; the constructor sets
		/// each to 0.
		/// </summary>
		public sbyte is_couple;
		public sbyte is_friend;
		public sbyte is_league;
		public sbyte is_team;
		public sbyte is_strange;
		
		public const int PROTOCOL_TYPE = 1539;

		public HomeAccessUpdate() : base ( PROTOCOL_TYPE ) 
		{
			roleid = 0;
			is_couple = 0;
			is_friend = 0;
			is_league = 0;
			is_team = 0;
			is_strange = 0;
		}
		public override Object Clone()
		{
			HomeAccessUpdate retval = new HomeAccessUpdate();
			retval.roleid = roleid;
			retval.is_couple = is_couple;
			retval.is_friend = is_friend;
			retval.is_league = is_league;
			retval.is_team = is_team;
			retval.is_strange = is_strange;
			return retval;
		}
		
		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(is_couple);
			os.marshal(is_friend);
			os.marshal(is_league);
			os.marshal(is_team);
			os.marshal(is_strange);
			return os;
		}
		
		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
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
