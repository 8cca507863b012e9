/*
 * Reads and writes network data over an Octets buffer. Writes always append at the end, while
 * reads advance pos from the start and check their bounds through Need, throwing MarshalException
 * on underflow. Fixed-size values go most significant byte first through Put and Get. Counts and
 * lengths use the variable-length compact_uint32 form, and blocks are a compact length followed by
 * the raw bytes. Begin and Rollback let a reader return to a marked position, for example after a
 * read throws.
 */
using System;
using GNET.Common.Util;

namespace GNET.Common
{
    /// <summary>
    /// Octets with a read position: network byte order (big-endian) values, lengths and counts as
    /// compact_uint32, Octets as a compact length followed by the bytes.
    /// </summary>
    public class OctetsStream : Octets
    {
        /// <summary>
        /// Read offset into buffer; writes never move it.
        /// </summary>
        private int pos;
        private int tranpos;

        public OctetsStream()
        {
        }

        /// <summary>
        /// Copies o's content and starts reading at offset 0.
        /// </summary>
        public OctetsStream(Octets o) : base(o)
        {
        }

        /// <summary>
        /// A stream reading o's bytes in place (no copy).
        /// </summary>
        public static OctetsStream wrap(Octets o)
        {
            // The stream shares o's array instead of copying it, and reading starts at 0.
            OctetsStream os = new OctetsStream();
            os.buffer = o.buffer;
            os.count = o.size();
            return os;
        }

        public override object Clone()
        {
            // Copies the content bytes and the read position; the Begin mark starts again at 0.
            OctetsStream os = new OctetsStream((Octets)this);
            os.pos = pos;
            return os;
        }

        public bool eos() { return pos == count; }

        public int position() { return pos; }

        public OctetsStream position(int p) { pos = p; return this; }

        public int remain() { return count - pos; }

        // Transaction: Begin marks the position, Rollback returns to it, Commit drops the mark.
        public OctetsStream Begin() { tranpos = pos; return this; }

        public OctetsStream Rollback() { pos = tranpos; return this; }

        /// <summary>
        /// Only returns the stream; the mark stays until the next Begin overwrites it.
        /// </summary>
        public OctetsStream Commit() { return this; }

        private void Need(int n)
        {
            // A negative n also throws, as when a length above int.MaxValue turns negative in an
            // int cast.
            if (n < 0 || pos + n > count)
                throw new MarshalException("stream underflow");
        }

        private OctetsStream Put(ulong v, int n)
        {
            // Appends the low n bytes of v, highest first; Put(0x1234, 2) appends 0x12 and then
            // 0x34.
            for (int i = n - 1; i >= 0; i--)
                push_back((byte)(v >> (i * 8)));
            return this;
        }

        private ulong Get(int n)
        {
            // Bounds are checked before any byte is consumed, so a failed read leaves pos
            // unchanged.
            Need(n);
            ulong v = 0;
            // Shifts each byte in below the earlier ones; reading 0x12, 0x34 with n 2 gives
            // 0x1234.
            for (int i = 0; i < n; i++)
                v = (v << 8) | buffer[pos++];
            return v;
        }

        public OctetsStream marshal(byte x) { return Put(x, 1); }
        public OctetsStream marshal(sbyte x) { return Put((byte)x, 1); }
        public OctetsStream marshal(bool x) { return Put(x ? 1u : 0u, 1); }
        public OctetsStream marshal(short x) { return Put((ushort)x, 2); }
        public OctetsStream marshal(ushort x) { return Put(x, 2); }
        /// <summary>
        /// Signed values go as their two's-complement bits; -1 writes FF FF FF FF.
        /// </summary>
        public OctetsStream marshal(int x) { return Put((uint)x, 4); }
        public OctetsStream marshal(uint x) { return Put(x, 4); }
        public OctetsStream marshal(long x) { return Put((ulong)x, 8); }
        public OctetsStream marshal(ulong x) { return Put(x, 8); }
        /// <summary>
        /// A float goes as its IEEE bit pattern, in the same byte order as an int.
        /// </summary>
        public OctetsStream marshal(float x) { return Put((uint)BitConverter.SingleToInt32Bits(x), 4); }
        public OctetsStream marshal(double x) { return Put((ulong)BitConverter.DoubleToInt64Bits(x), 8); }

