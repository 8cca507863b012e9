/*
 * Type 612 reply carrying a result code, a team id, the leaving role, the new leader, the reason
 * and a session id. marshal and unmarshal process the six fields in the same fixed sequence. Sizes
 * up to 128 are accepted.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamLeave_Re
*/
	public class TeamLeave_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 612;

		public	int	retcode; 	//离队结果
		public	long	team_id; 	//队伍id
		public	long	leaver_id; 	//离开者
		public	long	new_leader_id; 	//新队长
		public	int	reason; 	//离队原因 enum LEAVE_TYPE
		public	uint	uclient_sid; 	//客户端会话id

		public TeamLeave_Re() : base(PROTOCOL_TYPE)
		{
			retcode	=	0;
			team_id	=	0;
			leaver_id	=	0;
			new_leader_id	=	0;
			reason	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamLeave_Re() 
			{
				retcode 	= 	retcode 	,
				team_id 	= 	team_id 	,
				leaver_id 	= 	leaver_id 	,
				new_leader_id 	= 	new_leader_id 	,
				reason 	= 	reason 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// team_id, leaver_id and new_leader_id are three consecutive longs. Their relative
			// order is the only thing that tells them apart on the wire.
			os.marshal(retcode);
			os.marshal(team_id);
			os.marshal(leaver_id);
			os.marshal(new_leader_id);
			os.marshal(reason);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			// The sequence here mirrors marshal above; change both together or not at all.
			os.unmarshal(ref retcode);
			os.unmarshal(ref team_id);
			os.unmarshal(ref leaver_id);
			os.unmarshal(ref new_leader_id);
			os.unmarshal(ref reason);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Accepts sizes up to 128; 129 is rejected.
			return size < 0 || size <= 128;
		}
	}
}
