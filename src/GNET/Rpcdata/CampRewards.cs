/*
 * Wraps one IntVector of reward states, which is the whole marshalled body of this value.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// Reward states of a camp's score levels.
    /// </summary>
    public class CampRewards : MarshalData
    {
        public IntVector states;

        public CampRewards()
        {
            // unmarshal fills states in place, so it must exist first. Clone hands the copy
            // states.Clone() rather than this vector.
            states = new IntVector();
        }

        public override object Clone()
        {
            return new CampRewards
            {
                states = (IntVector)states.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(states);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(states);
            return os;
        }
    }
}
