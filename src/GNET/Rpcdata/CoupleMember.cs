using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A member of a married couple.
    /// </summary>
    public class CoupleMember : MarshalData
    {
        public long roleid;
        public Octets name;
        public byte gender;
        public byte prof;

        public CoupleMember()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            return new CoupleMember
            {
                roleid = roleid,
                name = (Octets)name.Clone(),
                gender = gender,
                prof = prof
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(name);
            os.marshal(gender);
            os.marshal(prof);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            os.unmarshal(ref gender);
            os.unmarshal(ref prof);
            return os;
        }
    }
}
