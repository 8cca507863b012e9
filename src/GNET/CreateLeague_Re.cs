/*
 * Serializes the league creation reply. retcode, roleid and uclient_sid come first, then a nested
 * LeagueInfo that marshal and unmarshal hand to the stream as one object. Clone casts the
 * LeagueInfo's own Clone result.
 */
using GNET.Common;

namespace GNET
{
   public class CreateLeague_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 901;

		/// <summary>
		/// retcode is declared uint, so its static type picks which OctetsStream overload reads and
		/// writes it, and both ends must agree on that type.
		/// </summary>
		public uint retcode;
		public long roleid;
		public uint uclient_sid;
		public GNET.Rpcdata.LeagueInfo league_info;

		public CreateLeague_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			league_info = new GNET.Rpcdata.LeagueInfo();
		}

		public override object Clone()
		{
			return new CreateLeague_Re
			{
				retcode = retcode,
				roleid = roleid,
				uclient_sid = uclient_sid,
				league_info = (GNET.Rpcdata.LeagueInfo)league_info.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(league_info);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(league_info);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= (1048576);
		}
	}
}
