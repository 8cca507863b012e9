/*
 * Carries a team apply request as the applicant's long id and name, copied and sent through an
 * OctetsStream.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// Argument of a team apply request.
    /// </summary>
    public class TeamApplyRqstReq : MarshalData
    {
        public long applyer_id;
        public Octets name;

        public TeamApplyRqstReq()
        {
            name = new Octets();
        }

        public override object Clone()
        {
            return new TeamApplyRqstReq
            {
                applyer_id = applyer_id,
                name = (Octets)name.Clone()
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(applyer_id);
            os.marshal(name);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            // applyer_id is read before name, matching marshal, and name is filled into the Octets
            // the constructor made.
            os.unmarshal(ref applyer_id);
            os.unmarshal(name);
            return os;
        }
    }
}
