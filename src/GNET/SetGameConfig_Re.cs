/*
 * Carries the outcome of saving a game configuration as a fixed three-field message of type 87.
 * marshal and unmarshal walk result, roleid and uclient_sid in one shared order.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    /// <summary>
    /// Acknowledges SetGameConfig with a result code; no configuration is echoed back.
    /// </summary>
    public class SetGameConfig_Re : Protocol
    {
		
		public int result;
        public long roleid;
        public uint uclient_sid;
		public const int PROTOCOL_TYPE = 87;

        public SetGameConfig_Re() : base(PROTOCOL_TYPE)
		{
			result = 0;
            roleid = 0;
            uclient_sid = 0;
        }
        
        /// <summary>
        /// Clone copies all three value fields, so the copy shares no state with the original.
        /// </summary>
        public override object Clone()
        {
			SetGameConfig_Re o = new SetGameConfig_Re();
			o.result = this.result;
            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.result);
			os.marshal(this.roleid);
			os.marshal(this.uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.result);
			os.unmarshal(ref this.roleid);
			os.unmarshal(ref this.uclient_sid);
			return os;
		}

        /// <summary>
        /// The int, long and uint come to 16 bytes, so 128 rejects anything far beyond that.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size <= 128;
        }
    }
}
