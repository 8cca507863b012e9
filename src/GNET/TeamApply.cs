/*
 * Protocol type 601 carries two long role ids, applyer_id then dest_role_id, serialized in that
 * order with a size cap of 128.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class TeamApply : Protocol
    {
		
		public long applyer_id;
        public long dest_role_id;
		public const int PROTOCOL_TYPE = 601;

        public TeamApply() : base(PROTOCOL_TYPE)
		{
			applyer_id = 0;
            dest_role_id = 0;
        }
        
        public override object Clone()
        {
			TeamApply o = new TeamApply();
			o.applyer_id = this.applyer_id;
            o.dest_role_id = this.dest_role_id;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.applyer_id);
			os.marshal(this.dest_role_id);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			// Both fields are longs, so reading them in the other order would exchange applyer_id
			// and dest_role_id.
			os.unmarshal(ref this.applyer_id);
			os.unmarshal(ref this.dest_role_id);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 128;
        }
    }
}
