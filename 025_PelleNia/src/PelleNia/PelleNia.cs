/*
 * Wraps native cryptographic objects in managed classes that hold raw pointers to native buffers,
 * ciphers, queues and PKI objects, pass them to helper functions on Module1, and release them in
 * UnmanagedRelease overrides of BaseDispose. Each native call is followed by GC.KeepAlive, so the
 * wrapper cannot be collected, and its release cannot run, while native code still uses the
 * pointer. Notifications from the native side reach callers through CLibrary's static events,
 * which are shared by every CLibrary instance. ModuleUninitializer keeps a lock-guarded stack of
 * handlers and runs them when the domain unloads or the process exits. The trailing structs
 * reserve fixed byte sizes for native types whose fields are not exposed.
 */
[assembly: System.Reflection.AssemblyDelaySign(false)]
[assembly: System.Reflection.AssemblyKeyFile("")]
[assembly: System.Reflection.AssemblyKeyName("")]
[assembly: System.Reflection.AssemblyVersion("2.8.45.4532")]
[assembly: System.Reflection.AssemblyTrademark("")]
[assembly: System.Reflection.AssemblyCompany("Example Labs")]
[assembly: System.Reflection.AssemblyDescription(".NET wrapper for AMCryptoLite")]
[assembly: System.Reflection.AssemblyTitle("PelleNia")]
[assembly: System.Reflection.AssemblyConfiguration("")]
[assembly: System.Reflection.AssemblyCulture("")]
[assembly: System.Reflection.AssemblyDefaultAlias("")]
[assembly: System.Security.AllowPartiallyTrustedCallers]
[assembly: System.CLSCompliant(true)]
[assembly: System.Security.SecurityCritical]


namespace PelleNia
{
    public partial class CTimeStamp : PelleNia.BaseDispose
    {
        /// <summary>
        /// Points to a native SYSTEMTIME, eight 16-bit fields or 16 bytes, which matches the size
        /// that UnmanagedRelease passes to delete. SetStampTime passes it as the output buffer for
        /// the conversion.
        /// </summary>
        private unsafe _SYSTEMTIME* m_stTime;
        /// <summary>
        /// Set only by SetStampTime and cleared only by Reset; this flag, not the buffer's
        /// contents, tells callers whether a time has been stored.
        /// </summary>
        private bool m_bIsAvailable;

        /// <summary>
        /// The bool is marshalled as a single byte for native callers instead of the default
        /// four-byte BOOL.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool IsStampAvailable()
        {
            return m_bIsAvailable;
        }

        /// <summary>
        /// Converts the DateTime to an OLE Automation date, a double holding whole days from the
        /// OLE base date plus the time of day as a fraction, then has native code expand it into
        /// the SYSTEMTIME buffer. For example, 36 hours after the base becomes 1.5, and 1.5 becomes
        /// day 1 at 12:00.
        /// </summary>
        public unsafe void SetStampTime([System.Runtime.InteropServices.In] System.DateTime srcTime)
        {
            double oaDate;
            System.DateTime time = srcTime;
            // ToOADate ignores DateTime.Kind, so local and UTC values with the same ticks produce
            // the same stored time.
            oaDate = time.ToOADate();
            Module1.VariantTimeToSystemTime(oaDate, m_stTime);
            // The flag is set only after the native write returns, so an exception from the
            // conversion leaves the earlier availability unchanged.
            m_bIsAvailable = true;
        }

        /// <summary>
        /// Only the flag is cleared; the buffer keeps the last time until the next SetStampTime
        /// overwrites it.
        /// </summary>
        public void Reset()
        {
            m_bIsAvailable = false;
        }

        /// <summary>
        /// Frees the SYSTEMTIME buffer with the same 16-byte size it holds; KeepAlive keeps this
        /// object reachable until delete returns.
        /// </summary>
        internal override unsafe void UnmanagedRelease()
        {
            Module1.delete((void*)m_stTime, 16ul);
            System.GC.KeepAlive((object)this);
        }
    }


