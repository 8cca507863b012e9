/*
 * Managed wrapper over a native ASN.1 integer handle. The parameterless constructor allocates one
 * and takes ownership, and the int constructor then stores the value. Value and ToInt32 both read
 * through ASN1_INTEGER_get.
 */
using System;

namespace OpensslLibrary.Core
{
    internal class Asn1Integer : Base
    {
        internal Asn1Integer(IntPtr ptr, bool takeOwnership) : base(ptr, takeOwnership)
        {
        }

        public Asn1Integer() : base(Native.ASN1_INTEGER_new(), true)
        {
        }

        public Asn1Integer(int value) : this()
        {
            Value = value;
        }

        protected override void OnDispose()
        {
            Native.ASN1_TIME_free(ptr);
        }

        public int Value
        {
            get
            {
                return Native.ASN1_INTEGER_get(ptr);
            }
            set
            {
                Native.ExpectSuccess(Native.ASN1_INTEGER_set(ptr, value));
            }
        }

        /// <summary>
        /// Reads a raw handle directly without wrapping it, so no ownership is taken.
        /// </summary>
        public static int ToInt32(IntPtr ptr)
        {
            return Native.ASN1_INTEGER_get(ptr);
        }
    }
}
