/*
 * Carries one visitor message. marshal writes roleid, name, msg and time in that order, and
 * unmarshal reads them in the same order. The constructor gives both text fields empty objects,
 * which unmarshal fills in place because they are passed without ref.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A message a visitor left in a home.
    /// </summary>
    public class VisitorMessage : MarshalData
    {
        public long roleid;
        public Octets name;
        public Octets msg;
        public int time;

        public VisitorMessage()
        {
            name = new Octets();
            msg = new Octets();
        }

        public override object Clone()
        {
            // name and msg come from their own Clone calls, while the two numbers are assigned
            // directly.
            return new VisitorMessage
            {
                roleid = roleid,
                name = (Octets)name.Clone(),
                msg = (Octets)msg.Clone(),
                time = time
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(name);
            os.marshal(msg);
            os.marshal(time);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            os.unmarshal(msg);
            os.unmarshal(ref time);
            return os;
        }
    }
}
