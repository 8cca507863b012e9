/*
 * Message of type 100 wrapping a single command buffer.
 */
using GNET.Common;

namespace GNET {
    public class LineData : Protocol {
        /// <summary>
        /// Declared as OctetsStreamLE but sent on the wire as a plain Octets field.
        /// </summary>
        public OctetsStreamLE command_data;
        public const int PROTOCOL_TYPE = 100;
        public LineData() : base(PROTOCOL_TYPE) {
            command_data = new OctetsStreamLE();
        }
        public override object Clone() {
            return new LineData(){command_data = (OctetsStreamLE)command_data.Clone()};
        }
        public override OctetsStream marshal(OctetsStream os) {
            // The cast selects the Octets overload, so the buffer is encoded as one Octets value.
            // unmarshal uses the same cast, so both ends agree.
            os.marshal((Octets)command_data);
            return os;
        }
        public override OctetsStream unmarshal(OctetsStream os) {
            os.unmarshal((Octets)command_data);
            return os;
        }
        internal override bool SizePolicy(int size) {
            // Up to 65535 bytes.
            return size < 0 || !(size > 65535);
        }
    }
}
