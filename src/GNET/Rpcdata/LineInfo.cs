/*
 * Describes one game line by its int id, name and int status, with copy and an ordered write and
 * read over an OctetsStream.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A game line (server instance) and its load.
    /// </summary>
    public class LineInfo : MarshalData
    {
        public int line_id;
        public Octets name;
        /// <summary>
        /// An int written last. This record stores it and does not interpret it.
        /// </summary>
        public int status;

        public LineInfo()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            return new LineInfo
            {
                line_id = line_id,
                name = (Octets)name.Clone(),
                status = status
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(line_id);
            os.marshal(name);
            os.marshal(status);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Reads line_id, then fills name in place, then reads status, in the order marshal
            // uses.
            os.unmarshal(ref line_id);
            os.unmarshal(name);
            os.unmarshal(ref status);
            return os;
        }
    }
}
