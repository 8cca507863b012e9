/*
 * A camp id and its score as two ints, marshalled and then unmarshalled in that order.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A camp and its score.
    /// </summary>
    public class CampScore : MarshalData
    {
        public int camp_id;
        public int score;

        /// <summary>
        /// Both fields are value types, so a member-wise copy is the whole clone.
        /// </summary>
        public override object Clone()
        {
            return new CampScore
            {
                camp_id = camp_id,
                score = score
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(camp_id);
            os.marshal(score);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Order must mirror marshal: camp_id then score.
            os.unmarshal(ref camp_id);
            os.unmarshal(ref score);
            return os;
        }
    }
}
