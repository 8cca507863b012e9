/*
 * Sets up the type 606 Rpc, which pairs a TeamInviteRqstReq argument with a TeamInviteRqstRes
 * result.
 */
using GNET.Common;

namespace GNET.IO
{
/*
	TeamInviteRqst
*/
	internal class TeamInviteRqst : Rpc
	{
		public const int PROTOCOL_TYPE = 606;

		public TeamInviteRqst()
		{
			type	= PROTOCOL_TYPE;
			argument = new GNET.Rpcdata.TeamInviteRqstReq();
			result = new GNET.Rpcdata.TeamInviteRqstRes(); 

		}

		public override object Clone()
		{
			// The constructor makes a new pair, but the initializer then replaces it with clones
			// of this instance's argument and result.
			return new TeamInviteRqst() 
			{
				argument = (GNET.Common.MarshalData)argument.Clone(),
				result = (GNET.Common.MarshalData)result.Clone() 
			};
		}
	}

}
