/*
 * Serializes a request with src_roleid, dst_roleid and uclient_sid, written and read in that
 * order. SizePolicy accepts sizes up to 128.
 */
using GNET.Common;

namespace GNET
{
   public class DelFromBlackList : Protocol
	{
		public const int PROTOCOL_TYPE = 817;

		public long src_roleid;
		public long dst_roleid;
		public uint uclient_sid;

		public DelFromBlackList() : base(PROTOCOL_TYPE)
		{
			src_roleid = 0;
			dst_roleid = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new DelFromBlackList
			{
				src_roleid = src_roleid,
				dst_roleid = dst_roleid,
				uclient_sid = uclient_sid
			};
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
			// The two role ids have the same type and are read by position only, so this order
			// must match marshal exactly.
			os.unmarshal(ref src_roleid);
			os.unmarshal(ref dst_roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= (128);
		}
	}
}
