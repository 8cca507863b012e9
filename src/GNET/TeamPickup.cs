/*
 * Type 624 message reporting a team id, a role id, an item template id, a count and a session id.
 * The five fields share one marshal and unmarshal order. Sizes up to 1024 are accepted.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamPickup
*/
	public class TeamPickup : Protocol
	{
		public const int PROTOCOL_TYPE = 624;

		public	long	team_id; 	//队伍id
		public	long	roleid; 	//谁
		public	int	item_tid; 	//捡拾的物品模板id
		/// <summary>
		/// count is uint, so it cannot carry a negative value.
		/// </summary>
		public	uint	count; 	//捡拾的物品的数量
		public	uint	uclient_sid; 	//客户端会话id

		public TeamPickup() : base(PROTOCOL_TYPE)
		{
			team_id	=	0;
			roleid	=	0;
			item_tid	=	0;
			count	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamPickup() 
			{
				team_id 	= 	team_id 	,
				roleid 	= 	roleid 	,
				item_tid 	= 	item_tid 	,
				count 	= 	count 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(team_id);
			os.marshal(roleid);
			// item_tid is written as int, then count as uint. Each uses the overload for its own
			// type.
			os.marshal(item_tid);
			os.marshal(count);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref team_id);
			os.unmarshal(ref roleid);
			os.unmarshal(ref item_tid);
			os.unmarshal(ref count);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The cap is 1024; 1025 fails.
			return size < 0 || size <= 1024;
		}
	}
}
