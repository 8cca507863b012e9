/*
 * Type 608 message pairing a team and a role with a line number and a session id. The four fields
 * are written and read back in one matching order. The size cap is 128.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamLineNotify
*/
	public class TeamLineNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 608;

		public	long	team_id; 	//队伍id
		public	long	roleid; 	//谁
		public	int	line_id; 	//在哪条线上
		public	uint	uclient_sid; 	//客户端会话id

		public TeamLineNotify() : base(PROTOCOL_TYPE)
		{
			team_id	=	0;
			roleid	=	0;
			line_id	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamLineNotify() 
			{
				team_id 	= 	team_id 	,
				roleid 	= 	roleid 	,
				line_id 	= 	line_id 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// team_id and roleid are both long, so only their position separates them.
			os.marshal(team_id);
			os.marshal(roleid);
			os.marshal(line_id);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref team_id);
			os.unmarshal(ref roleid);
			os.unmarshal(ref line_id);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 128 pass.
			return size < 0 || size <= 128;
		}
	}
}
