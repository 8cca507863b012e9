/*
 * Protocol type 978 carries a role id, a client session id, a one-byte activity_type, a uint line
 * id and a uint map id. The five fields are plain values, so Clone copies them directly, and both
 * serialization methods follow declaration order.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class SetLeagueActivity : Protocol
    {
		
		public long roleid;
        public uint uclient_sid;
        public byte activity_type;
        /// <summary>
        /// line_id is a uint here, whereas ReLogin and SelectRole_Re declare an int line_id.
        /// </summary>
        public uint line_id;
        public uint map_id;
		public const int PROTOCOL_TYPE = 978;

        public SetLeagueActivity() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            uclient_sid = 0;
            activity_type = 0;
            line_id = 0;
            map_id = 0;
        }
        
        public override object Clone()
        {
			SetLeagueActivity o = new SetLeagueActivity();
			o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            o.activity_type = this.activity_type;
            o.line_id = this.line_id;
            o.map_id = this.map_id;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.roleid);
			os.marshal(this.uclient_sid);
			os.marshal(this.activity_type);
			os.marshal(this.line_id);
			os.marshal(this.map_id);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.roleid);
			os.unmarshal(ref this.uclient_sid);
			os.unmarshal(ref this.activity_type);
			os.unmarshal(ref this.line_id);
			os.unmarshal(ref this.map_id);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            // A size of 64 passes and 65 fails.
            return size <= 64;
        }
    }
}
