/*
 * Sets up the type 607 Rpc, which pairs a TeamInviteNotifyReq argument with a TeamInviteNotifyRes
 * result.
 */
using GNET.Common;

namespace GNET.IO
{
/*
	TeamInviteNotify
*/
	internal class TeamInviteNotify : Rpc
	{
		public const int PROTOCOL_TYPE = 607;

		public TeamInviteNotify()
		{
			type	= PROTOCOL_TYPE;
			argument = new GNET.Rpcdata.TeamInviteNotifyReq();
			result = new GNET.Rpcdata.TeamInviteNotifyRes(); 

		}

		public override object Clone()
		{
			// The constructor makes a new argument and result, but the initializer replaces both
			// with clones of this instance's pair.
			return new TeamInviteNotify() 
			{
				argument = (GNET.Common.MarshalData)argument.Clone(),
				result = (GNET.Common.MarshalData)result.Clone() 
			};
		}
	}

}
