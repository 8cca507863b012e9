/*
 * Protocol type 9 carries an int result, an int world_tid, three floats x, y and z, and an int
 * line id. All six fields are plain values, so Clone copies them directly and the two
 * serialization methods handle them in one shared order.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    public class SelectRole_Re : Protocol
    {
		
		public int result;
        public int world_tid;
        public float x;
        public float y;
        public float z;
        public int line_id;
		public const int PROTOCOL_TYPE = 9;

        public SelectRole_Re() : base(PROTOCOL_TYPE)
		{
			result = 0;
            world_tid = 0;
            x = 0;
            y = 0;
            z = 0;
            line_id = 0;
        }
        
        public override object Clone()
        {
			SelectRole_Re o = new SelectRole_Re();
			o.result = this.result;
            o.world_tid = this.world_tid;
            o.x = this.x;
            o.y = this.y;
            o.z = this.z;
            o.line_id = this.line_id;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.result);
			os.marshal(this.world_tid);
			os.marshal(this.x);
			os.marshal(this.y);
			os.marshal(this.z);
			os.marshal(this.line_id);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.result);
			os.unmarshal(ref this.world_tid);
			// The floats come in x, y, z order; reading them in another order would swap the
			// values, since all three have the same type.
			os.unmarshal(ref this.x);
			os.unmarshal(ref this.y);
			os.unmarshal(ref this.z);
			os.unmarshal(ref this.line_id);
			return os;
		}

        internal override bool SizePolicy(int size)
        {
            return size <= 8192;
        }
    }
}