    /// <summary>
    /// Both protected counters start at zero, and nothing in this class changes them afterwards.
    /// </summary>
    public class CCRLStorage
    {
        protected int m_iNumContainer;
        /// <summary>
        /// An int that is given only the values zero or nonzero, despite the bool-style prefix.
        /// </summary>
        protected int m_bFull;

        public CCRLStorage()
        {
            m_iNumContainer = 0;
            m_bFull = 0;
        }
    }


    public partial class CEnvelopIterator : PelleNia.BaseDispose
    {
        /// <summary>
        /// Native blob whose bytes End and GetEnvelopedData copy into a new managed array on each
        /// call.
        /// </summary>
        private unsafe Blob* m_EndBlob;
        private unsafe ICipher* m_CryptCtx;
        /// <summary>
        /// Guards both readers. End clears it, so after End any further End or GetEnvelopedData
        /// call throws InvalidArgs until the flag is set again.
        /// </summary>
        private bool m_IsInit;

        /// <summary>
        /// Finishes the iteration and returns the blob's bytes. A second End call on the same
        /// iterator throws InvalidArgs because the first call has already cleared the flag.
        /// </summary>
        public unsafe byte[] End()
        {
            if (!m_IsInit)
            {
                throw new AMCryptoException(AMCryptoErrorCode.InvalidArgs);
            }

            // The flag is cleared before the copy, so if Blob2BA throws, the iterator still counts
            // as ended.
            m_IsInit = false;
            byte[] data = Module1.Blob2BA(m_EndBlob);
            System.GC.KeepAlive((object)this);
            return data;
        }

        /// <summary>
        /// Reads the same blob as End but leaves the flag set, so it can be called any number of
        /// times before End.
        /// </summary>
        public unsafe byte[] GetEnvelopedData()
        {
            if (!m_IsInit)
            {
                throw new AMCryptoException(AMCryptoErrorCode.InvalidArgs);
            }

            byte[] data = Module1.Blob2BA(m_EndBlob);
            System.GC.KeepAlive((object)this);
            return data;
        }
    }


    public partial class CDevelopIterator : PelleNia.BaseDispose
    {
        /// <summary>
        /// Native cipher context; End does not touch it, and only the flag changes.
        /// </summary>
        private unsafe GOST28147* m_CryptCtx;
        private bool m_IsInit;

        /// <summary>
        /// Only marks the iterator as finished; calling it twice throws InvalidArgs on the second
        /// call.
        /// </summary>
        public void End()
        {
            if (!m_IsInit)
            {
                throw new AMCryptoException(AMCryptoErrorCode.InvalidArgs);
            }

            m_IsInit = false;
        }
    }


    /// <summary>
    /// Read-only holder for one verification outcome. Its properties return the stored references
    /// themselves, so changing the SignedData array changes what every other reader sees.
    /// </summary>
    public class CVerifyResult
    {
        private byte[] m_SignedData;
        private PelleNia.CCertificate m_SignerCert;
        private PelleNia.CTimeStamp m_TimeStamp;

        public byte[] SignedData
        {
            get
            {
                return m_SignedData;
            }
        }

        public PelleNia.CCertificate SignerCert
        {
            get
            {
                return m_SignerCert;
            }
        }

        public PelleNia.CTimeStamp TimeStamp
        {
            get
            {
                return m_TimeStamp;
            }
        }

        /// <summary>
        /// Stores the arguments as given, without null checks or copies.
        /// </summary>
        internal CVerifyResult(byte[] signedData, PelleNia.CCertificate signerCert, PelleNia.CTimeStamp timeStamp)
        {
            m_SignedData = signedData;
            m_SignerCert = signerCert;
            m_TimeStamp = timeStamp;
        }

        /// <summary>
        /// Leaves all three fields null, so every property of a result built this way returns null.
        /// </summary>
        internal CVerifyResult()
        {
        }
    }


