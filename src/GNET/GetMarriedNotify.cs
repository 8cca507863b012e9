/*
 * Declares an RPC message with type code 884 whose argument and result are the married-notify
 * request and response payloads.
 */
using GNET.Rpcdata;
using GNET.Common;

namespace GNET
{
	namespace IO
	{
		internal class GetMarriedNotify : Rpc
		{
			public const int PROTOCOL_TYPE = 884;

			public GetMarriedNotify() : base()
			{
				type = PROTOCOL_TYPE;
				argument = new GNET.Rpcdata.GetMarriedNotifyReq();
				result = new GNET.Rpcdata.GetMarriedNotifyRes();
			}

			public override object Clone()
			{
				GetMarriedNotify o = new GetMarriedNotify();
				// The payloads the constructor created are replaced with clones of this instance's
				// argument and result.
				o.argument = (MarshalData)argument.Clone();
				o.result = (MarshalData)result.Clone();
				return o;
			}

		}
	}
}
