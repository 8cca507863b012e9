using GNET.Common;

namespace GNET.IO
{
/*
	TeamApplyRqst
*/
	internal class TeamApplyRqst : Rpc
	{
		public const int PROTOCOL_TYPE = 605;

		public TeamApplyRqst()
		{
			type	= PROTOCOL_TYPE;
			argument = new GNET.Rpcdata.TeamApplyRqstReq();
			result = new GNET.Rpcdata.TeamApplyRqstRes(); 

		}

		public override object Clone()
		{
			// Builds a fresh instance and then overwrites the constructor's new argument and
			// result with clones of this one's.
			return new TeamApplyRqst() 
			{
				argument = (GNET.Common.MarshalData)argument.Clone(),
				result = (GNET.Common.MarshalData)result.Clone() 
			};
		}
	}

}
