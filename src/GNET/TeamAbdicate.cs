/*
 * Protocol type 619 carries three long ids, roleid, candidate_id and team_id, followed by a client
 * session id. All are plain values, so Clone copies them directly and both serialization methods
 * use the same order.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class TeamAbdicate : Protocol
    {
		
		public long roleid;
        public long candidate_id;
        public long team_id;
        public uint uclient_sid;
		public const int PROTOCOL_TYPE = 619;

        public TeamAbdicate() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            candidate_id = 0;
            team_id = 0;
            uclient_sid = 0;
        }
        
        public override object Clone()
        {
			TeamAbdicate o = new TeamAbdicate();
			o.roleid = this.roleid;
            o.candidate_id = this.candidate_id;
            o.team_id = this.team_id;
            o.uclient_sid = this.uclient_sid;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.roleid);
			os.marshal(this.candidate_id);
			os.marshal(this.team_id);
			os.marshal(this.uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.roleid);
			// The three ids share the long type, so a reordering on one side would swap them
			// silently rather than fail.
			os.unmarshal(ref this.candidate_id);
			os.unmarshal(ref this.team_id);
			os.unmarshal(ref this.uclient_sid);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 128;
        }
    }
}
