/*
 * Replies to AuctionGetItem as protocol 1003 with a uint retcode, the requester's ids and a vector
 * of AuctionDetail records. Marshal writes the scalars and then the vector, and unmarshal reads
 * them back in that order into the vector the constructor made.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionGetItem_Re : Protocol
	{
		///<summary>
		///错误码, 0 为成功
		///</summary>
		public uint retcode; 

		///<summary>
		///请求者
		///</summary>
		public long roleid; 

		///<summary>
		///玩家客户端sid
		///</summary>
		public uint uclient_sid; 

		///<summary>
		///竞拍记录
		///</summary>
		public GNET.Common.RpcDataVector<GNET.Rpcdata.AuctionDetail> auction_details; 

		public const int PROTOCOL_TYPE = 1003;

		public AuctionGetItem_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			// The vector is created up front because unmarshal fills it in place instead of
			// assigning a new one.
			auction_details = new GNET.Common.RpcDataVector<GNET.Rpcdata.AuctionDetail>();
		}

		public override object Clone()
		{
			return new AuctionGetItem_Re() {
				retcode = retcode,
				roleid = roleid,
				uclient_sid = uclient_sid,
				auction_details = (GNET.Common.RpcDataVector<GNET.Rpcdata.AuctionDetail>)auction_details.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(auction_details);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(auction_details);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// 102400 is the largest ceiling among these messages, sized for a list of detail
			// records.
			return size <= 102400;
		}
	}
}
