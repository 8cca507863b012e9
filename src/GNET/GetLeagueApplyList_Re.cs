/*
 * Defines message type 940, a paged reply with retcode, roleid, uclient_sid, page_num, page_total
 * and a vector of LeagueApplyInfo entries placed last on the wire.
 */
using GNET.Common;

namespace GNET
{
    public class GetLeagueApplyList_Re : Protocol
	{
		/// <summary>
		/// Declared as uint, unlike the int retcode in most replies here, so the uint overloads
		/// encode it.
		/// </summary>
		public uint retcode;
		public long roleid;
		public uint uclient_sid;
		public uint page_num;
		public uint page_total;
		public GNET.Common.RpcDataVector<GNET.Rpcdata.LeagueApplyInfo> applyinfos;
		public const int PROTOCOL_TYPE = 940;

		public GetLeagueApplyList_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0u;
			roleid = 0L;
			uclient_sid = 0u;
			page_num = 0u;
			page_total = 0u;
			// Allocated here because unmarshal fills applyinfos in place without ref.
			applyinfos = new GNET.Common.RpcDataVector<GNET.Rpcdata.LeagueApplyInfo>();
		}

		public override object Clone()
		{
			GetLeagueApplyList_Re temp = new GetLeagueApplyList_Re();
			temp.retcode = retcode;
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			temp.page_num = page_num;
			temp.page_total = page_total;
			temp.applyinfos = (GNET.Common.RpcDataVector<GNET.Rpcdata.LeagueApplyInfo>)applyinfos.Clone();
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(page_num);
			os.marshal(page_total);
			os.marshal(applyinfos);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref page_num);
			os.unmarshal(ref page_total);
			os.unmarshal(applyinfos);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is 1024 for the whole reply, including the list, compared with 102400 for
			// the basic info list reply.
			return size <= 1024;
		}
    }
}
