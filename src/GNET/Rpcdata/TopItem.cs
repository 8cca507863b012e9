/*
 * Carries one ranking row across the wire. marshal writes id, name, value, show1 and show2 in that
 * order, and unmarshal reads them back in the same order, so the two methods must change together.
 * Clone builds a new row from the same values and takes name through its own Clone.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A ranking row: the ranked id, value and two shown values.
    /// </summary>
    public class TopItem : MarshalData
    {
        public long id;
        public Octets name;
        public long value;
        public long show1;
        public long show2;

        public TopItem()
        {
            // unmarshal fills name in place, because name is passed without ref, so the object
            // must exist before a read.
            name = new Octets();
        }

        public override object Clone()
        {
            return new TopItem
            {
                id = id,
                name = (Octets)name.Clone(),
                value = value,
                show1 = show1,
                show2 = show2
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(id);
            os.marshal(name);
            os.marshal(value);
            os.marshal(show1);
            os.marshal(show2);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref id);
            os.unmarshal(name);
            os.unmarshal(ref value);
            os.unmarshal(ref show1);
            os.unmarshal(ref show2);
            return os;
        }
    }
}
