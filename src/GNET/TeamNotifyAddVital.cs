/*
 * Type 629 message carrying a team id, a role id, a one-byte flag, two int amounts and a session
 * id. The six fields are marshalled and read back in the same fixed order. Sizes up to 256 are
 * accepted.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamNotifyAddVital
*/
	public class TeamNotifyAddVital : Protocol
	{
		public const int PROTOCOL_TYPE = 629;

		public	long	team_id; 	//队伍号
		public	long	roleid; 	//某人
		public	byte	flag; 	//0:hp 1:mp
		/// <summary>
		/// vital and cost are signed int. Nothing in this class rejects negative or zero values.
		/// </summary>
		public	int	vital; 	//增加量
		public	int	cost; 	//花费
		public	uint	uclient_sid; 	//客户端会话id

		public TeamNotifyAddVital() : base(PROTOCOL_TYPE)
		{
			team_id	=	0;
			roleid	=	0;
			flag	=	0;
			vital	=	0;
			cost	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamNotifyAddVital() 
			{
				team_id 	= 	team_id 	,
				roleid 	= 	roleid 	,
				flag 	= 	flag 	,
				vital 	= 	vital 	,
				cost 	= 	cost 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(team_id);
			os.marshal(roleid);
			// flag is written as a single byte, before the two ints whose meaning it selects.
			os.marshal(flag);
			os.marshal(vital);
			os.marshal(cost);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref team_id);
			os.unmarshal(ref roleid);
			os.unmarshal(ref flag);
			os.unmarshal(ref vital);
			os.unmarshal(ref cost);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Accepts sizes up to 256; 257 is refused.
			return size < 0 || size <= 256;
		}
	}
}
