/*
 * Requests a re-listing as protocol 1031, naming a mail by ushort id along with uint item id,
 * count and price. All six fields are scalars, so Clone copies them directly and the codec methods
 * write and read them in declaration order.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionReOpen : Protocol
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
		///邮件id
		///</summary>
		public ushort mail_id; 

		///<summary>
		///道具id
		///</summary>
		public uint item_id; 

		///<summary>
		///道具个数
		///</summary>
		public uint item_count; 

		///<summary>
		///售价
		///</summary>
		public uint price; 

		public const int PROTOCOL_TYPE = 1031;

		public AuctionReOpen() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
			mail_id = 0;
			item_id = 0;
			item_count = 0;
			price = 0;
		}

		public override object Clone()
		{
			return new AuctionReOpen() {
				roleid = roleid,
				uclient_sid = uclient_sid,
				mail_id = mail_id,
				item_id = item_id,
				item_count = item_count,
				price = price
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(mail_id);
			os.marshal(item_id);
			os.marshal(item_count);
			// item_count and price are uint, so each ranges from 0 to 4294967295, and no bounds
			// are checked in this class.
			os.marshal(price);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref mail_id);
			os.unmarshal(ref item_id);
			os.unmarshal(ref item_count);
			os.unmarshal(ref price);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is 256, double that of the ids-only requests, to fit the four extra
			// scalars.
			return size <= 256;
		}
	}
}