    public class Extensions : PelleNia.BaseDispose
    {
        /// <summary>
        /// Native PKI extensions object, handed to release_extensions when the wrapper is released.
        /// </summary>
        private unsafe pki.IPKIExtensions* extensions_;

        internal override unsafe void UnmanagedRelease()
        {
            Module1.release_extensions(extensions_);
            System.GC.KeepAlive((object)this);
        }
    }


    public class CVerifyResults : PelleNia.BaseDispose
    {
        /// <summary>
        /// Native queue owned by this wrapper; AddRenge passes it to native code together with the
        /// incoming range.
        /// </summary>
        private unsafe QueueHandle* m_resultList;
        private unsafe Blob* m_content;

        /// <summary>
        /// Each read calls into native code on the queue pointer, and nothing is cached on the
        /// managed side.
        /// </summary>
        public unsafe int Count
        {
            get
            {
                // The native result is cast to int before it is returned.
                int count = (int)Module1.jbf(m_resultList);
                System.GC.KeepAlive((object)this);
                return count;
            }
        }

        /// <summary>
        /// A wrapper whose queue pointer is null skips both calls. Otherwise jbg runs on the queue
        /// before its 8-byte allocation goes to delete, so jbg never sees freed memory.
        /// </summary>
        internal override unsafe void UnmanagedRelease()
        {
            QueueHandle* list;
            QueueHandle* current = m_resultList;
            if (current != null)
            {
                list = current;
                Module1.jbg(list);
                Module1.delete((void*)list, 8ul);
            }

            System.GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Passes the wrapper's queue and the caller's range to native code; KeepAlive prevents
        /// this wrapper from being released before the call returns.
        /// </summary>
        internal unsafe void AddRenge(QueueHandle* range)
        {
            Module1.jiu(m_resultList, range);
            System.GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Passes the stored content blob and the incoming one to native code, with the same
        /// KeepAlive guard as AddRenge.
        /// </summary>
        internal unsafe void SetContent(Blob* content)
        {
            Module1.iza(m_content, content);
            System.GC.KeepAlive((object)this);
        }
    }


    public partial class CLibrary : System.IDisposable
    {
        /// <summary>
        /// These six delegate fields are static, so a handler subscribed through any CLibrary
        /// instance, or through the type, receives every raise in the domain.
        /// </summary>
        private static PelleNia.CLibrary.dOCSPRequest m_OCSPRequest;
        private static PelleNia.CLibrary.dTSPRequest m_TSPRequest;
        private static PelleNia.CLibrary.dCRLsDownload m_CRLsDownload;
        private static PelleNia.CLibrary.dErrorLog m_ErrorLog;
        private static PelleNia.CLibrary.dActiveState m_ActiveState;
        private static PelleNia.CLibrary.dCryptoTransformType m_CryptoTransformType;

        public CLibrary()
        {
        }

        /// <summary>
        /// Empty; Dispose(true) calls it, so any managed cleanup added to this class belongs here.
        /// </summary>
        private void ReleaseManaged()
        {
        }

        /// <summary>
        /// Because the accessors are Synchronized and static, concurrent add and remove calls on
        /// the type are serialized. Combine with a null field returns the new handler, and removing
        /// the last handler sets the field back to null.
        /// </summary>
        public static event PelleNia.CLibrary.dOCSPRequest OnOCSPRequest
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_OCSPRequest = (PelleNia.CLibrary.dOCSPRequest)(object)System.Delegate.Combine((System.Delegate)m_OCSPRequest, (System.Delegate)value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_OCSPRequest = (PelleNia.CLibrary.dOCSPRequest)(object)System.Delegate.Remove((System.Delegate)m_OCSPRequest, (System.Delegate)value);
            }
        }

        /// <summary>
        /// The field is copied to a local before the null check, so a remove on another thread
        /// between the check and the call cannot cause a null dereference.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected static void raise_OnOCSPRequest(int value0, string value1, string value2, string value3, string value4, string value5)
        {
            PelleNia.CLibrary.dOCSPRequest handler = m_OCSPRequest;
            if (handler != null)
            {
                handler.Invoke(value0, value1, value2, value3, value4, value5);
            }
        }

        /// <summary>
        /// Adding the same handler twice makes it run twice per raise; a single remove takes off
        /// only the last occurrence.
        /// </summary>
        public static event PelleNia.CLibrary.dTSPRequest OnTSPRequest
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_TSPRequest = (PelleNia.CLibrary.dTSPRequest)(object)System.Delegate.Combine((System.Delegate)m_TSPRequest, (System.Delegate)value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_TSPRequest = (PelleNia.CLibrary.dTSPRequest)(object)System.Delegate.Remove((System.Delegate)m_TSPRequest, (System.Delegate)value);
            }
        }

