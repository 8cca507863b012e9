/*
 * Serializes the reply with retcode, src_roleid, dst_roleid and uclient_sid. marshal writes and
 * unmarshal reads them in that order, Clone copies each value, and sizes up to 128 pass
 * SizePolicy.
 */
using GNET.Common;

namespace GNET
{
   public class DelTempFriend_Re : Protocol
	{
		public const int PROTOCOL_TYPE = 824;

		public int retcode;
		public long src_roleid;
		public long dst_roleid;
		public uint uclient_sid;

		public DelTempFriend_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			src_roleid = 0;
			dst_roleid = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new DelTempFriend_Re
			{
				retcode = retcode,
				src_roleid = src_roleid,
				dst_roleid = dst_roleid,
				uclient_sid = uclient_sid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(src_roleid);
			os.marshal(dst_roleid);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			// retcode is read before the ids, mirroring the order in marshal.
			os.unmarshal(ref retcode);
			os.unmarshal(ref src_roleid);
			os.unmarshal(ref dst_roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is inclusive: a size of 128 passes and 129 fails.
			return size <= (128);
		}
	}
}
