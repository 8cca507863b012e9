/*
 * Pairs a one-byte caste with an int of rights for LeagueInfo's rights list, and copies, writes
 * and reads the pair.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// The rights of a league caste.
    /// </summary>
    public class LeagueRightsInfo : MarshalData
    {
        public byte caste;
        public int rights;

        public override object Clone()
        {
            return new LeagueRightsInfo
            {
                caste = caste,
                rights = rights
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(caste);
            os.marshal(rights);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // caste is read as one byte before rights is read as an int, matching marshal.
            // Swapping them would misread both fields.
            os.unmarshal(ref caste);
            os.unmarshal(ref rights);
            return os;
        }
    }
}
