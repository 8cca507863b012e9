/*
 * Requests a bid on one auction as protocol 1006, sending the bidder's role id and client sid with
 * a uint auction_id. Marshal and unmarshal use one shared field order.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionBid : Protocol
	{
		///<summary>
		///玩家id
		///</summary>
		public long roleid; 

		///<summary>
		///玩家客户端sid
		///</summary>
		public uint uclient_sid; 

		///<summary>
		///竞拍id
		///</summary>
		public uint auction_id; 

		public const int PROTOCOL_TYPE = 1006;

		public AuctionBid() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
			// All fields start at zero, so an unfilled instance serializes auction_id as 0.
			auction_id = 0;
		}

		public override object Clone()
		{
			return new AuctionBid() {
				roleid = roleid,
				uclient_sid = uclient_sid,
				auction_id = auction_id
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(auction_id);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref auction_id);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= 128;
		}
	}
}
