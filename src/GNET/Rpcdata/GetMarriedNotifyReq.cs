/*
 * Carries the requestor id of a marriage request as one long, which Clone copies and which marshal
 * and unmarshal write and read.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// Argument of the marriage request.
    /// </summary>
    public class GetMarriedNotifyReq : MarshalData
    {
        public long requestor;

        public override object Clone()
        {
            return new GetMarriedNotifyReq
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
            // With one field there is no order to keep. Adding a field means adding it to Clone,
            // marshal and unmarshal alike.
            os.unmarshal(ref requestor);
            return os;
        }
    }
}
