// Replaces the OpenSSL wrapper library's BaseValueType: a handle whose value can be copied into a new handle.
using System;

namespace OpensslLibrary.Core
{
    public abstract class BaseValueType : Base
    {
        protected BaseValueType(IntPtr ptr, bool takeOwnership) : base(ptr, takeOwnership)
        {
        }

        /// <summary>
        /// A new native handle holding a copy of this value.
        /// </summary>
        internal abstract IntPtr DuplicateHandle();
    }
}
