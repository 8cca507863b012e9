/*
 * Protocol type 974 carries a role id, a client session id and two byte settings, auto_join_switch
 * and level_min, serialized in that order. Clone copies all four values, and SizePolicy allows
 * sizes up to 64.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class SetAutoJoinLeagueCfg : Protocol
    {
		
		public long roleid;
        public uint uclient_sid;
        /// <summary>
        /// Byte fields limit both settings to values from 0 to 255.
        /// </summary>
        public byte auto_join_switch;
        public byte level_min;
		public const int PROTOCOL_TYPE = 974;

        public SetAutoJoinLeagueCfg() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            uclient_sid = 0;
            auto_join_switch = 0;
            level_min = 0;
        }
        
        public override object Clone()
        {
			SetAutoJoinLeagueCfg o = new SetAutoJoinLeagueCfg();
			o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            o.auto_join_switch = this.auto_join_switch;
            o.level_min = this.level_min;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.roleid);
			os.marshal(this.uclient_sid);
			os.marshal(this.auto_join_switch);
			os.marshal(this.level_min);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.roleid);
			os.unmarshal(ref this.uclient_sid);
			os.unmarshal(ref this.auto_join_switch);
			os.unmarshal(ref this.level_min);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            // 64 passes and 65 fails, the same bound as type 975.
            return size <= 64;
        }
    }
}
