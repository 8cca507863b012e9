/*
 * Type 623 message holding a role id, two one-byte values, a league id and a session id. All five
 * fields are marshalled and read back in one shared order. Sizes up to 1024 are accepted.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamMemberNotify
*/
	public class TeamMemberNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 623;

		public	long	roleid; 	//谁
		/// <summary>
		/// prof and level are bytes, so each holds 0 to 255 and uses the byte overload.
		/// </summary>
		public	byte	prof; 	//职业
		public	byte	level; 	//级别
		public	long	league_id; 	//联盟ID
		public	uint	uclient_sid; 	//客户端会话id

		public TeamMemberNotify() : base(PROTOCOL_TYPE)
		{
			roleid	=	0;
			prof	=	0;
			level	=	0;
			league_id	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamMemberNotify() 
			{
				roleid 	= 	roleid 	,
				prof 	= 	prof 	,
				level 	= 	level 	,
				league_id 	= 	league_id 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			// The two bytes sit between two longs. Moving them would shift where the reader
			// expects league_id to begin.
			os.marshal(prof);
			os.marshal(level);
			os.marshal(league_id);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref prof);
			os.unmarshal(ref level);
			os.unmarshal(ref league_id);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is 1024.
			return size < 0 || size <= 1024;
		}
	}
}
