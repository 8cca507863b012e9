/*
 * Moves a position of three floats over the wire, written and read in x, y, z order; Clone copies
 * all three.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A world position.
    /// </summary>
    public class UCoordinate : MarshalData
    {
        public float x;
        public float y;
        public float z;

        public override object Clone()
        {
            return new UCoordinate
            {
                x = x,
                y = y,
                z = z
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            // The order must match unmarshal exactly, or x arrives in y on the other side.
            os.marshal(x);
            os.marshal(y);
            os.marshal(z);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref x);
            os.unmarshal(ref y);
            os.unmarshal(ref z);
            return os;
        }
    }
}
