/*
 * Requests a filtered, sorted auction listing as protocol 1013. Besides the requester's ids and
 * the begin offset, it carries a uint filter_mask, a UTF-8 name substring as raw Octets, an
 * AuctionFilterInfo, an AuctionSortType and a byte sort_priority. The constructor creates the
 * three reference-type fields, Clone copies each one separately, and unmarshal fills them in
 * place.
 */
using GNET;
using GNET.Common;

namespace GNET
{
	public class AuctionListWithFilters : Protocol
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
		///从第begin条开始
		///</summary>
		public uint begin; 

		///<summary>
		///filter_info和sort_type是否有效
		///</summary>
		public uint filter_mask; 

		///<summary>
		///名字包含的子串,UTF-8编码
		///</summary>
		public GNET.Common.Octets filter_namesubstr; 

		///<summary>
		///分类
		///</summary>
		public GNET.Rpcdata.AuctionFilterInfo filter_info; 

		///<summary>
		///排序方式
		///</summary>
		public GNET.Rpcdata.AuctionSortType sort_type; 

		///<summary>
		///排序优先级对优先级显示进行排序, 0优先级最高
		///</summary>
		public byte sort_priority; 

		public const int PROTOCOL_TYPE = 1013;

		public AuctionListWithFilters() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
			uclient_sid = 0;
			begin = 0;
			filter_mask = 0;
			filter_namesubstr = new GNET.Common.Octets();
			filter_info = new GNET.Rpcdata.AuctionFilterInfo();
			sort_type = new GNET.Rpcdata.AuctionSortType();
			sort_priority = 0;
		}

		public override object Clone()
		{
			return new AuctionListWithFilters() {
				roleid = roleid,
				uclient_sid = uclient_sid,
				begin = begin,
				filter_mask = filter_mask,
				filter_namesubstr = (GNET.Common.Octets)filter_namesubstr.Clone(),
				filter_info = (GNET.Rpcdata.AuctionFilterInfo)filter_info.Clone(),
				sort_type = (GNET.Rpcdata.AuctionSortType)sort_type.Clone(),
				sort_priority = sort_priority
			};
		}

		public override OctetsStream marshal(OctetsStream os)
		{
			os.marshal(roleid);
			os.marshal(uclient_sid);
			os.marshal(begin);
			os.marshal(filter_mask);
			// The name substring is written as Octets, so its UTF-8 bytes pass through unchanged
			// and no text conversion happens in this class.
			os.marshal(filter_namesubstr);
			os.marshal(filter_info);
			os.marshal(sort_type);
			// sort_priority, a single byte, goes last after the two nested objects, and unmarshal
			// reads it last through the ref overload.
			os.marshal(sort_priority);

			return os;
		}

		public override OctetsStream unmarshal(OctetsStream os)
		{
			os.unmarshal(ref roleid);
			os.unmarshal(ref uclient_sid);
			os.unmarshal(ref begin);
			os.unmarshal(ref filter_mask);
			os.unmarshal(filter_namesubstr);
			os.unmarshal(filter_info);
			os.unmarshal(sort_type);
			os.unmarshal(ref sort_priority);

			return os;
		}

		internal override bool SizePolicy(int size)
		{
			// The 2048 limit allows for the name substring plus the nested filter and sort data.
			return size <= 2048;
		}
	}
}
