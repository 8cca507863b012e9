using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A role of a referral group.
    /// </summary>
    public class SpreadMember : MarshalData
    {
        public long roleid;
        public Octets name;
        public byte level;

        public SpreadMember()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            return new SpreadMember
            {
                roleid = roleid,
                name = (Octets)name.Clone(),
                level = level
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(name);
            os.marshal(level);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            os.unmarshal(ref level);
            return os;
        }
    }
}
