/*
 * Message of type 12 carrying a vector of LineInfo records, encoded as one RpcDataVector field.
 */
using GNET.Common;
using GNET.Rpcdata;

namespace GNET {
    public class LineList : Protocol {
        public RpcDataVector<LineInfo> linelist;
        public const int PROTOCOL_TYPE = 12;
        public LineList() : base(PROTOCOL_TYPE) {
            linelist = new RpcDataVector<LineInfo>();
        }
        public override object Clone() {
            // The vector goes through its own Clone and is cast back to RpcDataVector<LineInfo>.
            return new LineList(){linelist = (RpcDataVector<LineInfo>)linelist.Clone()};
        }
        public override OctetsStream marshal(OctetsStream os) {
            os.marshal(linelist);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os) {
            // Reads into the vector created by the constructor.
            os.unmarshal(linelist);
            return os;
        }
        internal override bool SizePolicy(int size) {
            // Negative sizes and sizes up to 8192 pass.
            return size < 0 || !(size > 8192);
        }
    }
}
