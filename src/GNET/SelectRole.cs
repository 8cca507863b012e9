/*
 * Encodes and decodes the role-selection message of type 8. marshal writes roleid, line_id and
 * flag in that order, and unmarshal reads them back in the same order, so the two lists must
 * change together.
 */
using GNET.Common;
using GNET.Rpcdata;
namespace GNET
{
    /// <summary>
    /// Chooses a role to enter the game on a given line; flag is one byte sent last.
    /// </summary>
    public class SelectRole : Protocol
    {
		
		public long roleid;
        public int line_id;
        public byte flag;
		public const int PROTOCOL_TYPE = 8;

        public SelectRole() : base(PROTOCOL_TYPE)
		{
			roleid = 0;
            line_id = 0;
            flag = 0;
        }
        
        public override object Clone()
        {
			SelectRole o = new SelectRole();
			o.roleid = this.roleid;
            o.line_id = this.line_id;
            o.flag = this.flag;
			return o;
		}

		public override OctetsStream marshal( OctetsStream os )
		{
			os.marshal(this.roleid);
			os.marshal(this.line_id);
			os.marshal(this.flag);
			return os;
		}

		public override OctetsStream unmarshal( OctetsStream os )
		{
			os.unmarshal(ref this.roleid);
			os.unmarshal(ref this.line_id);
			os.unmarshal(ref this.flag);
			return os;
		}

        /// <summary>
        /// The raw widths of a long, an int and a byte add up to 13 bytes, so 128 leaves headroom,
        /// and any larger size is rejected.
        /// </summary>
        internal override bool SizePolicy(int size)
        {
            return size <= 128;
        }
    }
}