        /// <summary>
        /// The fifth argument is a boxed value that may be null, and handlers must unbox it to its
        /// real type.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected static void raise_OnTSPRequest(int value0, string value1, string value2, string value3, System.ValueType value4)
        {
            PelleNia.CLibrary.dTSPRequest handler = m_TSPRequest;
            if (handler != null)
            {
                handler.Invoke(value0, value1, value2, value3, value4);
            }
        }

        /// <summary>
        /// Subscription works the same way as for the other events: synchronized add and remove on
        /// a static multicast field.
        /// </summary>
        public static event PelleNia.CLibrary.dCRLsDownload OnCRLsDownload
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_CRLsDownload = (PelleNia.CLibrary.dCRLsDownload)(object)System.Delegate.Combine((System.Delegate)m_CRLsDownload, (System.Delegate)value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_CRLsDownload = (PelleNia.CLibrary.dCRLsDownload)(object)System.Delegate.Remove((System.Delegate)m_CRLsDownload, (System.Delegate)value);
            }
        }

        /// <summary>
        /// If one handler throws, the handlers after it in the invocation list do not run, and the
        /// exception propagates to the caller of the raise method.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected static void raise_OnCRLsDownload(int value0, string value1, string value2, string value3, string value4)
        {
            PelleNia.CLibrary.dCRLsDownload handler = m_CRLsDownload;
            if (handler != null)
            {
                handler.Invoke(value0, value1, value2, value3, value4);
            }
        }

