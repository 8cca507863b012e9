/*
 * Holds the int return code answering a marriage request, with copy, write and read of that one
 * value.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// Answer to the marriage request.
    /// </summary>
    public class GetMarriedNotifyRes : MarshalData
    {
        public int retcode;

        public override object Clone()
        {
            return new GetMarriedNotifyRes
            {
                retcode = retcode
            };
        }

        /// <summary>
        /// Returns the same stream so that callers, or enclosing records, can chain further calls.
        /// </summary>
        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(retcode);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref retcode);
            return os;
        }
    }
}
