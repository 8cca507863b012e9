/*
 * Defines message type 985, a reply that holds retcode, roleid, uclient_sid, act_type and
 * remain_time as five scalar fields.
 */
using GNET.Common;

namespace GNET
{
    public class GetLeagueActivityCfg_Re : Protocol
	{
		public int retcode;
		public long roleid;
		public uint uclient_sid;
		public uint act_type;
		public int remain_time;
		public const int PROTOCOL_TYPE = 985;

		public GetLeagueActivityCfg_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0L;
			uclient_sid = 0u;
			act_type = 0u;
			remain_time = 0;
		}

		public override object Clone()
		{
			GetLeagueActivityCfg_Re temp = new GetLeagueActivityCfg_Re();
			temp.retcode = retcode;
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			temp.act_type = act_type;
			temp.remain_time = remain_time;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// retcode leads the encoding here, while GetLeagueActivityCfg starts with roleid, so
			// each side must read in its own type's order.
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(act_type);
			os.marshal(remain_time);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref act_type);
			os.unmarshal(ref remain_time);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 1024 are accepted.
			return size <= 1024;
		}
	}
}
