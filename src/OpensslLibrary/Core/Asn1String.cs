/*
 * Wraps a native ASN1_STRING handle as a comparable value type. Constructors either allocate an
 * owned string or adopt an existing pointer. Data copies the native bytes into a new managed
 * array, and CompareTo and DuplicateHandle defer to OpenSSL's compare and duplicate functions.
 */
using System;
using System.Runtime.InteropServices;

namespace OpensslLibrary.Core
{
    public class Asn1String : BaseValueType, IComparable<Asn1String>
    {
        public Asn1String() : base(Native.ASN1_STRING_type_new(4), true)
        {
        }

        internal Asn1String(IntPtr ptr, bool takeOwnership) : base(ptr, takeOwnership)
        {
        }

        public Asn1String(byte[] data) : this()
        {
            // ASN1_STRING_set copies the bytes into the native string, so later changes to the
            // array do not affect it.
            Native.ExpectSuccess(Native.ASN1_STRING_set(ptr, data, data.Length));
        }

        public int Length
        {
            get
            {
                return Native.ASN1_STRING_length(ptr);
            }
        }

        public byte[] Data
        {
            get
            {
                IntPtr dataPtr = Native.ASN1_STRING_data(ptr);
                // Each read allocates a fresh array sized by Length, so callers may change the
                // result without touching the native data.
                byte[] bytes = new byte[Length];
                Marshal.Copy(dataPtr, bytes, 0, bytes.Length);
                return bytes;
            }
        }

        internal override IntPtr DuplicateHandle()
        {
            return Native.ASN1_STRING_dup(ptr);
        }

        protected override void OnDispose()
        {
            Native.ASN1_STRING_free(ptr);
        }

        public int CompareTo(Asn1String other)
        {
            return Native.ASN1_STRING_cmp(ptr, other.Handle);
        }
    }
}
