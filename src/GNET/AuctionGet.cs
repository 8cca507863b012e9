/*
 * Queries a single auction as protocol 1004, sending roleid, uclient_sid and a 64-bit auctionid.
 * Marshal and unmarshal share that order.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionGet : Protocol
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
		public long auctionid; 

		public const int PROTOCOL_TYPE = 1004;

		public AuctionGet() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
			auctionid = 0;
		}

		public override object Clone()
		{
			return new AuctionGet() {
				roleid = roleid,
				uclient_sid = uclient_sid,
				auctionid = auctionid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			// auctionid is a long here and goes through the long overload, unlike the uint
			// auction_id in AuctionBid.
			os.marshal(auctionid);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref auctionid);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= 1024;
		}
	}
}
