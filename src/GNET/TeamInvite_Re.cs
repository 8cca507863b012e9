/*
 * Type 604 reply carrying an int result code, the invited role's id and a session id. The fields
 * are marshalled in declaration order and read back in that same order. Sizes up to 128 are
 * accepted.
 */
using GNET.Common;

namespace GNET
{
/*
	TeamInvite_Re
*/
	public class TeamInvite_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 604;

		public	int	retcode; 	//操作结果
		public	long	invitee_id; 	//被邀请人
		public	uint	uclient_sid; 	//客户端会话id

		public TeamInvite_Re() : base(PROTOCOL_TYPE)
		{
			retcode	=	0;
			invitee_id	=	0;
			uclient_sid	=	0;
		}

		public override object Clone()
		{
			return new TeamInvite_Re() 
			{
				retcode 	= 	retcode 	,
				invitee_id 	= 	invitee_id 	,
				uclient_sid 	= 	uclient_sid 	};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// Must stay in step with unmarshal's order: retcode, then invitee_id, then
			// uclient_sid.
			os.marshal(retcode);
			os.marshal(invitee_id);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref invitee_id);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// A size of 128 passes and 129 fails.
			return size < 0 || size <= 128;
		}
	}
}
