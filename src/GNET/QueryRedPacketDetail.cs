/*
 * Protocol type 3009 names one red packet by a uint id together with the role id, written role id
 * first; sizes up to 128 pass SizePolicy.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class QueryRedPacketDetail : Protocol
    {
		
		public long roleid;
        public uint packet_id;
		public const int PROTOCOL_TYPE = 3009;

        public QueryRedPacketDetail() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            packet_id = 0;
        }
        
        public override object Clone()
        {
			QueryRedPacketDetail o = new QueryRedPacketDetail();
			o.roleid = this.roleid;
            o.packet_id = this.packet_id;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.roleid);
			os.marshal(this.packet_id);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			// Reads must follow the marshal order: the long role id, then the uint packet id.
			os.unmarshal(ref this.roleid);
			os.unmarshal(ref this.packet_id);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 128;
        }
    }
}
