/*
 * Base for wrappers of native resources. An explicit Dispose releases at most once, guarded by
 * m_isDisposed, and suppresses finalization, while the finalizer calls the subclass's
 * UnmanagedRelease directly.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace PelleNia
{
    public abstract class BaseDispose : IDisposable
    {
        public BaseDispose()
        {
            this.m_isDisposed = false;
        }
        ~BaseDispose()
        {
            this.Dispose(false);
        }
        public void Dispose()
        {
            this.Dispose(true);
            // Comes after the release so the finalizer cannot run the release a second time.
            GC.SuppressFinalize(this);
        }
        private void ReleaseUnmanaged()
        {
            this.UnmanagedRelease();
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseOnce();
            }
            else
            {
                // Finalizer path: calls UnmanagedRelease without reading or setting m_isDisposed.
                this.ReleaseUnmanaged();
            }
        }
        private void ReleaseOnce()
        {
            bool isDisposed = this.m_isDisposed;
            if (!isDisposed)
            {
                this.UnmanagedRelease();
                // Set only after the release returns, so a release that throws leaves it false.
                this.m_isDisposed = true;
            }
        }
        internal bool m_isDisposed;
        internal abstract void UnmanagedRelease();
    }
}
