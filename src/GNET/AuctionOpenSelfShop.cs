/*
 * Sends an ids-only request as protocol 1025, carrying just the role id and client sid, which are
 * written and read in that order.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionOpenSelfShop : Protocol
	{
		///<summary>
		///玩家id
		///</summary>
		public long roleid; 

		///<summary>
		///玩家客户端sid
		///</summary>
		public uint uclient_sid; 

		public const int PROTOCOL_TYPE = 1025;

		public AuctionOpenSelfShop() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			// Both ids start at zero and are sent unchanged if the sender leaves them unset.
			uclient_sid = 0;
		}

		public override object Clone()
		{
			return new AuctionOpenSelfShop() {
				roleid = roleid,
				uclient_sid = uclient_sid
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= 128;
		}
	}
}
