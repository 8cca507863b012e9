/*
 * Defines message type 938, a paged reply with roleid, uclient_sid, page_num, page_total and a
 * vector of LeagueBasicInfo entries. Unlike GetLeagueApplyList_Re, it carries no retcode, so the
 * encoding starts with roleid.
 */
using GNET.Common;

namespace GNET
{
    public class GetLeagueBasicInfoList_Re : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		public uint page_num;
		public uint page_total;
		public GNET.Common.RpcDataVector<GNET.Rpcdata.LeagueBasicInfo> leagues;
		public const int PROTOCOL_TYPE = 938;

		public GetLeagueBasicInfoList_Re() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = 0u;
			page_num = 0u;
			page_total = 0u;
			// This must exist before unmarshal, which fills it in place.
			leagues = new GNET.Common.RpcDataVector<GNET.Rpcdata.LeagueBasicInfo>();
		}

		public override object Clone()
		{
			GetLeagueBasicInfoList_Re temp = new GetLeagueBasicInfoList_Re();
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			temp.page_num = page_num;
			temp.page_total = page_total;
			temp.leagues = (GNET.Common.RpcDataVector<GNET.Rpcdata.LeagueBasicInfo>)leagues.Clone();
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(page_num);
			os.marshal(page_total);
			os.marshal(leagues);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref page_num);
			os.unmarshal(ref page_total);
			os.unmarshal(leagues);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 102400 are accepted.
			return size <= 102400;
		}
	}
}
