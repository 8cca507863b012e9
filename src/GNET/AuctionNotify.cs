/*
 * Sends a two-field notification as protocol 1039, addressing a player by role id and client sid
 * with nothing else attached. The codec methods write and read the two ids in the same order.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionNotify : Protocol
	{
		///<summary>
		///玩家标识(role_id)
		///</summary>
		public long roleid; 

		///<summary>
		///玩家客户端 sid
		///</summary>
		public uint uclient_sid; 

		public const int PROTOCOL_TYPE = 1039;

		public AuctionNotify() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new AuctionNotify() {
				roleid = roleid,
				uclient_sid = uclient_sid
			};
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
			// The limit is inclusive: 128 is accepted and 129 is rejected.
			return size <= 128;
		}
	}
}
