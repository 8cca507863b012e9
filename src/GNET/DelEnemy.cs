/*
 * Serializes a request naming two roles, src_roleid and dst_roleid, plus uclient_sid. marshal and
 * unmarshal use that order, and SizePolicy accepts sizes up to 128.
 */
using GNET.Common;

namespace GNET
{
   public class DelEnemy : Protocol
	{
		public const int PROTOCOL_TYPE = 820;

		public long src_roleid;
		public long dst_roleid;
		public uint uclient_sid;

		public DelEnemy() : base(PROTOCOL_TYPE)
		{
			src_roleid = 0;
			dst_roleid = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new DelEnemy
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
			// The two role ids share a type, so swapping their order in only one method would
			// raise no error but would silently exchange them.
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
