using System;
using System.Text;

namespace GNET.Common
{
    /// <summary>
    /// A growable byte buffer: the unit of data the network core and the protocols pass around.
    /// buffer may be longer than size(); only the first size() bytes are content.
    /// </summary>
    public class Octets : ICloneable
    {
        public byte[] buffer;
        protected int count;

        // Text in protocol fields is UTF-16 little-endian ("UNICODE") unless a caller names another.
        public static readonly Encoding DefaultEncoding = Encoding.Unicode;

        public Octets() : this(0)
        {
        }

        public Octets(int capacity)
        {
            buffer = new byte[capacity];
            count = 0;
        }

        public Octets(byte[] data) : this(data, 0, data.Length)
        {
        }

        public Octets(byte[] data, int offset, int len)
        {
            buffer = new byte[len];
            Buffer.BlockCopy(data, offset, buffer, 0, len);
            count = len;
        }

        public Octets(Octets o) : this(o.buffer, 0, o.count)
        {
        }

        public Octets(string str) : this(DefaultEncoding.GetBytes(str ?? string.Empty))
        {
        }

        /// <summary>
        /// Wraps the bytes of str in the named encoding; buffer then holds exactly those bytes.
        /// </summary>
        public static Octets wrap(string str, string encoding)
        {
            byte[] data = GetEncoding(encoding).GetBytes(str ?? string.Empty);
            Octets o = new Octets();
            o.buffer = data;
            o.count = data.Length;
            return o;
        }

        /// <summary>
        /// Maps the encoding names the callers use ("UNICODE", "Unicode", "UTF8", "UTF-8" ...).
        /// </summary>
        public static Encoding GetEncoding(string name)
        {
            if (string.IsNullOrEmpty(name))
                return DefaultEncoding;
            switch (name.Replace("-", string.Empty).ToUpperInvariant())
            {
                case "UNICODE":
                case "UTF16":
                case "UTF16LE":
                    return Encoding.Unicode;
                case "UTF8":
                    return Encoding.UTF8;
                case "ASCII":
                    return Encoding.ASCII;
                default:
                    return Encoding.GetEncoding(name);
            }
        }

        public int size() { return count; }

        public int capacity() { return buffer.Length; }

        public Octets clear() { count = 0; return this; }

        /// <summary>
        /// Grows the storage to at least size bytes, keeping the content.
        /// </summary>
        public Octets reserve(int size)
        {
            if (size > buffer.Length)
            {
                byte[] tmp = new byte[size];
                Buffer.BlockCopy(buffer, 0, tmp, 0, count);
                buffer = tmp;
            }
            return this;
        }

        /// <summary>
        /// Sets the content length; new bytes are zero.
        /// </summary>
        public Octets resize(int size)
        {
            reserve(size);
            if (size > count)
                Array.Clear(buffer, count, size - count);
            count = size;
            return this;
        }

        private void Grow(int need)
        {
            if (need > buffer.Length)
                reserve(Math.Max(need, buffer.Length * 2));
        }

        public Octets insert(int pos, byte[] data, int offset, int len)
        {
            if (pos < 0 || pos > count)
                throw new ArgumentOutOfRangeException("pos");
            Grow(count + len);
            Buffer.BlockCopy(buffer, pos, buffer, pos + len, count - pos);
            Buffer.BlockCopy(data, offset, buffer, pos, len);
            count += len;
            return this;
        }

        public Octets insert(int pos, Octets data) { return insert(pos, data.buffer, 0, data.count); }

        public Octets erase(int from, int to)
        {
            if (from < 0 || to > count || from > to)
                throw new ArgumentOutOfRangeException("from");
            Buffer.BlockCopy(buffer, to, buffer, from, count - to);
            count -= to - from;
            return this;
        }

        public Octets push_back(byte b)
        {
            Grow(count + 1);
            buffer[count++] = b;
            return this;
        }

        /// <summary>
        /// Replaces the content with a copy of data.
        /// </summary>
        public Octets replace(byte[] data) { return replace(data, 0, data.Length); }

        public Octets replace(byte[] data, int offset, int len)
        {
            reserve(len);
            Buffer.BlockCopy(data, offset, buffer, 0, len);
            count = len;
            return this;
        }

        /// <summary>
        /// A copy of the content bytes.
        /// </summary>
        public byte[] getBytes()
        {
            byte[] r = new byte[count];
            Buffer.BlockCopy(buffer, 0, r, 0, count);
            return r;
        }

        public string getString() { return DefaultEncoding.GetString(buffer, 0, count); }

        public string getString(string encoding) { return GetEncoding(encoding).GetString(buffer, 0, count); }

        /// <summary>
        /// Logs the content as hex.
        /// </summary>
        public void dump()
        {
            BelraVex.UELogMan.LogMsg(ToString(), BelraVex.LoggerFile.LF_DEFAULT);
        }

        public override string ToString()
        {
            return BitConverter.ToString(buffer, 0, count);
        }

        public virtual object Clone() { return new Octets(this); }
    }
}
