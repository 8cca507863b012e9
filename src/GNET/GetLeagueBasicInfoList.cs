/*
 * Defines message type 937, a paged request with roleid, uclient_sid and page_num. Its layout
 * matches GetLeagueApplyList field for field, and only the type number differs.
 */
using GNET.Common;

namespace GNET
{
    /// <summary>
    /// 拉取王国基本信息列表
    /// </summary>
    public class GetLeagueBasicInfoList : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		public uint page_num;
		public const int PROTOCOL_TYPE = 937;

		public GetLeagueBasicInfoList() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = 0u;
			page_num = 0u;
		}

		public override object Clone()
		{
			GetLeagueBasicInfoList temp = new GetLeagueBasicInfoList();
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			temp.page_num = page_num;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(page_num);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref page_num);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 128 are accepted.
			return size <= 128;
		}
	}
}
