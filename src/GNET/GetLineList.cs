/*
 * Defines message type 33, whose only field is roleid, and unlike the other requests here it has
 * no uclient_sid.
 */
using GNET.Common;

namespace GNET
{
    public class GetLineList : Protocol
	{
		public long roleid;
		public const int PROTOCOL_TYPE = 33;

		public GetLineList() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
		}

		public override object Clone()
		{
			GetLineList temp = new GetLineList();
			temp.roleid = roleid;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 64 are accepted.
			return size <= 64;
		}
	}
}
