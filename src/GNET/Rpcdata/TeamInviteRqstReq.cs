/*
 * Carries a team invite request with the same fields and layout as the invite notice: the
 * inviter's long id, then a name.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// Argument of a team invite request.
    /// </summary>
    public class TeamInviteRqstReq : MarshalData
    {
        public long inviter_id;
        public Octets name;

        public TeamInviteRqstReq()
        {
            // name must exist before unmarshal runs, because unmarshal fills it in place.
            name = new Octets();
        }

        public override object Clone()
        {
            return new TeamInviteRqstReq
            {
                inviter_id = inviter_id,
                name = (Octets)name.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            // The field order here sets the wire layout, and unmarshal must follow it.
            os.marshal(inviter_id);
            os.marshal(name);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref inviter_id);
            os.unmarshal(name);
            return os;
        }
    }
}
