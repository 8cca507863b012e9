/*
 * Protocol type 3010 returns a role id and one RedPacketDetail, which serializes itself through
 * the Marshal interface after the id. Clone duplicates the detail object through its own Clone,
 * and the size cap is 2048.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class QueryRedPacketDetail_Re : Protocol
    {
		
		public long roleid;
        public RedPacketDetail packet_detail;
		public const int PROTOCOL_TYPE = 3010;

        public QueryRedPacketDetail_Re() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            packet_detail = new RedPacketDetail();
        }
        
        public override object Clone()
        {
			QueryRedPacketDetail_Re o = new QueryRedPacketDetail_Re();
			o.roleid = this.roleid;
            o.packet_detail = (RedPacketDetail)this.packet_detail.Clone();
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.roleid);
			os.marshal((Marshal)this.packet_detail);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.roleid);
			// The detail object is filled in place, so it must exist before this call; the
			// constructor creates it.
			os.unmarshal((Marshal)this.packet_detail);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 2048;
        }
    }
}
