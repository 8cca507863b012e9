/*
 * Defines message type 946, a paged request with roleid, uclient_sid and page, encoded in that
 * order.
 */
using GNET.Common;

namespace GNET
{
    /// <summary>
    /// 领取王国成员信息
    /// </summary>
    public class GetLeagueMemberInfo : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// This is named page rather than page_num, and the reply type 947 has a field with the
		/// same name.
		/// </summary>
		public uint page;
		public const int PROTOCOL_TYPE = 946;

		public GetLeagueMemberInfo() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = 0u;
			page = 0u;
		}

		public override object Clone()
		{
			GetLeagueMemberInfo temp = new GetLeagueMemberInfo();
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			temp.page = page;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(page);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref page);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 128 are accepted.
			return size <= 128;
		}
	}
}
