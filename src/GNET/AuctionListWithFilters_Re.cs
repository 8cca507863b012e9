/*
 * Replies to a filtered listing as protocol 1014 with a uint retcode, the requester's ids, the
 * begin and total counters, and then a vector of AuctionDetail records. The codec order puts the
 * vector last, so a reader gets the counters before the records they describe.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionListWithFilters_Re : Protocol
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
		///返回响应条目开始记录,-1 没有记录
		///</summary>
		public uint begin; 

		///<summary>
		///返回响应条目总数,返回-1竞拍数量已经达到上限
		///</summary>
		public uint total; 

		///<summary>
		///竞拍记录
		///</summary>
		public GNET.Common.RpcDataVector<GNET.Rpcdata.AuctionDetail> auction_details; 

		public const int PROTOCOL_TYPE = 1014;

		public AuctionListWithFilters_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			// begin and total are uint here, so the -1 markers described on them arrive as
			// 4294967295 (uint.MaxValue). AuctionList_Re declares the same counters as int.
			begin = 0;
			total = 0;
			auction_details = new GNET.Common.RpcDataVector<GNET.Rpcdata.AuctionDetail>();
		}

		public override object Clone()
		{
			return new AuctionListWithFilters_Re() {
				retcode = retcode,
				roleid = roleid,
				uclient_sid = uclient_sid,
				begin = begin,
				total = total,
				auction_details = (GNET.Common.RpcDataVector<GNET.Rpcdata.AuctionDetail>)auction_details.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(begin);
			os.marshal(total);
			// The vector is written last, and its record count drives the size toward the 102400
			// cap.
			os.marshal(auction_details);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref begin);
			os.unmarshal(ref total);
			os.unmarshal(auction_details);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= 102400;
		}
	}
}
