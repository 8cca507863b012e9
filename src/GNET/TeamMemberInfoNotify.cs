/*
 * Type 622 message carrying a team id, a vector of TeamMemberInfo records and a session id. The
 * vector is marshalled as one nested value between the two scalars. At 10240, its size cap is the
 * largest among the Team messages here.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamMemberInfoNotify
*/
	public class TeamMemberInfoNotify : Protocol
	{
		public const int PROTOCOL_TYPE = 622;

		public	long	team_id; 	//队伍id
		public	GNET.Common.RpcDataVector<GNET.Rpcdata.TeamMemberInfo>	infos; 	//成员信息，只发变化了的，服务器负责检查变化
		public	uint	uclient_sid; 	//客户端会话id

		public TeamMemberInfoNotify() : base(PROTOCOL_TYPE)
		{
			team_id	=	0;
			// unmarshal reads into this existing vector without ref, so it must be allocated
			// before any read.
			infos	=	new GNET.Common.RpcDataVector<GNET.Rpcdata.TeamMemberInfo>();
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamMemberInfoNotify() 
			{
				team_id 	= 	team_id 	,
				infos 	= 	(GNET.Common.RpcDataVector<GNET.Rpcdata.TeamMemberInfo>)infos.Clone() 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(team_id);
			os.marshal(infos);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref team_id);
			// Fills the vector created in the constructor, in the position marshal gave it.
			os.unmarshal(infos);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Accepts sizes up to 10240; 10241 fails.
			return size < 0 || size <= 10240;
		}
	}
}
