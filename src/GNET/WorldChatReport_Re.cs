/*
 * Answers a world chat report under type 119 with only a result code and the client session id,
 * written and read in that order.
 */
using GNET.Common;

namespace GNET
{
    /// <summary>
    /// Answer to a world chat report.
    /// </summary>
    public class WorldChatReport_Re : Protocol
    {
        public const int PROTOCOL_TYPE = 119;

        public int retcode;
        public uint uclient_sid;

        public WorldChatReport_Re() : base(PROTOCOL_TYPE)
        {
        }

        public override object Clone()
        {
            return new WorldChatReport_Re
            {
                retcode = retcode,
                uclient_sid = uclient_sid
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            // retcode goes first, then uclient_sid, as unmarshal expects.
            os.marshal(retcode);
            os.marshal(uclient_sid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref retcode);
            os.unmarshal(ref uclient_sid);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Uses the same 256 bound as the report itself; a size of 257 fails.
            return size <= 256;
        }
    }
}
