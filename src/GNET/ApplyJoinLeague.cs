/*
 * Carries a request to join a league as protocol 912, with role id, client sid and league id.
 * Marshal and unmarshal write and read these three fields in one shared order, and SizePolicy caps
 * the message at 128.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class ApplyJoinLeague : Protocol
	{
		///<summary>
		///玩家标识(role_id)
		///</summary>
		public long roleid; 

		///<summary>
		///玩家客户端 sid
		///</summary>
		public uint uclient_sid; 

		///<summary>
		///联盟ID(League ID)
		///</summary>
		public long league_id; 

		public const int PROTOCOL_TYPE = 912;

		public ApplyJoinLeague() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
			league_id = 0;
		}

		public override object Clone()
		{
			return new ApplyJoinLeague() {
				roleid = roleid,
				uclient_sid = uclient_sid,
				league_id = league_id
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// The write order is roleid, uclient_sid, league_id, and unmarshal reads in the same
			// order; if the two disagree, every later field is misread.
			os.marshal(roleid);
			os.marshal(uclient_sid);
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
			return size <= 128;
		}
	}
}