        /// <summary>
        /// Error-log subscribers receive region, code, data type and a raw byte payload.
        /// </summary>
        public static event PelleNia.CLibrary.dErrorLog OnErrorLog
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_ErrorLog = (PelleNia.CLibrary.dErrorLog)(object)System.Delegate.Combine((System.Delegate)m_ErrorLog, (System.Delegate)value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_ErrorLog = (PelleNia.CLibrary.dErrorLog)(object)System.Delegate.Remove((System.Delegate)m_ErrorLog, (System.Delegate)value);
            }
        }

        /// <summary>
        /// The byte array passed in is handed to every handler by reference, so a handler that
        /// changes it affects the handlers that run after it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected static void raise_OnErrorLog(int value0, int value1, int value2, byte[] value3)
        {
            PelleNia.CLibrary.dErrorLog handler = m_ErrorLog;
            if (handler != null)
            {
                handler.Invoke(value0, value1, value2, value3);
            }
        }

        /// <summary>
        /// Reads of the static fields in the raise methods take no lock; only add and remove are
        /// serialized.
        /// </summary>
        public static event PelleNia.CLibrary.dActiveState OnActiveState
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_ActiveState = (PelleNia.CLibrary.dActiveState)(object)System.Delegate.Combine((System.Delegate)m_ActiveState, (System.Delegate)value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_ActiveState = (PelleNia.CLibrary.dActiveState)(object)System.Delegate.Remove((System.Delegate)m_ActiveState, (System.Delegate)value);
            }
        }

        /// <summary>
        /// A raise with no subscribers does nothing.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected static void raise_OnActiveState(string value0)
        {
            PelleNia.CLibrary.dActiveState handler = m_ActiveState;
            if (handler != null)
            {
                handler.Invoke(value0);
            }
        }

        /// <summary>
        /// Last of the six static events; it carries a single string like OnActiveState.
        /// </summary>
        public static event PelleNia.CLibrary.dCryptoTransformType OnCryptoTransformType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_CryptoTransformType = (PelleNia.CLibrary.dCryptoTransformType)(object)System.Delegate.Combine((System.Delegate)m_CryptoTransformType, (System.Delegate)value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_CryptoTransformType = (PelleNia.CLibrary.dCryptoTransformType)(object)System.Delegate.Remove((System.Delegate)m_CryptoTransformType, (System.Delegate)value);
            }
        }

        /// <summary>
        /// Same copy-then-check pattern as the other raise methods.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        protected static void raise_OnCryptoTransformType(string value0)
        {
            PelleNia.CLibrary.dCryptoTransformType handler = m_CryptoTransformType;
            if (handler != null)
            {
                handler.Invoke(value0);
            }
        }

        /// <summary>
        /// Returns a fixed literal that matches the assembly version attribute rather than reading
        /// it at run time.
        /// </summary>
        public static string GetVersion()
        {
            return "2.8.45.4532";
        }

        /// <summary>
        /// Passes zero to each of the four callback-registration functions, then calls PKIDeinit
        /// last. The managed static event subscriptions are left in place and stay attached.
        /// </summary>
        public unsafe void DeInitialize()
        {
            Module1.jgk(0L);
            Module1.jgu(0L);
            Module1.jgh(0L);
            Module1.SetErrorLogCallbackProc(0L);
            Module1.PKIDeinit();
        }

        /// <summary>
        /// Checks for null before creating the certificate. Any exception from LoadFromBin
        /// propagates, and the certificate is not returned.
        /// </summary>
        public PelleNia.CCertificate CertificateFromBin([System.Runtime.InteropServices.In] byte[] binary)
        {
            if (binary == null)
            {
                throw new System.ArgumentNullException("binary");
            }

            PelleNia.CCertificate certificate = new PelleNia.CCertificate();
            certificate.LoadFromBin(binary);
            return certificate;
        }

        /// <summary>
        /// The data argument is checked before the session, so a call with both null throws
        /// ArgumentNullException naming "toDecrypt". The actual work is delegated to the session.
        /// </summary>
        public byte[] DecryptData([System.Runtime.InteropServices.In] PelleNia.CSession session, [System.Runtime.InteropServices.In] byte[] toDecrypt)
        {
            if (toDecrypt == null)
            {
                throw new System.ArgumentNullException("toDecrypt");
            }

            if (session == null)
            {
                throw new System.ArgumentNullException("session");
            }

            byte[] result = session.DecryptData(toDecrypt);
            System.GC.KeepAlive((object)this);
            return result;
        }

        /// <summary>
        /// Same argument order and delegation as DecryptData, so a call with both null reports
        /// "toEncrypt".
        /// </summary>
        public byte[] EncryptData([System.Runtime.InteropServices.In] PelleNia.CSession session, [System.Runtime.InteropServices.In] byte[] toEncrypt)
        {
            if (toEncrypt == null)
            {
                throw new System.ArgumentNullException("toEncrypt");
            }

            if (session == null)
            {
                throw new System.ArgumentNullException("session");
            }

            byte[] result = session.EncryptData(toEncrypt);
            System.GC.KeepAlive((object)this);
            return result;
        }

        /// <summary>
        /// Internal entry point that reads the same field as raise_OnOCSPRequest, so both paths
        /// reach the same subscribers.
        /// </summary>
        internal static void raiseOCSPRequest(int error, string ocspServ, string proxyServ, string proxyUser, string issuer, string serial)
        {
            PelleNia.CLibrary.dOCSPRequest handler = m_OCSPRequest;
            if (handler != null)
            {
                handler.Invoke(error, ocspServ, proxyServ, proxyUser, issuer, serial);
            }
        }

        /// <summary>
        /// The time argument arrives boxed and is forwarded unchanged, null included.
        /// </summary>
        internal static void raiseTSPRequest(int error, string tspServ, string proxyServ, string proxyUser, System.ValueType time)
        {
            PelleNia.CLibrary.dTSPRequest handler = m_TSPRequest;
            if (handler != null)
            {
                handler.Invoke(error, tspServ, proxyServ, proxyUser, time);
            }
        }

        /// <summary>
        /// Forwards both paths and the proxy settings to OnCRLsDownload subscribers in the order it
        /// receives them.
        /// </summary>
        internal static void raiseCRLsDownload(int error, string proxyServ, string proxyUser, string crlPath1, string crlPath2)
        {
            PelleNia.CLibrary.dCRLsDownload handler = m_CRLsDownload;
            if (handler != null)
            {
                handler.Invoke(error, proxyServ, proxyUser, crlPath1, crlPath2);
            }
        }

        /// <summary>
        /// Forwards the error payload array by reference to OnErrorLog subscribers.
        /// </summary>
        internal static void raiseErrorLog(int errorRegion, int error, int errorDataType, byte[] errorData)
        {
            PelleNia.CLibrary.dErrorLog handler = m_ErrorLog;
            if (handler != null)
            {
                handler.Invoke(errorRegion, error, errorDataType, errorData);
            }
        }

        /// <summary>
        /// Forwards the state string to OnActiveState subscribers, unchanged and without a null
        /// check.
        /// </summary>
        internal static void raiseActiveState(string activeState)
        {
            PelleNia.CLibrary.dActiveState handler = m_ActiveState;
            if (handler != null)
            {
                handler.Invoke(activeState);
            }
        }

        /// <summary>
        /// Forwards the transform-type string to OnCryptoTransformType subscribers, unchanged and
        /// without a null check.
        /// </summary>
        internal static void raiseCryptoTransformType(string cryptoTransformType)
        {
            PelleNia.CLibrary.dCryptoTransformType handler = m_CryptoTransformType;
            if (handler != null)
            {
                handler.Invoke(cryptoTransformType);
            }
        }

        /// <summary>
        /// Only the disposing path does anything, so a call with false releases nothing.
        /// </summary>
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseManaged();
            }
        }

        /// <summary>
        /// Runs the managed cleanup, then tells the GC that no finalizer run is needed for this
        /// object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize((object)this);
        }
    }
}