        public OctetsStream marshal(Octets o)
        {
            // The length prefix comes first, then only the first size() bytes of o, so any spare
            // capacity in o's buffer is not sent.
            compact_uint32((uint)o.size());
            insert(size(), o.buffer, 0, o.size());
            return this;
        }

        // A string goes as the Octets of its text in the default encoding.
        public OctetsStream marshal(string s) { return marshal(new Octets(s)); }

        public OctetsStream marshal(Marshal m) { return m.marshal(this); }

        /// <summary>
        /// 1, 2, 4 or 5 bytes: below 0x80 as is; below 0x4000 with the top bits 10; below
        /// 0x20000000 with the top bits 110; else 0xE0 and the full value.
        /// </summary>
        public OctetsStream compact_uint32(uint x)
        {
            if (x < 0x80)
                return Put(x, 1);
            // OR-ing 0x8000 sets the top bits 10. For example, 300 (0x12C) is written as the two
            // bytes 0x81 and 0x2C.
            if (x < 0x4000)
                return Put(x | 0x8000, 2);
            // 0xC0000000 sets the top three bits to 110, and the remaining 29 bits carry the
            // value.
            if (x < 0x20000000)
                return Put(x | 0xC0000000, 4);
            // Values from 0x20000000 up take the 0xE0 marker byte and then all four bytes, five
            // bytes in total.
            Put(0xE0, 1);
            return Put(x, 4);
        }

        public uint uncompact_uint32()
        {
            Need(1);
            // The top three bits of the first byte select the form; only the five-byte marker is
            // skipped here, while the other forms strip their prefix bits with a mask.
            switch (buffer[pos] & 0xE0)
            {
                case 0xE0:
                    pos++;
                    return (uint)Get(4);
                case 0xC0:
                    // Masking removes the 110 prefix; the bytes C0 01 00 00 give 0x10000.
                    return (uint)Get(4) & 0x1FFFFFFF;
                case 0xA0:
                // The patterns 100 and 101 are both the two-byte form, because only the top two
                // bits 10 mark it. 0x81 0x2C masked with 0x3FFF gives 300 back.
                case 0x80:
                    return (uint)Get(2) & 0x3FFF;
                default:
                    // A clear top bit is the one-byte form, covering 0 to 0x7F.
                    return (uint)Get(1);
            }
        }

        /// <summary>
        /// The ref forms assign only after the read succeeds, so an underflow leaves x as it was.
        /// </summary>
        public OctetsStream unmarshal(ref byte x) { x = unmarshal_byte(); return this; }
        public OctetsStream unmarshal(ref sbyte x) { x = unmarshal_sbyte(); return this; }
        public OctetsStream unmarshal(ref bool x) { x = unmarshal_boolean(); return this; }
        public OctetsStream unmarshal(ref short x) { x = unmarshal_short(); return this; }
        public OctetsStream unmarshal(ref ushort x) { x = unmarshal_ushort(); return this; }
        public OctetsStream unmarshal(ref int x) { x = unmarshal_int(); return this; }
        public OctetsStream unmarshal(ref uint x) { x = unmarshal_uint(); return this; }
        public OctetsStream unmarshal(ref long x) { x = unmarshal_long(); return this; }
        public OctetsStream unmarshal(ref ulong x) { x = unmarshal_ulong(); return this; }
        public OctetsStream unmarshal(ref float x) { x = unmarshal_float(); return this; }
        public OctetsStream unmarshal(ref double x) { x = unmarshal_double(); return this; }

        /// <summary>
        /// Fills o in place with a compact-length-prefixed block.
        /// </summary>
        public OctetsStream unmarshal(Octets o)
        {
            uint len = uncompact_uint32();
            // Runs before replace, so a short block throws without changing o or pos.
            Need((int)len);
            // o receives its own copy of the bytes, which stays valid after this stream's buffer
            // changes.
            o.replace(buffer, pos, (int)len);
            pos += (int)len;
            return this;
        }

        public OctetsStream unmarshal(Marshal m) { return m.unmarshal(this); }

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

        public Octets unmarshal_Octets()
        {
            Octets o = new Octets();
            unmarshal(o);
            return o;
        }

        /// <summary>
        /// Decodes as UTF-16 little-endian, the same encoding marshal(string) writes.
        /// </summary>
        public string unmarshal_String() { return unmarshal_Octets().getString(); }

        public string unmarshal_String(string encoding) { return unmarshal_Octets().getString(encoding); }
    }
}
