/*
 * Defines message type 958, a reply with roleid, uclient_sid and a nested LeagueBriefInfo record,
 * and it carries no retcode.
 */
using GNET.Common;

namespace GNET
{
    public class GetLeagueBriefInfo_Re : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		public GNET.Rpcdata.LeagueBriefInfo league_info;
		public const int PROTOCOL_TYPE = 958;

		public GetLeagueBriefInfo_Re() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = 0u;
			// Created here because unmarshal fills league_info in place and cannot replace a null
			// field.
			league_info = new GNET.Rpcdata.LeagueBriefInfo();
		}

		public override object Clone()
		{
			GetLeagueBriefInfo_Re temp = new GetLeagueBriefInfo_Re();
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			temp.league_info = (GNET.Rpcdata.LeagueBriefInfo)league_info.Clone();
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(league_info);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(league_info);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 512 are accepted.
			return size <= 512;
		}
	}
}