namespace PelleNia
{
    public class RDName : PelleNia.BaseDispose
    {
        /// <summary>
        /// Native name object, released through release_name.
        /// </summary>
        private unsafe pki.IName* name_;

        /// <summary>
        /// KeepAlive after the native call keeps this wrapper reachable until release_name returns.
        /// </summary>
        internal override unsafe void UnmanagedRelease()
        {
            Module1.release_name(name_);
            System.GC.KeepAlive((object)this);
        }

        private static int default_max_size = 64;
    }
}


namespace PelleNia
{
    /// <summary>
    /// Every member that does work is static; an instance carries no state.
    /// </summary>
    public class CLicence
    {
        /// <summary>
        /// Returns true or throws and never returns false. Only a native result of exactly 1
        /// passes; a result of 0, 2 or any other value throws WrongContent.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public static bool VerifyLicenceCRC([System.Runtime.InteropServices.In] byte[] Licence)
        {
            if (Module1.hrj(Licence) != 1)
            {
                throw new AMCryptoException(AMCryptoErrorCode.WrongContent);
            }

            return true;
        }

        /// <summary>
        /// The out value is preset to default(DateTime), which equals DateTime.MinValue, so if
        /// native code does not write to it, the caller receives that value. The licence array is
        /// passed without a null check.
        /// </summary>
        public static void GetLicenceTime([System.Runtime.InteropServices.In] byte[] Licence, out System.DateTime LicenceValidTime)
        {
            LicenceValidTime = default(System.DateTime);
            Module1.hrk(Licence, ref LicenceValidTime);
        }

