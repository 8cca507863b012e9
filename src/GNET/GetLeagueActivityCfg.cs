/*
 * Defines message type 984, which carries roleid, uclient_sid and act_type, and unlike
 * GetLeagueActivity its type field is a uint.
 */
using GNET.Common;

namespace GNET
{
    public class GetLeagueActivityCfg : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		public uint act_type;
		public const int PROTOCOL_TYPE = 984;

		public GetLeagueActivityCfg() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = 0u;
			act_type = 0u;
		}

		public override object Clone()
		{
			GetLeagueActivityCfg temp = new GetLeagueActivityCfg();
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			temp.act_type = act_type;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(act_type);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref act_type);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is 1024, the same as the reply type 985.
			return size <= 1024;
		}
	}
}
