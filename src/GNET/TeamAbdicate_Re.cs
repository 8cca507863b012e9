/*
 * Protocol type 620 returns a retcode, the team id, old and new leader ids and a client session
 * id. Marshal and unmarshal walk these five fields in declaration order, and Clone copies each
 * value. Unlike type 619 it has no roleid field and puts team_id right after retcode.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class TeamAbdicate_Re : Protocol
    {
		
		public int retcode;
        public long team_id;
        public long old_leader_id;
        public long new_leader_id;
        public uint uclient_sid;
		public const int PROTOCOL_TYPE = 620;

        public TeamAbdicate_Re() : base(PROTOCOL_TYPE)
		{
			retcode = 0;
            team_id = 0;
            old_leader_id = 0;
            new_leader_id = 0;
            uclient_sid = 0;
        }
        
        public override object Clone()
        {
			TeamAbdicate_Re o = new TeamAbdicate_Re();
			o.retcode = this.retcode;
            o.team_id = this.team_id;
            o.old_leader_id = this.old_leader_id;
            o.new_leader_id = this.new_leader_id;
            o.uclient_sid = this.uclient_sid;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.retcode);
			os.marshal(this.team_id);
			os.marshal(this.old_leader_id);
			os.marshal(this.new_leader_id);
			os.marshal(this.uclient_sid);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.retcode);
			os.unmarshal(ref this.team_id);
			// old_leader_id precedes new_leader_id on both sides; as both are longs, swapping the
			// order on one side alone would exchange the two ids.
			os.unmarshal(ref this.old_leader_id);
			os.unmarshal(ref this.new_leader_id);
			os.unmarshal(ref this.uclient_sid);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 128;
        }
    }
}
