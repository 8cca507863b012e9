/*
 * Defines message type 873, which carries retcode, two role ids (requestor and target) and
 * uclient_sid, along with a copy method, wire encoding and a size check that override Protocol.
 */
using GNET.Common;

namespace GNET
{
    public class GetEngagedResponse : Protocol
	{
		public int retcode;
		public long requestor;
		public long target;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 873;

		/// <summary>
		/// Passing PROTOCOL_TYPE to the base constructor tags each instance with 873.
		/// </summary>
		public GetEngagedResponse() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			requestor = 0L;
			target = 0L;
			uclient_sid = 0u;
		}

		public override object Clone()
		{
			GetEngagedResponse temp = new GetEngagedResponse();
			temp.retcode = retcode;
			temp.requestor = requestor;
			temp.target = target;
			temp.uclient_sid = uclient_sid;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// The field order here must match unmarshal exactly, because swapping two lines would
			// misread every later value.
			os.marshal(retcode);
			os.marshal(requestor);
			os.marshal(target);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref requestor);
			os.unmarshal(ref target);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 512 inclusive are accepted, so 512 passes and 513 fails.
			return size <= 512;
		}
	}
}
