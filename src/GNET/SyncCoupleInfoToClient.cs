/*
 * Protocol type 882 carries a role id, a CoupleMember, a client session id and an int handle. The
 * member object serializes itself through its Marshal implementation between the role id and the
 * session id, and Clone gives the copy its own member via CoupleMember.Clone.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class SyncCoupleInfoToClient : Protocol
    {
		
		public long roleid;
        public CoupleMember member;
        public uint uclient_sid;
        public int handle;
		public const int PROTOCOL_TYPE = 882;

        public SyncCoupleInfoToClient() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            member = new CoupleMember();
            uclient_sid = 0;
            handle = 0;
        }
        
        public override object Clone()
        {
			SyncCoupleInfoToClient o = new SyncCoupleInfoToClient();
			o.roleid = this.roleid;
            o.member = (CoupleMember)this.member.Clone();
            o.uclient_sid = this.uclient_sid;
            o.handle = this.handle;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.roleid);
			os.marshal((Marshal)this.member);
			os.marshal(this.uclient_sid);
			os.marshal(this.handle);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.roleid);
			// member is filled in place, so it must already exist; the constructor creates it.
			os.unmarshal((Marshal)this.member);
			os.unmarshal(ref this.uclient_sid);
			os.unmarshal(ref this.handle);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 409600;
        }
    }
}
