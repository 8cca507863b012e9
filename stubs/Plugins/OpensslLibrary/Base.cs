// Replaces the OpenSSL wrapper library's Base: owns a native handle and frees it once on Dispose.
using System;
using System.Runtime.CompilerServices;

// The game's wrappers (src/OpensslLibrary) override the library's internal members.
[assembly: InternalsVisibleTo("Game")]

namespace OpensslLibrary.Core
{
    public abstract class Base : IDisposable
    {
        protected IntPtr ptr;
        protected bool owner;
        protected bool isDisposed;

        protected Base(IntPtr ptr, bool takeOwnership)
        {
            this.ptr = ptr;
            this.owner = takeOwnership;
        }

        ~Base()
        {
            Dispose();
        }

        public IntPtr Handle
        {
            get { return ptr; }
        }

        /// <summary>
        /// Frees the handle when this wrapper owns it; later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (!isDisposed && owner && ptr != IntPtr.Zero)
            {
                OnDispose();
            }
            isDisposed = true;
            ptr = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        protected abstract void OnDispose();
    }
}
