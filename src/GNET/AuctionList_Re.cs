/*
 * Replies to AuctionList as protocol 1022 with the requester's ids, begin and total as signed
 * ints, and a UIntVector of item ids. No retcode is sent, and marshal and unmarshal handle the
 * fields in declaration order.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionList_Re : Protocol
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
		///返回响应条目开始记录,-1 没有记录
		///</summary>
		public int begin; 

		///<summary>
		///返回响应条目总数,返回-1竞拍数量已经达到上限
		///</summary>
		public int total; 

		///<summary>
		///镜像物品ID列表
		///</summary>
		public GNET.Common.UIntVector ids; 

		public const int PROTOCOL_TYPE = 1022;

		public AuctionList_Re() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
			// begin and total are int, so -1 can be stored directly; zero is the default.
			begin = 0;
			total = 0;
			ids = new GNET.Common.UIntVector();
		}

		public override object Clone()
		{
			return new AuctionList_Re() {
				roleid = roleid,
				uclient_sid = uclient_sid,
				begin = begin,
				total = total,
				ids = (GNET.Common.UIntVector)ids.Clone()
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(begin);
			os.marshal(total);
			os.marshal(ids);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref begin);
			os.unmarshal(ref total);
			os.unmarshal(ids);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The inclusive 4096 limit bounds how many ids one reply can carry.
			return size <= 4096;
		}
	}
}
