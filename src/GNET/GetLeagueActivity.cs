/*
 * Defines message type 980, a request with roleid, uclient_sid and a single-byte activity_type,
 * encoded in that order.
 */
using GNET.Common;

namespace GNET
{
    /// <summary>
    /// 领取王国活动地图线路信息
    /// </summary>
    public class GetLeagueActivity : Protocol
	{
		public long roleid;
		public uint uclient_sid;
		/// <summary>
		/// This is a byte, so only values 0 to 255 fit, and the reply uses the same byte type.
		/// </summary>
		public byte activity_type;
		public const int PROTOCOL_TYPE = 980;

		public GetLeagueActivity() : base(PROTOCOL_TYPE)
		{
			roleid = 0L;
			uclient_sid = 0u;
			activity_type = 0;
		}

		public override object Clone()
		{
			GetLeagueActivity temp = new GetLeagueActivity();
			temp.roleid = roleid;
			temp.uclient_sid = uclient_sid;
			temp.activity_type = activity_type;
			return temp;
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(activity_type);
			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref activity_type);
			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Sizes up to 64 are accepted.
			return size <= 64;
		}
	}
}
