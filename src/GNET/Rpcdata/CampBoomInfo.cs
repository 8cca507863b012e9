/*
 * A camp id and its boom value as two ints, marshalled and unmarshalled in the same order. Both
 * are value types, so Clone copies them directly.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A camp and its prosperity.
    /// </summary>
    public class CampBoomInfo : MarshalData
    {
        public int camp_id;
        public int boom;

        public override object Clone()
        {
            return new CampBoomInfo
            {
                camp_id = camp_id,
                boom = boom
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(camp_id);
            os.marshal(boom);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Order must mirror marshal: camp_id first, then boom.
            os.unmarshal(ref camp_id);
            os.unmarshal(ref boom);
            return os;
        }
    }
}
