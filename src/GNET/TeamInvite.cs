/*
 * Type 603 message carrying two role ids and no session id, unlike its _Re reply. marshal and
 * unmarshal handle the two longs in the same order.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamInvite
*/
	public class TeamInvite : Protocol
	{
		public const int PROTOCOL_TYPE = 603;

		public	long	inviter_id; 	//邀请人的id
		public	long	invitee_id; 	//被邀请人的id

		public TeamInvite() : base(PROTOCOL_TYPE)
		{
			inviter_id	=	0;
			invitee_id	=	0;
		}

		public override object Clone()
		{
			return new TeamInvite() 
			{
				inviter_id 	= 	inviter_id 	,
				invitee_id 	= 	invitee_id 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// inviter_id precedes invitee_id on the wire. Both are long, so swapping them would go
			// unnoticed while reversing the roles.
			os.marshal(inviter_id);
			os.marshal(invitee_id);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref inviter_id);
			os.unmarshal(ref invitee_id);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Accepts sizes up to 128.
			return size < 0 || size <= 128;
		}
	}
}
