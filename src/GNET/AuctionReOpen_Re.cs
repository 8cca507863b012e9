/*
 * Replies to AuctionReOpen as protocol 1038 with a retcode, the requester's ids and the mail id,
 * then an AuctionDetail. The detail is the only reference field, so it alone is created in the
 * constructor and copied through Clone.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionReOpen_Re : Protocol
	{
		///<summary>
		///错误码 非0为寄售失败
		///</summary>
		public uint retcode; 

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
		///上架竞拍详细信息
		///</summary>
		public GNET.Rpcdata.AuctionDetail auction_detail; 

		public const int PROTOCOL_TYPE = 1038;

		public AuctionReOpen_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			mail_id = 0;
			auction_detail = new GNET.Rpcdata.AuctionDetail();
		}

		public override object Clone()
		{
			return new AuctionReOpen_Re() {
				retcode = retcode,
				roleid = roleid,
				uclient_sid = uclient_sid,
				mail_id = mail_id,
				auction_detail = (GNET.Rpcdata.AuctionDetail)auction_detail.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			// mail_id sits between the ids and the detail, matching the read order in unmarshal.
			os.marshal(mail_id);
			os.marshal(auction_detail);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref mail_id);
			os.unmarshal(auction_detail);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// This is the same 1024 limit as AuctionOpen_Re, which also carries one detail.
			return size <= 1024;
		}
	}
}
