/*
 * Defines message type 957, a request with roleid, uclient_sid and league_id, where both ids are
 * long values, encoded in that order.
 */
using GNET.Common;

namespace GNET
{
    /// <summary>
    /// 领取王国简要信息
    /// </summary>
    public class GetLeagueBriefInfo : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		public long league_id;
		public const int PROTOCOL_TYPE = 957;

		public GetLeagueBriefInfo() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = 0u;
			league_id = 0L;
		}

		public override object Clone()
		{
			GetLeagueBriefInfo temp = new GetLeagueBriefInfo();
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			temp.league_id = league_id;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			// league_id is written last, after uclient_sid, and unmarshal reads the same sequence.
			os.marshal(league_id);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref league_id);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 128 are accepted.
			return size <= 128;
		}
	}
}
