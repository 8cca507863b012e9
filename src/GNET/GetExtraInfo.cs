/*
 * Defines message type 825, which holds a source and a destination role id plus uclient_sid,
 * written and read as three fields in one fixed order.
 */
using GNET.Common;

namespace GNET
{
    public class GetExtraInfo : Protocol
	{
		public long src_roleid;
		public long dst_roleid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 825;

		public GetExtraInfo() : base(PROTOCOL_TYPE)
		{
			src_roleid = 0L;
			dst_roleid = 0L;
			uclient_sid = 0u;
		}

		public override object Clone()
		{
			GetExtraInfo temp = new GetExtraInfo();
			temp.src_roleid = src_roleid;
			temp.dst_roleid = dst_roleid;
			temp.uclient_sid = uclient_sid;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(src_roleid);
			os.marshal(dst_roleid);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			// Reads in the same order that marshal writes: src_roleid, dst_roleid, then
			// uclient_sid.
			os.unmarshal(ref src_roleid);
			os.unmarshal(ref dst_roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is 128, and any larger size is rejected.
			return size <= 128;
		}
	}
}
