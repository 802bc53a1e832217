/*
 * Server side of a session; IsInitialized reports false when there is no native server session
 * pointer and otherwise asks Module1.jdv.
 */
using System;
using System.Runtime.InteropServices;

namespace PelleNia
{
    public class CServerSession : CSession
    {

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsInitialized()
        {
            IBaseServerSession* ptr = this.m_pSessionServer;
            bool result;
            if (ptr == null)
            {
                result = false;
            }
            else
            {
                bool isInitServer = Module1.jdv((Session*)ptr);
                // Keeps this object reachable until the native check returns.
                GC.KeepAlive(this);
                result = isInitServer;
            }
            return result;
        }

        internal unsafe IBaseServerSession* m_pSessionServer;

        internal unsafe X509Certificate* m_RemoteCert;

        internal uint m_ExpireTime;

        internal uint m_ExpiresAt;

        internal bool m_bStep1IsDone;
    }
}
