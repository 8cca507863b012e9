/*
 * Carries the requestor id of an engagement request, written and read as one long.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// Argument of the engagement request.
    /// </summary>
    public class GetEngagedNotifyReq : MarshalData
    {
        public long requestor;

        /// <summary>
        /// With no Octets field there is nothing for a constructor to create, so the default
        /// constructor is used and Clone copies the single value.
        /// </summary>
        public override object Clone()
        {
            return new GetEngagedNotifyReq
            {
                requestor = requestor
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(requestor);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref requestor);
            return os;
        }
    }
}
