/*
 * Requests a page of the auction listing as protocol 1021, with the requester's ids and a begin
 * offset. The three scalars are written and read in one order, and the message is capped at 128.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionList : Protocol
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
		///从第begin条开始
		///</summary>
		public uint begin; 

		public const int PROTOCOL_TYPE = 1021;

		public AuctionList() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
			// begin starts at 0, the first entry, and as a uint it cannot be negative.
			begin = 0;
		}

		public override object Clone()
		{
			return new AuctionList() {
				roleid = roleid,
				uclient_sid = uclient_sid,
				begin = begin
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(begin);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref begin);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= 128;
		}
	}
}
