/*
 * Reply of type 13 whose only field is a value named reserved, so its body is a single signed
 * byte.
 */
namespace GNET {
    public class LineList_Re : Protocol {
        public sbyte reserved;
        public const int PROTOCOL_TYPE = 13;
        public LineList_Re() : base(PROTOCOL_TYPE) {
            reserved = 0;
        }
        public override object Clone() {
            return new LineList_Re(){reserved = reserved};
        }
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os) {
            os.marshal(reserved);
            return os;
        }
        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os) {
            os.unmarshal(ref reserved);
            return os;
        }
        internal override bool SizePolicy(int size) {
            // Allows negative sizes and sizes 0 through 16; 17 fails.
            return size < 0 || !(size > 16);
        }
    }
}
