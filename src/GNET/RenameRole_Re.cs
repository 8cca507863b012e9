/*
 * Protocol type 148 carries a retcode, a role id, a new name as raw octets and a client session
 * id. Both serialization methods handle the four fields in the same order, and Clone gives the
 * copy its own Octets for the name.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class RenameRole_Re : Protocol
    {
		
		public int retcode;
        public long roleid;
        public Octets new_name;
        public uint uclient_sid;
		public const int PROTOCOL_TYPE = 148;

        public RenameRole_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
            roleid = 0;
            new_name = new Octets();
            uclient_sid = 0;
        }
        
        public override object Clone()
        {
			RenameRole_Re o = new RenameRole_Re();
			o.retcode = this.retcode;
            o.roleid = this.roleid;
            o.new_name = (Octets)this.new_name.Clone();
            o.uclient_sid = this.uclient_sid;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.retcode);
			os.marshal(this.roleid);
			os.marshal(this.new_name);
			os.marshal(this.uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.retcode);
			os.unmarshal(ref this.roleid);
			// new_name is read into the existing Octets object rather than by ref, so the
			// allocation made in the constructor must stay in place.
			os.unmarshal(this.new_name);
			os.unmarshal(ref this.uclient_sid);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 256;
        }
    }
}
