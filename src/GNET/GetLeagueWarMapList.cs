/*
 * Defines message type 986, a request that carries only roleid and uclient_sid, encoded in that
 * order.
 */
using GNET.Common;

namespace GNET
{
    /// <summary>
    /// 获取王国战地图列表
    /// </summary>
    public class GetLeagueWarMapList : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		public const int PROTOCOL_TYPE = 986;

		public GetLeagueWarMapList() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = 0u;
		}

		public override object Clone()
		{
			GetLeagueWarMapList temp = new GetLeagueWarMapList();
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 64 are accepted, and these two fields are all the body holds.
			return size <= 64;
		}
	}
}
