/*
 * Requests that an auction be taken down as protocol 1018, carrying the role id, auction id, a
 * one-byte reason and the client sid. Here the sid comes last, unlike the sibling messages that
 * send it second, and both codec methods follow this layout.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionClose : Protocol
	{
		///<summary>
		///玩家id
		///</summary>
		public long roleid; 

		///<summary>
		///竞拍id
		///</summary>
		public uint auction_id; 

		///<summary>
		///下架原因
		///</summary>
		public byte reason; 

		///<summary>
		///玩家客户端sid
		///</summary>
		public uint uclient_sid; 

		public const int PROTOCOL_TYPE = 1018;

		public AuctionClose() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			auction_id = 0;
			reason = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new AuctionClose() {
				roleid = roleid,
				auction_id = auction_id,
				reason = reason,
				uclient_sid = uclient_sid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(auction_id);
			// reason is a byte, so only the values 0 to 255 fit.
			os.marshal(reason);
			os.marshal(uclient_sid);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref auction_id);
			os.unmarshal(ref reason);
			os.unmarshal(ref uclient_sid);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= 128;
		}
	}
}
