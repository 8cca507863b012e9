/*
 * Reports another role's world chat under type 118. It carries the reporting role, the reported
 * role and a client session id, marshalled and unmarshalled in that order.
 */
using GNET.Common;

namespace GNET
{
    /// <summary>
    /// Reports a role for its world chat.
    /// </summary>
    public class WorldChatReport : Protocol
    {
        public const int PROTOCOL_TYPE = 118;

        public long src_roleid;
        public long dst_roleid;
        public uint uclient_sid;

        public WorldChatReport() : base(PROTOCOL_TYPE)
        {
        }

        public override object Clone()
        {
            return new WorldChatReport
            {
                src_roleid = src_roleid,
                dst_roleid = dst_roleid,
                uclient_sid = uclient_sid
            };
        }

        public override OctetsStream marshal(OctetsStream os)
        {
            // src_roleid precedes dst_roleid, and both are long. Swapping them would still parse
            // but would report the wrong role.
            os.marshal(src_roleid);
            os.marshal(dst_roleid);
            os.marshal(uclient_sid);
            return os;
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref src_roleid);
            os.unmarshal(ref dst_roleid);
            os.unmarshal(ref uclient_sid);
            return os;
        }

        internal override bool SizePolicy(int size)
        {
            // Only sizes of at most 256 pass.
            return size <= 256;
        }
    }
}
