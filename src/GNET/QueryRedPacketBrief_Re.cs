/*
 * Protocol type 3008 pairs a role id with a vector of RedPacketBrief entries, and the list is
 * encoded by its own Marshal implementation right after the id. Its size ceiling is 2048 rather
 * than the 128 of type 3007.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class QueryRedPacketBrief_Re : Protocol
    {
		
		public long roleid;
        public RpcDataVector<RedPacketBrief> redpacket_list;
		public const int PROTOCOL_TYPE = 3008;

        public QueryRedPacketBrief_Re() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            redpacket_list = new RpcDataVector<RedPacketBrief>();
        }
        
        public override object Clone()
        {
			QueryRedPacketBrief_Re o = new QueryRedPacketBrief_Re();
			o.roleid = this.roleid;
            // The clone gets its own list object from the vector's Clone instead of sharing this
            // reference.
            o.redpacket_list = (RpcDataVector<RedPacketBrief>)this.redpacket_list.Clone();
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.roleid);
			os.marshal((Marshal)this.redpacket_list);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.roleid);
			os.unmarshal((Marshal)this.redpacket_list);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 2048;
        }
    }
}
