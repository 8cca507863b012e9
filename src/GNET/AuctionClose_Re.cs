/*
 * Replies to AuctionClose as protocol 1019 with a ushort retcode, the requester's ids, the auction
 * id and a ushort mail_id. All fields are scalars, so Clone is a field-by-field copy, and the 128
 * limit applies.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionClose_Re : Protocol
	{
		///<summary>
		///返回码
		///</summary>
		public ushort retcode; 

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

		///<summary>
		///邮件id
		///</summary>
		public ushort mail_id; 

		public const int PROTOCOL_TYPE = 1019;

		public AuctionClose_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			auction_id = 0;
			// mail_id is a ushort, so ids range from 0 to 65535; zero is the default when it is
			// not set.
			mail_id = 0;
		}

		public override object Clone()
		{
			return new AuctionClose_Re() {
				retcode = retcode,
				roleid = roleid,
				uclient_sid = uclient_sid,
				auction_id = auction_id,
				mail_id = mail_id
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(auction_id);
			// mail_id is written last, and unmarshal reads it last as well.
			os.marshal(mail_id);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref auction_id);
			os.unmarshal(ref mail_id);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= 128;
		}
	}
}
