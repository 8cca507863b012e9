/*
 * Protocol type 7 returns a result, a handle, the account id, a client session id, a NetRoleInfo
 * and three trailing int fields. Marshal writes them in declaration order, encoding roleinfo
 * through its Marshal implementation, and unmarshal reads them back the same way. Clone copies the
 * value fields and clones the two object fields. Its size cap of 1048576 (1024 × 1024) is far
 * above the other types here.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class RoleList_Re : Protocol
    {
		
		public int result;
        public int handle;
        public Octets accountid;
        public uint uclient_sid;
        public NetRoleInfo roleinfo;
        public int is_returncs;
        public int createrolebegin;
        public int createroleend;
		public const int PROTOCOL_TYPE = 7;

        public RoleList_Re() : base(PROTOCOL_TYPE)
		{
			result = 0;
            handle = 0;
            accountid = new Octets();
            uclient_sid = 0;
            roleinfo = new NetRoleInfo();
            is_returncs = 0;
            createrolebegin = 0;
            createroleend = 0;
        }
        
        public override object Clone()
        {
			RoleList_Re o = new RoleList_Re();
			o.result = this.result;
            o.handle = this.handle;
            o.accountid = (Octets)this.accountid.Clone();
            o.uclient_sid = this.uclient_sid;
            o.roleinfo = (NetRoleInfo)this.roleinfo.Clone();
            o.is_returncs = this.is_returncs;
            o.createrolebegin = this.createrolebegin;
            o.createroleend = this.createroleend;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.result);
			os.marshal(this.handle);
			os.marshal(this.accountid);
			os.marshal(this.uclient_sid);
			os.marshal((Marshal)this.roleinfo);
			os.marshal(this.is_returncs);
			os.marshal(this.createrolebegin);
			os.marshal(this.createroleend);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.result);
			os.unmarshal(ref this.handle);
			os.unmarshal(this.accountid);
			os.unmarshal(ref this.uclient_sid);
			// roleinfo is decoded in place between uclient_sid and is_returncs, so any change to
			// its own encoding shifts where the last three ints are read.
			os.unmarshal((Marshal)this.roleinfo);
			os.unmarshal(ref this.is_returncs);
			os.unmarshal(ref this.createrolebegin);
			os.unmarshal(ref this.createroleend);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 1048576;
        }
    }
}
