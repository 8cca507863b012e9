/*
 * Serializes a request with src_roleid, dst_roleid and uclient_sid, written and read in that
 * order. SizePolicy accepts sizes up to 256.
 */
using GNET.Common;

namespace GNET
{
   public class DelFriend : Protocol
	{
		public const int PROTOCOL_TYPE = 805;

		public long src_roleid;
		public long dst_roleid;
		public uint uclient_sid;

		public DelFriend() : base(PROTOCOL_TYPE)
		{
			src_roleid = 0;
			dst_roleid = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new DelFriend
			{
				src_roleid = src_roleid,
				dst_roleid = dst_roleid,
				uclient_sid = uclient_sid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// src_roleid must stay ahead of dst_roleid. Both are long, so a mismatch with
			// unmarshal would swap them without any error.
			os.marshal(src_roleid);
			os.marshal(dst_roleid);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref src_roleid);
			os.unmarshal(ref dst_roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= (256);
		}
	}
}
