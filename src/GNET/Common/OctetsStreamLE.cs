/*
 * Reads and writes values in little-endian byte order over the inherited byte buffer. Writes go
 * through Put or insert at the buffer's end. Reads go through Get and advance the private cursor
 * pos, so a stream can be filled and then read back from position 0. Each read checks the bytes
 * left with Need and throws MarshalException on a shortfall. A failed fixed-width read leaves pos
 * where it was.
 */
using System;
using GNET.Common.Util;

namespace GNET.Common
{
    /// <summary>
    /// Little-endian stream used for the game-server commands carried in LineData and for local
    /// settings. Byte blocks and strings are an int32 byte count followed by the bytes (the layout
    /// UEDataUtil.MarshalString writes).
    /// </summary>
    public class OctetsStreamLE : Octets
    {
        /// <summary>
        /// Read cursor only. The marshal methods never move it, and remain is count minus this
        /// value.
        /// </summary>
        private int pos;

        public OctetsStreamLE()
        {
        }

        public OctetsStreamLE(Octets o) : base(o)
        {
        }

        public override object Clone()
        {
            OctetsStreamLE os = new OctetsStreamLE(this);
            // The copy constructor takes the bytes, and copying the cursor here lets the clone
            // resume reading at the same offset.
            os.pos = pos;
            return os;
        }

        public int position() { return pos; }

        public OctetsStreamLE position(int p) { pos = p; return this; }

        public int remain() { return count - pos; }

        private void Need(int n)
        {
            // The n < 0 test rejects a negative length that unmarshal_bytes read from the data.
            if (n < 0 || pos + n > count)
                throw new MarshalException("stream underflow");
        }

        private OctetsStreamLE Put(ulong v, int n)
        {
            // Emits the low n bytes of v, lowest first. For example, marshal(0x01020304) gives 04
            // 03 02 01.
            for (int i = 0; i < n; i++)
                push_back((byte)(v >> (i * 8)));
            return this;
        }

        private ulong Get(int n)
        {
            Need(n);
            ulong v = 0;
            // Rebuilds the value from the lowest byte up, which reverses Put. Narrowing casts
            // restore negative numbers, so bytes FF FF read as a short give -1.
            for (int i = 0; i < n; i++)
                v |= (ulong)buffer[pos++] << (i * 8);
            return v;
        }

        public OctetsStreamLE marshal(byte x) { return Put(x, 1); }
        public OctetsStreamLE marshal(sbyte x) { return Put((byte)x, 1); }
        public OctetsStreamLE marshal(bool x) { return Put(x ? 1u : 0u, 1); }
        public OctetsStreamLE marshal(short x) { return Put((ushort)x, 2); }
        public OctetsStreamLE marshal(ushort x) { return Put(x, 2); }
        public OctetsStreamLE marshal(int x) { return Put((uint)x, 4); }
        public OctetsStreamLE marshal(uint x) { return Put(x, 4); }
        public OctetsStreamLE marshal(long x) { return Put((ulong)x, 8); }
        public OctetsStreamLE marshal(ulong x) { return Put(x, 8); }
        /// <summary>
        /// Floats and doubles are written as their raw IEEE bit patterns, so NaN payloads and -0
        /// survive the round trip.
        /// </summary>
        public OctetsStreamLE marshal(float x) { return Put((uint)BitConverter.SingleToInt32Bits(x), 4); }
        public OctetsStreamLE marshal(double x) { return Put((ulong)BitConverter.DoubleToInt64Bits(x), 8); }

        public OctetsStreamLE marshal(Octets o)
        {
            // The int32 length comes first, the layout that unmarshal_bytes expects.
            marshal(o.size());
            insert(size(), o.buffer, 0, o.size());
            return this;
        }

        public byte unmarshal_byte() { return (byte)Get(1); }
        public sbyte unmarshal_sbyte() { return (sbyte)Get(1); }
        public bool unmarshal_boolean() { return Get(1) != 0; }
        public short unmarshal_short() { return (short)Get(2); }
        public ushort unmarshal_ushort() { return (ushort)Get(2); }
        public int unmarshal_int() { return (int)Get(4); }
        public uint unmarshal_uint() { return (uint)Get(4); }
        public long unmarshal_long() { return (long)Get(8); }
        public ulong unmarshal_ulong() { return Get(8); }
        public float unmarshal_float() { return BitConverter.Int32BitsToSingle((int)Get(4)); }
        public double unmarshal_double() { return BitConverter.Int64BitsToDouble((long)Get(8)); }

        public byte[] unmarshal_bytes()
        {
            int len = unmarshal_int();
            // A bad length is checked before the array is allocated, so it throws instead of
            // allocating an oversized array.
            Need(len);
            byte[] r = new byte[len];
            Buffer.BlockCopy(buffer, pos, r, 0, len);
            pos += len;
            return r;
        }

        public Octets unmarshal_Octets() { return new Octets(unmarshal_bytes()); }

        public string unmarshal_String() { return unmarshal_Octets().getString(); }

        public string unmarshal_String(string encoding) { return unmarshal_Octets().getString(encoding); }
    }
}
