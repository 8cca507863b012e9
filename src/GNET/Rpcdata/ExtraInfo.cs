/*
 * Keeps a role id with a block of bytes for that role, which is copied and sent through an
 * OctetsStream without this record looking inside the block.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// Extra data kept for a role.
    /// </summary>
    public class ExtraInfo : MarshalData
    {
        public long roleid;
        public Octets data;

        public ExtraInfo()
        {
            // Made here so unmarshal has an Octets to fill in place and marshal has an object to
            // write before any data is set.
            data = new Octets();
        }

        public override object Clone()
        {
            return new ExtraInfo
            {
                roleid = roleid,
                data = (Octets)data.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(data);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(data);
            return os;
        }
    }
}
