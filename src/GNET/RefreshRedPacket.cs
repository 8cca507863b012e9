/*
 * Protocol type 3011 carries a one-byte channel and a RedPacketBrief, and the brief is serialized
 * through its own Marshal implementation after the channel.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    /// <summary>
    /// Unlike its neighbours this class does not override SizePolicy, so whatever the Protocol base
    /// decides applies here.
    /// </summary>
    public class RefreshRedPacket : Protocol
    {
		
		public byte channel;
        public RedPacketBrief packet_brief;
		public const int PROTOCOL_TYPE = 3011;

        public RefreshRedPacket() : base(PROTOCOL_TYPE)
		{
			channel = 0;
            packet_brief = new RedPacketBrief();
        }
        
        public override object Clone()
        {
			RefreshRedPacket o = new RefreshRedPacket();
			o.channel = this.channel;
            o.packet_brief = (RedPacketBrief)this.packet_brief.Clone();
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.channel);
			os.marshal((Marshal)this.packet_brief);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.channel);
			os.unmarshal((Marshal)this.packet_brief);
			return os;
		}
    }
}
