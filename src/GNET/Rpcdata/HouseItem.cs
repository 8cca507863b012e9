/*
 * Describes one house of a home list by its int id and its owner's long id and name, and copies,
 * writes and reads those three fields.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A house of a home list.
    /// </summary>
    public class HouseItem : MarshalData
    {
        public int house_id;
        public long owner_id;
        public Octets owner_name;

        public HouseItem()
        {
            // owner_name is the only reference field, so it is the only one the constructor
            // creates and the only one Clone passes through Octets.Clone.
            owner_name = new Octets();
        }

        public override object Clone()
        {
            return new HouseItem
            {
                house_id = house_id,
                owner_id = owner_id,
                owner_name = (Octets)owner_name.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(house_id);
            os.marshal(owner_id);
            os.marshal(owner_name);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref house_id);
            os.unmarshal(ref owner_id);
            os.unmarshal(owner_name);
            return os;
        }
    }
}
