// Replaces OpenSSL's native ASN1 string/integer calls (OpensslLibrary.Core.Native) with managed objects: each handle
// names an ASN1 string whose bytes live in unmanaged memory, as libcrypto keeps them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace OpensslLibrary.Core
{
    public static class Native
    {
        public const int V_ASN1_INTEGER = 2;
        public const int V_ASN1_OCTET_STRING = 4;
        public const int V_ASN1_NEG_INTEGER = 0x100 | V_ASN1_INTEGER;

        // One ASN1_STRING: its type and its bytes (unmanaged copy, so that ASN1_STRING_data can hand out a pointer).
        private class Asn1Object
        {
            public int type;
            public int length;
            public IntPtr data = IntPtr.Zero;
        }

        private static readonly Dictionary<long, Asn1Object> msObjects = new Dictionary<long, Asn1Object>();
        private static long msNextHandle = 0x1000;
        private static readonly object msLock = new object();

        /// <summary>
        /// Throws when a call reports failure (a result of 0 or less); returns the result otherwise.
        /// </summary>
        public static int ExpectSuccess(int ret)
        {
            if (ret <= 0)
            {
                throw new InvalidOperationException("OpenSSL call failed (" + ret + ")");
            }
            return ret;
        }

        public static IntPtr ASN1_STRING_type_new(int type)
        {
            Asn1Object obj = new Asn1Object();
            obj.type = type;
            lock (msLock)
            {
                long handle = msNextHandle;
                msNextHandle += 16;
                msObjects.Add(handle, obj);
                return new IntPtr(handle);
            }
        }

        public static IntPtr ASN1_INTEGER_new()
        {
            return ASN1_STRING_type_new(V_ASN1_INTEGER);
        }

        public static void ASN1_STRING_free(IntPtr a)
        {
            Asn1Object obj;
            lock (msLock)
            {
                if (!msObjects.TryGetValue(a.ToInt64(), out obj))
                {
                    return;
                }
                msObjects.Remove(a.ToInt64());
            }
            if (obj.data != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(obj.data);
            }
        }

        /// <summary>
        /// Times, integers and octet strings are all ASN1 strings, so they are freed alike.
        /// </summary>
        public static void ASN1_TIME_free(IntPtr a)
        {
            ASN1_STRING_free(a);
        }

        /// <summary>
        /// Replaces the bytes with a copy of the first len bytes of data; returns 1.
        /// </summary>
        public static int ASN1_STRING_set(IntPtr str, byte[] data, int len)
        {
            Asn1Object obj = Get(str);
            if (obj == null || len < 0 || (data == null && len > 0) || (data != null && len > data.Length))
            {
                return 0;
            }
            SetBytes(obj, data, len);
            return 1;
        }

        public static int ASN1_STRING_length(IntPtr x)
        {
            Asn1Object obj = Get(x);
            return obj != null ? obj.length : 0;
        }

        public static IntPtr ASN1_STRING_data(IntPtr x)
        {
            Asn1Object obj = Get(x);
            return obj != null ? obj.data : IntPtr.Zero;
        }

        public static IntPtr ASN1_STRING_dup(IntPtr a)
        {
            Asn1Object obj = Get(a);
            if (obj == null)
            {
                return IntPtr.Zero;
            }
            IntPtr copy = ASN1_STRING_type_new(obj.type);
            SetBytes(Get(copy), Bytes(obj), obj.length);
            return copy;
        }

        /// <summary>
        /// Orders by length, then by bytes, then by type, as libcrypto does.
        /// </summary>
        public static int ASN1_STRING_cmp(IntPtr a, IntPtr b)
        {
            Asn1Object x = Get(a);
            Asn1Object y = Get(b);
            if (x == null || y == null)
            {
                throw new ArgumentException("ASN1_STRING_cmp on a freed or unknown handle");
            }
            int diff = x.length - y.length;
            if (diff != 0)
            {
                return diff;
            }
            byte[] bx = Bytes(x);
            byte[] by = Bytes(y);
            for (int i = 0; i < bx.Length; i++)
            {
                if (bx[i] != by[i])
                {
                    return bx[i] - by[i];
                }
            }
            return x.type - y.type;
        }

        /// <summary>
        /// Stores the value as big-endian magnitude bytes; a negative value takes the negative-integer type.
        /// </summary>
        public static int ASN1_INTEGER_set(IntPtr a, int v)
        {
            Asn1Object obj = Get(a);
            if (obj == null)
            {
                return 0;
            }
            long magnitude = v < 0 ? -(long)v : v;
            List<byte> bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)(magnitude & 0xff));
                magnitude >>= 8;
            }
            while (magnitude != 0);
            obj.type = v < 0 ? V_ASN1_NEG_INTEGER : V_ASN1_INTEGER;
            SetBytes(obj, bytes.ToArray(), bytes.Count);
            return 1;
        }

        /// <summary>
        /// The value of an integer; 0 for no handle, -1 when it does not fit, as libcrypto answers.
        /// </summary>
        public static int ASN1_INTEGER_get(IntPtr a)
        {
            Asn1Object obj = Get(a);
            if (obj == null)
            {
                return 0;
            }
            bool negative = obj.type == V_ASN1_NEG_INTEGER;
            if (obj.type != V_ASN1_INTEGER && !negative)
            {
                return -1;
            }
            byte[] bytes = Bytes(obj);
            if (bytes.Length > 8)
            {
                return -1;
            }
            long value = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                value = (value << 8) | bytes[i];
            }
            if (negative)
            {
                value = -value;
            }
            if (value > int.MaxValue || value < int.MinValue)
            {
                return -1;
            }
            return (int)value;
        }

        private static Asn1Object Get(IntPtr handle)
        {
            lock (msLock)
            {
                Asn1Object obj;
                return msObjects.TryGetValue(handle.ToInt64(), out obj) ? obj : null;
            }
        }

        private static byte[] Bytes(Asn1Object obj)
        {
            byte[] bytes = new byte[obj.length];
            if (obj.length > 0)
            {
                Marshal.Copy(obj.data, bytes, 0, obj.length);
            }
            return bytes;
        }

        private static void SetBytes(Asn1Object obj, byte[] data, int len)
        {
            // libcrypto keeps a terminating zero after the bytes.
            IntPtr mem = Marshal.AllocHGlobal(len + 1);
            if (len > 0)
            {
                Marshal.Copy(data, 0, mem, len);
            }
            Marshal.WriteByte(mem, len, 0);
            if (obj.data != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(obj.data);
            }
            obj.data = mem;
            obj.length = len;
        }
    }
}
