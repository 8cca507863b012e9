/*
 * Type 611 message naming an acting role, a target role, an int reason, a team id and a session
 * id. The five fields share a single marshal and unmarshal order. Sizes up to 128 are accepted.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamLeave
*/
	public class TeamLeave : Protocol
	{
		public const int PROTOCOL_TYPE = 611;

		public	long	roleid; 	//操作人
		public	long	dest_role_id; 	//操作对象，优先使用
		public	int	reason; 	//离队原因 enum LEAVE_TYPE
		public	long	team_id; 	//备用的队伍key,优先使用
		public	uint	uclient_sid; 	//客户端会话id

		public TeamLeave() : base(PROTOCOL_TYPE)
		{
			roleid	=	0;
			dest_role_id	=	0;
			reason	=	0;
			team_id	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamLeave() 
			{
				roleid 	= 	roleid 	,
				dest_role_id 	= 	dest_role_id 	,
				reason 	= 	reason 	,
				team_id 	= 	team_id 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// Four of these five fields are numeric ids of similar types, so a reordering here
			// would not fail loudly. It would just mix them up on the reader's side.
			os.marshal(roleid);
			os.marshal(dest_role_id);
			os.marshal(reason);
			os.marshal(team_id);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref dest_role_id);
			os.unmarshal(ref reason);
			os.unmarshal(ref team_id);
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
