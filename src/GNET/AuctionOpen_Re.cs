/*
 * Replies to AuctionOpen as protocol 1001 with a uint retcode, the requester's ids and the
 * resulting AuctionDetail. Both marshal and unmarshal put the scalars first and the detail last.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionOpen_Re : Protocol
	{
		///<summary>
		///error code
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
		///详细信息
		///</summary>
		public GNET.Rpcdata.AuctionDetail auction_detail; 

		public const int PROTOCOL_TYPE = 1001;

		public AuctionOpen_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			// The detail is built here because unmarshal fills the existing instance rather than
			// replacing it.
			auction_detail = new GNET.Rpcdata.AuctionDetail();
		}

		public override object Clone()
		{
			return new AuctionOpen_Re() {
				retcode = retcode,
				roleid = roleid,
				uclient_sid = uclient_sid,
				auction_detail = (GNET.Rpcdata.AuctionDetail)auction_detail.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(auction_detail);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(auction_detail);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The 1024 limit covers one detail record, a tenth of the list replies' 102400.
			return size <= 1024;
		}
	}
}
