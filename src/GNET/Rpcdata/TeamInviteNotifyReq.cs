/*
 * Carries a team invite notice as the inviter's long id and name, copied and sent through an
 * OctetsStream.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// Argument of a team invite notice.
    /// </summary>
    public class TeamInviteNotifyReq : MarshalData
    {
        public long inviter_id;
        /// <summary>
        /// Made by the constructor so unmarshal can fill it, and passed through Octets.Clone in
        /// Clone.
        /// </summary>
        public Octets name;

        public TeamInviteNotifyReq()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            return new TeamInviteNotifyReq
            {
                inviter_id = inviter_id,
                name = (Octets)name.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(inviter_id);
            os.marshal(name);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // Reads inviter_id first, then name, as marshal writes them.
            os.unmarshal(ref inviter_id);
            os.unmarshal(name);
            return os;
        }
    }
}
