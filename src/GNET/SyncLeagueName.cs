/*
 * Protocol type 973 carries a league id and a league name as octets, written id first, with a size
 * cap of 256.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class SyncLeagueName : Protocol
    {
		
		public long leagueid;
        public Octets league_name;
		public const int PROTOCOL_TYPE = 973;

        public SyncLeagueName() : base(PROTOCOL_TYPE)
		{
			leagueid = 0;
            league_name = new Octets();
        }
        
        public override object Clone()
        {
			SyncLeagueName o = new SyncLeagueName();
			o.leagueid = this.leagueid;
            // The name is cloned so that the copy holds its own Octets object.
            o.league_name = (Octets)this.league_name.Clone();
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.leagueid);
			os.marshal(this.league_name);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.leagueid);
			// Filled in place, so the field must not be null.
			os.unmarshal(this.league_name);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 256;
        }
    }
}
