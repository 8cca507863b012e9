/*
 * Defines message type 852, a request with roleid, tid, pageid and uclient_sid, encoded as four
 * fields in declaration order.
 */
using GNET.Common;

namespace GNET
{
    public class GetIntimeTop : Protocol
	{
		public long roleid;
		public int tid;
		public int pageid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 852;

		public GetIntimeTop() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			tid = 0;
			pageid = 0;
			uclient_sid = 0u;
		}

		public override object Clone()
		{
			GetIntimeTop temp = new GetIntimeTop();
			temp.roleid = roleid;
			temp.tid = tid;
			temp.pageid = pageid;
			temp.uclient_sid = uclient_sid;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// The order roleid, tid, pageid, uclient_sid must stay identical in unmarshal.
			os.marshal(roleid);
			os.marshal(tid);
			os.marshal(pageid);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref tid);
			os.unmarshal(ref pageid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 128 are accepted.
			return size <= 128;
		}
	}
}
