/*
 * Replies to a single-auction query as protocol 1005, holding a retcode, one AuctionDetail and the
 * requester's ids. Unlike most replies here, the nested detail sits between retcode and roleid,
 * and both codec methods keep it there.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionGet_Re : Protocol
	{
		///<summary>
		///返回码
		///</summary>
		public uint retcode; 

		///<summary>
		///竞拍详细信息
		///</summary>
		public GNET.Rpcdata.AuctionDetail auction_detail; 

		///<summary>
		///玩家id
		///</summary>
		public long roleid; 

		///<summary>
		///玩家客户端sid
		///</summary>
		public uint uclient_sid; 

		public const int PROTOCOL_TYPE = 1005;

		public AuctionGet_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			auction_detail = new GNET.Rpcdata.AuctionDetail();
			roleid = 0;
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new AuctionGet_Re() {
				retcode = retcode,
				auction_detail = (GNET.Rpcdata.AuctionDetail)auction_detail.Clone(),
				roleid = roleid,
				uclient_sid = uclient_sid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			// The detail is written second; moving it after uclient_sid on only one side would
			// shift every field the reader sees.
			os.marshal(auction_detail);
			os.marshal(roleid);
			os.marshal(uclient_sid);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(auction_detail);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// This is the same 102400 ceiling the list replies use.
			return size <= 102400;
		}
	}
}
