/*
 * Type 609 message describing a whole team: team id, leader id, a one-byte type, a vector of
 * TeamMember entries and a session id. The member vector is serialized as a single nested value
 * between the scalar fields. Sizes up to 4096 are allowed, which leaves room for the list.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamListNotify
*/
	public class TeamListNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 609;

		public	long	team_id; 	//队伍id
		public	long	leader_id; 	//队长id
		public	byte	team_type; 	//队伍类型
		public	GNET.Common.RpcDataVector<GNET.Rpcdata.TeamMember>	members; 	//队伍成员
		public	uint	uclient_sid; 	//客户端会话id

		public TeamListNotify() : base(PROTOCOL_TYPE)
		{
			team_id	=	0;
			leader_id	=	0;
			team_type	=	0;
			// Created up front because unmarshal fills this vector in place, without ref.
			members	=	new GNET.Common.RpcDataVector<GNET.Rpcdata.TeamMember>();
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamListNotify() 
			{
				team_id 	= 	team_id 	,
				leader_id 	= 	leader_id 	,
				team_type 	= 	team_type 	,
				members 	= 	(GNET.Common.RpcDataVector<GNET.Rpcdata.TeamMember>)members.Clone() 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(team_id);
			os.marshal(leader_id);
			// team_type is a byte, so this uses the byte overload.
			os.marshal(team_type);
			os.marshal(members);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref team_id);
			os.unmarshal(ref leader_id);
			os.unmarshal(ref team_type);
			os.unmarshal(members);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The cap is 4096: for example, 4096 passes and 4097 is refused.
			return size < 0 || size <= 4096;
		}
	}
}
