/*
 * Requests several auction items at once as protocol 1002, sending the requester's ids followed by
 * a LongVector of item ids. The constructor builds the vector, Clone copies it, and unmarshal
 * fills it in place.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionGetItem : Protocol
	{
		///<summary>
		///请求者
		///</summary>
		public long roleid; 

		///<summary>
		///玩家客户端sid
		///</summary>
		public uint uclient_sid; 

		///<summary>
		///竞拍物品ID
		///</summary>
		public GNET.Common.LongVector ids; 

		public const int PROTOCOL_TYPE = 1002;

		public AuctionGetItem() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
			ids = new GNET.Common.LongVector();
		}

		public override object Clone()
		{
			return new AuctionGetItem() {
				roleid = roleid,
				uclient_sid = uclient_sid,
				ids = (GNET.Common.LongVector)ids.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			// The id list goes last, so its length decides whether the message stays within the
			// 1024 SizePolicy limit.
			os.marshal(ids);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ids);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			return size <= 1024;
		}
	}
}
