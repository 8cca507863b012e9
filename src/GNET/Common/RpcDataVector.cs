using System;
using System.Collections.Generic;

namespace GNET.Common
{
    /// <summary>
    /// A list of records marshalled as a compact_uint32 count followed by each record.
    /// </summary>
    public class RpcDataVector<T> : List<T>, Marshal, ICloneable where T : Marshal, ICloneable, new()
    {
        public RpcDataVector()
        {
        }

        public object Clone()
        {
            RpcDataVector<T> v = new RpcDataVector<T>();
            foreach (T t in this)
                v.Add((T)t.Clone());
            return v;
        }

        public OctetsStream marshal(OctetsStream os)
        {
            os.compact_uint32((uint)Count);
            foreach (T t in this)
                t.marshal(os);
            return os;
        }

        public OctetsStream unmarshal(OctetsStream os)
        {
            Clear();
            uint n = os.uncompact_uint32();
            // A count far beyond the bytes left is malformed data, not a list to allocate.
            if (n > (uint)os.remain() + 1024u)
                throw new Util.MarshalException("vector count " + n + " exceeds the stream");
            for (uint i = 0; i < n; i++)
            {
                T t = new T();
                t.unmarshal(os);
                Add(t);
            }
            return os;
        }
    }
}
