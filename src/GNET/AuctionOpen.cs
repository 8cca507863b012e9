/*
 * Requests that an item be listed for auction as protocol 1000, carrying the seller's role id and
 * client sid plus an AuctionInfo. The constructor creates the nested info, Clone copies it through
 * its own Clone, and unmarshal reads into it in place.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionOpen : Protocol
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
		///寄售信息
		///</summary>
		public GNET.Rpcdata.AuctionInfo info; 

		public const int PROTOCOL_TYPE = 1000;

		public AuctionOpen() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
			info = new GNET.Rpcdata.AuctionInfo();
		}

		public override object Clone()
		{
			return new AuctionOpen() {
				roleid = roleid,
				uclient_sid = uclient_sid,
				info = (GNET.Rpcdata.AuctionInfo)info.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(info);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(info);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The 512 limit gives the AuctionInfo room beyond the two scalars.
			return size <= 512;
		}
	}
}
