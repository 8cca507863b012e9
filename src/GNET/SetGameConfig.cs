/*
 * Protocol type 86 carries a role id, a game_config buffer of type OctetsStreamLE and a client
 * session id. The buffer is cast to Octets when marshalled and unmarshalled, so it travels as a
 * plain octet field between the two value fields.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class SetGameConfig : Protocol
    {
		
		public long roleid;
        public OctetsStreamLE game_config;
        public uint uclient_sid;
		public const int PROTOCOL_TYPE = 86;

        public SetGameConfig() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            game_config = new OctetsStreamLE();
            uclient_sid = 0;
        }
        
        public override object Clone()
        {
			SetGameConfig o = new SetGameConfig();
			o.roleid = this.roleid;
            o.game_config = (OctetsStreamLE)this.game_config.Clone();
            o.uclient_sid = this.uclient_sid;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.roleid);
			os.marshal((Octets)this.game_config);
			os.marshal(this.uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.roleid);
			os.unmarshal((Octets)this.game_config);
			os.unmarshal(ref this.uclient_sid);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            // The limit of 1024000 is 1000 × 1024, far above the other small types here.
            return size <= 1024000;
        }
    }
}
