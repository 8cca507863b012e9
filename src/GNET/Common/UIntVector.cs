/*
 * Holds uint values and writes them as a compact count followed by each value through
 * OctetsStream. unmarshal clears the list first, then refills it in stream order, so on success
 * the list holds only what was just read.
 */
using System;
using System.Collections.Generic;

namespace GNET.Common
{
    /// <summary>
    /// A list of uint marshalled as a compact_uint32 count followed by the values.
    /// </summary>
    public class UIntVector : List<uint>, Marshal, ICloneable
    {
        public object Clone()
        {
            UIntVector v = new UIntVector();
            v.AddRange(this);
            return v;
        }

        public OctetsStream marshal(OctetsStream os)
        {
            os.compact_uint32((uint)Count);
            foreach (uint x in this)
                os.marshal(x);
            return os;
        }

        public OctetsStream unmarshal(OctetsStream os)
        {
            Clear();
            uint n = os.uncompact_uint32();
            // A count larger than the bytes left is rejected before any value is read, so a forged
            // count cannot drive a long loop.
            if (n > (uint)os.remain())
                throw new Util.MarshalException("vector count " + n + " exceeds the stream");
            for (uint i = 0; i < n; i++)
                Add(os.unmarshal_uint());
            return os;
        }
    }
}
