using System;

namespace GNET.Common
{
    /// <summary>
    /// Base of the data records carried inside protocols (GNET.Rpcdata) and of Rpc arguments and
    /// results.
    /// </summary>
    public abstract class MarshalData : Marshal, ICloneable
    {
        public abstract object Clone();
        public abstract OctetsStream marshal(OctetsStream os);
        public abstract OctetsStream unmarshal(OctetsStream os);
    }
}
