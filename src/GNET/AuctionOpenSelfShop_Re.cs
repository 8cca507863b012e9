/*
 * Replies as protocol 1026 with the most fields of any message here: a uint retcode, the
 * requester's ids, a vector of AuctionDetail records, a vector of Mail records and a one-byte
 * unlock flag. The constructor creates both vectors, Clone copies each separately, and unmarshal
 * fills them in place. Because the flag comes after both vectors, a reader must consume every
 * detail and mail before reaching it.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionOpenSelfShop_Re : Protocol
	{
		///<summary>
		///错误码, 0 为成功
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
		///寄售的宝箱信息
		///</summary>
		public GNET.Common.RpcDataVector<GNET.Rpcdata.AuctionDetail> auction_details; 

		///<summary>
		///回库的宝箱郵件
		///</summary>
		public GNET.Common.RpcDataVector<GNET.Rpcdata.Mail> auction_mails; 

		///<summary>
		///玩家宝箱栏是否已经解锁
		///</summary>
		public byte auction_bar_unlocked; 

		public const int PROTOCOL_TYPE = 1026;

		public AuctionOpenSelfShop_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			auction_details = new GNET.Common.RpcDataVector<GNET.Rpcdata.AuctionDetail>();
			auction_mails = new GNET.Common.RpcDataVector<GNET.Rpcdata.Mail>();
			// The flag is stored as a byte rather than a bool, with 0 as the default.
			auction_bar_unlocked = 0;
		}

		public override object Clone()
		{
			return new AuctionOpenSelfShop_Re() {
				retcode = retcode,
				roleid = roleid,
				uclient_sid = uclient_sid,
				auction_details = (GNET.Common.RpcDataVector<GNET.Rpcdata.AuctionDetail>)auction_details.Clone(),
				auction_mails = (GNET.Common.RpcDataVector<GNET.Rpcdata.Mail>)auction_mails.Clone(),
				auction_bar_unlocked = auction_bar_unlocked
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(auction_details);
			os.marshal(auction_mails);
			// The flag is written last, and unmarshal reads it last through the ref overload.
			os.marshal(auction_bar_unlocked);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(auction_details);
			os.unmarshal(auction_mails);
			os.unmarshal(ref auction_bar_unlocked);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// Both vectors share the single 102400 ceiling.
			return size <= 102400;
		}
	}
}
