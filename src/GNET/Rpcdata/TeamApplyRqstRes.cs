/*
 * Holds the int return code answering a team apply request, with copy, write and read of that
 * single value.
 */
using GNET.Common;

namespace GNET.Rpcdata
{
    /// <summary>
    /// Answer to a team apply request.
    /// </summary>
    public class TeamApplyRqstRes : MarshalData
    {
        public int retcode;

        public override object Clone()
        {
            return new TeamApplyRqstRes
            {
                retcode = retcode
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            // The record's whole wire form is this one int.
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
