/*
 * Protocol type 975 repeats the four fields of type 974 behind a leading int retcode, so retcode,
 * role id, client session id, auto_join_switch and level_min are written and read in that order.
 * Clone copies all five values.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class SetAutoJoinLeagueCfg_Re : Protocol
    {
		
		public int retcode;
        public long roleid;
        public uint uclient_sid;
        /// <summary>
        /// Both settings are bytes and hold 0 to 255.
        /// </summary>
        public byte auto_join_switch;
        public byte level_min;
		public const int PROTOCOL_TYPE = 975;

        public SetAutoJoinLeagueCfg_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
            roleid = 0;
            uclient_sid = 0;
            auto_join_switch = 0;
            level_min = 0;
        }
        
        public override object Clone()
        {
			SetAutoJoinLeagueCfg_Re o = new SetAutoJoinLeagueCfg_Re();
			o.retcode = this.retcode;
            o.roleid = this.roleid;
            o.uclient_sid = this.uclient_sid;
            o.auto_join_switch = this.auto_join_switch;
            o.level_min = this.level_min;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.retcode);
			os.marshal(this.roleid);
			os.marshal(this.uclient_sid);
			os.marshal(this.auto_join_switch);
			os.marshal(this.level_min);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			// retcode is read first to mirror marshal, and every later field depends on that
			// position.
			os.unmarshal(ref this.retcode);
			os.unmarshal(ref this.roleid);
			os.unmarshal(ref this.uclient_sid);
			os.unmarshal(ref this.auto_join_switch);
			os.unmarshal(ref this.level_min);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            // A size of 64 passes and 65 fails.
            return size <= 64;
        }
    }
}
