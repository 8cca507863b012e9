/*
 * Type 630 message listing instance template ids in an IntVector, alongside team and role ids, a
 * cost and a session id. The vector is marshalled as one nested value in the middle of the field
 * sequence. The size cap is 256.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamNotifyResetInstanceTimes
*/
	public class TeamNotifyResetInstanceTimes : Protocol
	{
		public const int PROTOCOL_TYPE = 630;

		public	long	team_id; 	//队伍号
		public	long	roleid; 	//某人
		public	IntVector	tids; 	//副本{模板}
		public	int	cost; 	//花费
		public	uint	uclient_sid; 	//客户端会话id

		public TeamNotifyResetInstanceTimes() : base(PROTOCOL_TYPE)
		{
			team_id	=	0;
			roleid	=	0;
			// Must be allocated here because unmarshal fills tids in place, without ref.
			tids	=	new IntVector();
			cost	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamNotifyResetInstanceTimes() 
			{
				team_id 	= 	team_id 	,
				roleid 	= 	roleid 	,
				tids 	= 	(IntVector)tids.Clone() 	,
				cost 	= 	cost 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(team_id);
			os.marshal(roleid);
			// cost and uclient_sid come after the vector. Their position depends on the vector's
			// encoding on both sides.
			os.marshal(tids);
			os.marshal(cost);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref team_id);
			os.unmarshal(ref roleid);
			os.unmarshal(tids);
			os.unmarshal(ref cost);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 256 pass, and the number of tids is bounded only by that total.
			return size < 0 || size <= 256;
		}
	}
}
