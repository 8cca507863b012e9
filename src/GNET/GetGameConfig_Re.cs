/*
 * Defines message type 89, a reply holding result, roleid, a game_config byte buffer and
 * uclient_sid, and it has the largest size limit of these messages.
 */
using GNET.Common;

namespace GNET
{
    public class GetGameConfig_Re : Protocol
	{
		public int result;
		public long roleid;
		public GNET.Common.OctetsStreamLE game_config;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 89;

		public GetGameConfig_Re() : base(PROTOCOL_TYPE)
		{
			result = 0;
			roleid = 0L;
			game_config = new GNET.Common.OctetsStreamLE();
			uclient_sid = 0u;
		}

		public override object Clone()
		{
			GetGameConfig_Re temp = new GetGameConfig_Re();
			temp.result = result;
			temp.roleid = roleid;
			temp.game_config = (GNET.Common.OctetsStreamLE)game_config.Clone();
			temp.uclient_sid = uclient_sid;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(result);
			os.marshal(roleid);
			// The cast makes the call use the Octets overload, so game_config is encoded as an
			// Octets value, and unmarshal uses the same cast so both sides stay symmetric.
			os.marshal((GNET.Common.Octets)game_config);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref result);
			os.unmarshal(ref roleid);
			os.unmarshal((GNET.Common.Octets)game_config);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is 1024000, so a config buffer close to that size is still accepted.
			return size <= 1024000;
		}
	}
}
