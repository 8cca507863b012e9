/*
 * Pairs a role id with a data blob for the wire, written and read as roleid then data. The
 * constructor makes data an empty object, which unmarshal fills in place.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// Vital data of a role.
    /// </summary>
    public class VitalRoleData : MarshalData
    {
        public long roleid;
        public Octets data;

        public VitalRoleData()
        {
            data = new Octets();
        }

        public override object Clone()
        {
            // Clone passes data through data.Clone instead of assigning the field.
            return new VitalRoleData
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
