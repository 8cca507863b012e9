/*
 * Replies to the league join request as protocol 913: a retcode followed by the request's roleid,
 * uclient_sid and league_id. The layout is the request's with retcode in front, and both codec
 * methods keep that order.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class ApplyJoinLeague_Re : Protocol
	{
		///<summary>
		///error code
		///</summary>
		public uint retcode; 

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

		public const int PROTOCOL_TYPE = 913;

		public ApplyJoinLeague_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			league_id = 0;
		}

		public override object Clone()
		{
			return new ApplyJoinLeague_Re() {
				retcode = retcode,
				roleid = roleid,
				uclient_sid = uclient_sid,
				league_id = league_id
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			// retcode is written first, so unmarshal must also read it before the role id.
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(league_id);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref league_id);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is inclusive: a size of 128 passes and 129 fails.
			return size <= 128;
		}
	}
}
