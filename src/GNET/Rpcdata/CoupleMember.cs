/*
 * Carries one couple record across the protocol stream. marshal writes the eight fields in their
 * declared order and unmarshal reads them back in that same order. The layout lives in both
 * methods, so a field added or moved must change in both at the same place.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A married (or engaged) couple as the marriage protocols give it: husband and wife with
    /// their names, the marriage state, the wedding index, and who asked to break the engagement
    /// or the marriage (0 when nobody did).
    /// </summary>
    public class CoupleMember : MarshalData
    {
        public long husband;
        public Octets husband_name;
        public long wife;
        public Octets wife_name;
        public int marry_status;
        public int wedding_index;
        public long remove_eng_sponser;
        public long divorce_sponser;

        /// <summary>
        /// Both name buffers exist from construction because unmarshal fills them in place and
        /// never assigns new ones.
        /// </summary>
        public CoupleMember()
        {
            husband_name = new Octets();
            wife_name = new Octets();
        }

        /// <summary>
        /// Names go through their own Clone while the numeric fields copy by value.
        /// </summary>
        public override object Clone()
        {
            return new CoupleMember
            {
                husband = husband,
                husband_name = (Octets)husband_name.Clone(),
                wife = wife,
                wife_name = (Octets)wife_name.Clone(),
                marry_status = marry_status,
                wedding_index = wedding_index,
                remove_eng_sponser = remove_eng_sponser,
                divorce_sponser = divorce_sponser
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(husband);
            os.marshal(husband_name);
            os.marshal(wife);
            os.marshal(wife_name);
            os.marshal(marry_status);
            os.marshal(wedding_index);
            os.marshal(remove_eng_sponser);
            os.marshal(divorce_sponser);
            return os;
        }

        /// <summary>
        /// Value fields are read by ref straight into this object and names are refilled in place,
        /// so a reused record takes the new contents.
        /// </summary>
        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref husband);
            os.unmarshal(husband_name);
            os.unmarshal(ref wife);
            os.unmarshal(wife_name);
            os.unmarshal(ref marry_status);
            os.unmarshal(ref wedding_index);
            os.unmarshal(ref remove_eng_sponser);
            os.unmarshal(ref divorce_sponser);
            return os;
        }
    }
}
