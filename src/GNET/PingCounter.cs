/*
 * Message of type 116 whose body is one float counter.
 */
namespace GNET {
    public class PingCounter : Protocol {
        /// <summary>
        /// Because this is a float, marshal and unmarshal use the float overloads on both sides.
        /// </summary>
        public float counter;
        public const int PROTOCOL_TYPE = 116;
        public PingCounter() : base(PROTOCOL_TYPE) {
            counter = 0f;
        }
        public override object Clone() {
            return new PingCounter(){counter = counter};
        }
        public override GNET.Common.OctetsStream marshal(GNET.Common.OctetsStream os) {
            os.marshal(counter);
            return os;
        }
        public override GNET.Common.OctetsStream unmarshal(GNET.Common.OctetsStream os) {
            os.unmarshal(ref counter);
            return os;
        }
        /// <summary>
        /// True for negative sizes and for sizes 0 through 64.
        /// </summary>
        internal override bool SizePolicy(int size) {
            return size < 0 || !(size > 64);
        }
    }
}
