/*
 * Reports a change to one league member as a role id and an int change type, copied and sent
 * through an OctetsStream.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// A change of a league member.
    /// </summary>
    public class LeagueMemberChangeInfo : MarshalData
    {
        public long roleid;
        /// <summary>
        /// Written after roleid as an int. This record does not interpret its values.
        /// </summary>
        public int change_type;

        public override object Clone()
        {
            return new LeagueMemberChangeInfo
            {
                roleid = roleid,
                change_type = change_type
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(roleid);
            os.marshal(change_type);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref roleid);
            os.unmarshal(ref change_type);
            return os;
        }
    }
}
