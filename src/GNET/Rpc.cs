using GNET.Common;

namespace GNET
{
    /// <summary>
    /// A request/reply protocol: xid, then the argument (request) or the result (reply). The top
    /// bit of xid marks a request. A received request is turned into its reply, so sending the
    /// same object back carries the result.
    /// </summary>
    public abstract class Rpc : Protocol
    {
        private const uint REQUEST = 0x80000000u;
        private static uint sNextXid = 0;

        public uint xid;
        public MarshalData argument;
        public MarshalData result;

        protected Rpc()
        {
            lock (typeof(Rpc))
            {
                sNextXid = (sNextXid + 1) & ~REQUEST;
                xid = sNextXid | REQUEST;
            }
        }

        public bool IsRequest() { return (xid & REQUEST) != 0; }

        public MarshalData GetArgument() { return argument; }

        public MarshalData GetResult() { return result; }

        public override OctetsStream marshal(OctetsStream os)
        {
            os.marshal(xid);
            return IsRequest() ? argument.marshal(os) : result.marshal(os);
        }

        public override OctetsStream unmarshal(OctetsStream os)
        {
            os.unmarshal(ref xid);
            if (IsRequest())
            {
                argument.unmarshal(os);
                xid &= ~REQUEST;
                return os;
            }
            return result.unmarshal(os);
        }
    }
}
