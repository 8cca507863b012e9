/*
 * Holds one role of a referral group (id, name, level, award bits and link end time) and copies or
 * moves it through an OctetsStream. Spread uses it both for its leader and for its followers.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A role of a referral group: award_status has a bit per claimed award tier; timeout is the server time the link ends.
    /// </summary>
    public class SpreadMember : MarshalData
    {
        /// <summary>
        /// Spread.marshal writes a new SpreadMember, whose roleid is the default 0, in place of a
        /// null leader, and Spread.unmarshal turns a leader read back with roleid 0 into null.
        /// </summary>
        public long roleid;
        public Octets name;
        public byte level;
        /// <summary>
        /// For example, a value with two bits set records two claimed tiers.
        /// </summary>
        public int award_status;
        public int timeout;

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
                level = level,
                award_status = award_status,
                timeout = timeout
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(name);
            os.marshal(level);
            os.marshal(award_status);
            os.marshal(timeout);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(name);
            os.unmarshal(ref level);
            os.unmarshal(ref award_status);
            os.unmarshal(ref timeout);
            return os;
        }
    }
}