        /// <summary>
        /// Starts from 0, so 0 is returned whenever native code leaves the value unwritten.
        /// </summary>
        public static int GetLicenceType([System.Runtime.InteropServices.In] byte[] Licence)
        {
            int type = default(int);
            Module1.hrl(Licence, ref type);
            return type;
        }

        public CLicence()
        {
        }
    }
}


namespace ModuleLoadSupport
{
    /// <summary>
    /// Carries only a message and an optional inner exception; the protected constructor exists for
    /// deserialization.
    /// </summary>
    [System.Serializable]
    internal class Exception : System.Exception
    {
        protected Exception(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public Exception(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public Exception(string message) : base(message)
        {
        }
    }

    [System.Serializable]
    internal class ModuleLoadException : System.Exception
    {

        /// <summary>
        /// Message prefix for the case where handling a module-load failure itself throws a second
        /// exception.
        /// </summary>
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
        protected ModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException)
        {
        }

        public ModuleLoadException(string message) : base(message)
        {
        }
    }

    [System.Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {

        /// <summary>
        /// Slot 0 is the runtime type, 1 the message, 2 the primary (inner) exception text and 3
        /// the nested exception text.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        private System.Exception m_NestedException;
        /// <summary>
        /// Reads the "NestedException" entry. This key must stay identical to the one GetObjectData
        /// writes, or deserialization cannot find the value.
        /// </summary>
        protected ModuleLoadExceptionHandlerException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            string name;
            System.Type type = typeof(System.Exception);
            name = "NestedException";
            NestedException = (System.Exception)info.GetValue(name, type);
            System.GC.KeepAlive((object)this);
        }

        /// <summary>
        /// Keeps the primary failure as InnerException and the later failure separately as
        /// NestedException.
        /// </summary>
        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public System.Exception NestedException
        {
            get
            {
                return m_NestedException;
            }

            set
            {
                m_NestedException = value;
            }
        }

        /// <summary>
        /// Null message, inner or nested parts become empty strings, so the output keeps every
        /// delimiter line. For example, with no inner and no nested exception, both Start/End
        /// blocks appear with nothing between them.
        /// </summary>
        public override string ToString()
        {
            object[] args;
            string nestedText, innerText;
            if (InnerException != null)
            {
                innerText = InnerException.ToString();
            }
            else
            {
                innerText = string.Empty;
            }

            if (NestedException != null)
            {
                nestedText = NestedException.ToString();
            }
            else
            {
                nestedText = string.Empty;
            }

            args = new object[4];
            string nestedPart, innerPart, messagePart;
            System.Type type = GetType();
            args[0] = type;
            if (Message != null)
            {
                messagePart = Message;
            }
            else
            {
                messagePart = string.Empty;
            }

            args[1] = messagePart;
            if (innerText != null)
            {
                innerPart = innerText;
            }
            else
            {
                innerPart = string.Empty;
            }

            args[2] = innerPart;
            if (nestedText != null)
            {
                nestedPart = nestedText;
            }
            else
            {
                nestedPart = string.Empty;
            }

            args[3] = nestedPart;
            string result = string.Format(formatString, args);
            System.GC.KeepAlive((object)this);
            return result;
        }

        /// <summary>
        /// Writes the base exception data first, then the nested exception under the key that the
        /// deserialization constructor reads. Declaring the type as System.Exception allows a null
        /// value to be stored.
        /// </summary>
        [System.Security.SecurityCritical]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            System.Exception nested;
            System.Type type = typeof(System.Exception);
            nested = NestedException;
            info.AddValue("NestedException", (object)nested, type);
            System.GC.KeepAlive((object)this);
        }
    }

