/*
 * Type 610 message adding one TeamMember to a team id, with a session id. The nested member is
 * serialized by its own marshalling between the two plain fields. Sizes up to 512 are allowed.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamJoinMember
*/
	public class TeamJoinMember : Protocol
	{
		public const int PROTOCOL_TYPE = 610;

		public	long	team_id; 	//队伍id
		public	GNET.Rpcdata.TeamMember	member; 	//新入队的成员
		public	uint	uclient_sid; 	//客户端会话id

		public TeamJoinMember() : base(PROTOCOL_TYPE)
		{
			team_id	=	0;
			// Allocated here because unmarshal receives member without ref and can only fill the
			// existing object; with a null field there would be nothing to read into.
			member	=	new GNET.Rpcdata.TeamMember();
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamJoinMember() 
			{
				team_id 	= 	team_id 	,
				member 	= 	(GNET.Rpcdata.TeamMember)member.Clone() 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(team_id);
			os.marshal(member);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref team_id);
			// Reads into the existing member instance, in the same place marshal wrote it.
			os.unmarshal(member);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size < 0 || size <= 512;
		}
	}
}
