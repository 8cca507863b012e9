/*
 * Defines message type 947, a paged reply with roleid, uclient_sid, page, page_total and a vector
 * of LeagueMemberInfo entries written last.
 */
using GNET.Common;

namespace GNET
{
    public class GetLeagueMemberInfo_Re : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		public uint page;
		public uint page_total;
		public GNET.Common.RpcDataVector<GNET.Rpcdata.LeagueMemberInfo> members;
		public const int PROTOCOL_TYPE = 947;

		public GetLeagueMemberInfo_Re() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = 0u;
			page = 0u;
			page_total = 0u;
			// Allocated here because unmarshal fills members in place without ref.
			members = new GNET.Common.RpcDataVector<GNET.Rpcdata.LeagueMemberInfo>();
		}

		public override object Clone()
		{
			GetLeagueMemberInfo_Re temp = new GetLeagueMemberInfo_Re();
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			temp.page = page;
			temp.page_total = page_total;
			// Assigns the result of members.Clone instead of sharing the reference.
			temp.members = (GNET.Common.RpcDataVector<GNET.Rpcdata.LeagueMemberInfo>)members.Clone();
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(page);
			os.marshal(page_total);
			os.marshal(members);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref page);
			os.unmarshal(ref page_total);
			os.unmarshal(members);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 40960 are accepted.
			return size <= 40960;
		}
    }
}
