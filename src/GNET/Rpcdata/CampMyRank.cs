/*
 * The asking role's rank and score as two ints, written and read back in that order.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// The asking role's own camp rank.
    /// </summary>
    public class CampMyRank : MarshalData
    {
        public int rank;
        public int score;

        public override object Clone()
        {
            return new CampMyRank
            {
                rank = rank,
                score = score
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(rank);
            os.marshal(score);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Reads by ref in marshal's order. Both fields are ints, so a swap here would exchange
            // rank and score without any error.
            os.unmarshal(ref rank);
            os.unmarshal(ref score);
            return os;
        }
    }
}
