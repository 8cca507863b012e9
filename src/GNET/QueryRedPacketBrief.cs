/*
 * Protocol type 3007 holds a role id and a one-byte packet type, serialized in that order and
 * limited to sizes of 128 or less.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class QueryRedPacketBrief : Protocol
    {
		
		public long roleid;
        /// <summary>
        /// Stored as a byte, so only values 0 to 255 can be sent.
        /// </summary>
        public byte packet_type;
		public const int PROTOCOL_TYPE = 3007;

        public QueryRedPacketBrief() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            packet_type = 0;
        }
        
        public override object Clone()
        {
			QueryRedPacketBrief o = new QueryRedPacketBrief();
			o.roleid = this.roleid;
            o.packet_type = this.packet_type;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.roleid);
			// Written after roleid, and unmarshal reads it back in that same second position.
			os.marshal(this.packet_type);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.roleid);
			os.unmarshal(ref this.packet_type);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 128;
        }
    }
}
