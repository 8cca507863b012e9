/*
 * Defines message type 807, which carries roleid and uclient_sid, encoded in that order.
 */
using GNET.Common;

namespace GNET
{
    public class GetFriends : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 807;

		public GetFriends() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = 0u;
		}

		public override object Clone()
		{
			GetFriends temp = new GetFriends();
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 256 are accepted, and 257 returns false.
			return size <= 256;
		}
	}
}