    /// <summary>
    /// Handlers are kept on a Stack, and enumerating a Stack yields the most recently pushed item
    /// first. If A is added and then B, unload runs B and then A.
    /// </summary>
    internal class ModuleUninitializer : System.Collections.Stack
    {
        /// <summary>
        /// Single lock shared by AddHandler and the unload callback.
        /// </summary>
        private static object @lock;
        internal static ModuleUninitializer _ModuleUninitializer;
        /// <summary>
        /// PrepareDelegate prepares the handler's code when it is added, ahead of unload. The
        /// lockTaken flag makes the finally block exit the monitor only when Enter actually
        /// acquired it.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        internal void AddHandler(System.EventHandler handler)
        {
            bool lockTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                System.Threading.Monitor.Enter(@lock, ref lockTaken);
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate((System.Delegate)handler);
                Push((object)handler);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(@lock);
                }
            }
        }

        /// <summary>
        /// Creates the lock before the singleton, because the instance constructor and the later
        /// handler calls depend on it.
        /// </summary>
        [System.Security.SecurityCritical]
        static ModuleUninitializer()
        {
            @lock = new object();
            _ModuleUninitializer = new ModuleUninitializer();
        }

        /// <summary>
        /// Subscribes one callback to both DomainUnload and ProcessExit, so registered handlers run
        /// on whichever event the runtime raises.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        private ModuleUninitializer()
        {
            System.EventHandler handler = new System.EventHandler(SingletonDomainUnload);
            System.AppDomain.CurrentDomain.DomainUnload += handler;
            System.AppDomain.CurrentDomain.ProcessExit += handler;
        }

        /// <summary>
        /// Runs every handler while holding the lock and leaves them on the stack. A handler that
        /// calls AddHandler on the same thread re-enters the monitor and pushes during enumeration,
        /// which makes the next MoveNext throw InvalidOperationException. An exception from any
        /// handler stops the remaining ones, but the lock is still released.
        /// </summary>
        [System.Runtime.ConstrainedExecution.PrePrepareMethod]
        [System.Security.SecurityCritical]
        private void SingletonDomainUnload(object source, System.EventArgs arguments)
        {
            System.Collections.IEnumerator enumerator;
            System.IDisposable disposable;
            bool lockTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                System.Threading.Monitor.Enter(@lock, ref lockTaken);
                enumerator = GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        ((System.EventHandler)enumerator.Current).Invoke(source, arguments);
                    }
                }
                finally
                {
                    disposable = (object)enumerator as System.IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(@lock);
                }
            }
        }
    }

    /// <summary>
    /// Has only a parameterless constructor and the serialization constructor, so it carries no
    /// message of its own.
    /// </summary>
    [System.Serializable]
    internal class OpenMPWithMultipleAppdomainsException : System.Exception
    {
        protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        public OpenMPWithMultipleAppdomainsException()
        {
        }
    }
}


/// <summary>
/// Size fixes the managed size at 26 bytes even though the declared field covers only 8; the struct
/// is only moved around as a block of that size.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 26)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeBlock26
{
    /// <summary>
    /// Private and never read; it exists only so the struct has a declared field.
    /// </summary>
    private long reserved;
}


/// <summary>
/// Same pattern as NativeBlock26, with a size of 118 bytes.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 118)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeBlock118
{
    private long reserved;
}


[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 27)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeBlock27
{
    private long reserved;
}


[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeBlock28
{
    private long reserved;
}


[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 30)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeBlock30
{
    private long reserved;
}


[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 31)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeBlock31
{
    private long reserved;
}


/// <summary>
/// Same pattern again; only the Size value differs between these blocks.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 166)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeBlock166
{
    private long reserved;
}


[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 170)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeBlock170
{
    private long reserved;
}


[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 32)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeBlock32
{
    private long reserved;
}


[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 33)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeBlock33
{
    private long reserved;
}


/// <summary>
/// Declares a 186-byte block; like the others, its contents are never read on the managed side.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 186)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeBlock186
{
    private long reserved;
}


[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 190)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeBlock190
{
    private long reserved;
}


/// <summary>
/// Last fixed-size block, 191 bytes, declared the same way as the others.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 191)]
[System.Runtime.CompilerServices.UnsafeValueType]
[System.Runtime.CompilerServices.NativeCppClass]
internal struct NativeBlock191
{
    private long reserved;
}
