/*
 * Replies to a bid as protocol 1007 with a ushort retcode, the requester's ids and an AuctionInfo.
 * The constructor creates the nested info, Clone copies it, and it is serialized as one unit after
 * the scalars.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionBid_Re : Protocol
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
		///竞拍信息
		///</summary>
		public GNET.Rpcdata.AuctionInfo info; 

		public const int PROTOCOL_TYPE = 1007;

		public AuctionBid_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
			roleid = 0;
			uclient_sid = 0;
			// info must exist before unmarshal runs, because unmarshal gets it without ref and can
			// only fill this instance, not replace it.
			info = new GNET.Rpcdata.AuctionInfo();
		}

		public override object Clone()
		{
			return new AuctionBid_Re() {
				retcode = retcode,
				roleid = roleid,
				uclient_sid = uclient_sid,
				info = (GNET.Rpcdata.AuctionInfo)info.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(retcode);
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(info);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref retcode);
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(info);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The limit is 1024 rather than 128, which leaves room for the nested AuctionInfo.
			return size <= 1024;
		}
	}
}
