/*
 * Client session state with native pointers; IsInitialized passes the client session, viewed as a
 * Session, to Module1.jdv.
 */
using System;
using System.Runtime.InteropServices;

namespace PelleNia
{
    public class CClientSession : CSession
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsInitialized()
        {
            bool isInitClient = Module1.jdv((Session*)this.m_sessionClient);
            // Keeps this object reachable until jdv returns.
            GC.KeepAlive(this);
            return isInitClient;
        }

        internal unsafe ClientSession* m_sessionClient;

        internal unsafe X509Certificate* m_RemoteCert;

        internal uint m_ExpireTime;

        internal uint m_ExpiresAt;

        internal bool m_bStep1IsDone;
    }
}
