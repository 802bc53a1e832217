/*
 * Managed classes here wrap native cryptographic handles: they call Module1 functions on raw
 * pointers and release them in UnmanagedRelease overrides inherited from BaseDispose. Failures
 * from native calls surface as AMCryptoException carrying an AMCryptoErrorCode, whose text comes
 * from GetErrorDescription. A CSession finds its native session through its concrete client or
 * server subclass before transforming data. CCertificate decodes DER through Module1 and then
 * copies subject fields and validity dates into managed fields. CKeyCarriers builds CPrivateKey
 * objects that pair a decoded key with an optional signing certificate.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace PelleNia
{
    public enum AMCryptoErrorCode
    {
        InvalidArgs = 1,
        WrongContent = 2,
        CertSignConformPrivateKeyNotFound = 3
    }

    public partial class AMCryptoError
    {
        public static string GetErrorDescription(AMCryptoErrorCode code)
        {
            switch (code)
            {
                case AMCryptoErrorCode.InvalidArgs:
                    return "Invalid arguments";
                case AMCryptoErrorCode.WrongContent:
                    return "Wrong content";
                case AMCryptoErrorCode.CertSignConformPrivateKeyNotFound:
                    return "The signing certificate of the private key is not found";
                default:
                    // Codes without a case, such as an unlisted int cast to the enum, fall back to
                    // their number, so (AMCryptoErrorCode)7 gives "AMCrypto error 7".
                    return "AMCrypto error " + ((int)code).ToString();
            }
        }
    }

    public enum UsageTypes
    {
        UsageUnknown,
        UsageSignature,
        UsageEncription,
        UsageAutentification,
        UsageSignatureAndEncription
    }

    public enum SubjectType
    {
    }

    public enum SubjSubType
    {
    }

    public partial class CLibrary
    {
        public delegate void dOCSPRequest(int error, string ocspServ, string proxyServ, string proxyUser, string issuer, string serial);
        public delegate void dTSPRequest(int error, string tspServ, string proxyServ, string proxyUser, ValueType time);
        public delegate void dCRLsDownload(int error, string proxyServ, string proxyUser, string crlPath1, string crlPath2);
        public delegate void dErrorLog(int errorRegion, int error, int errorDataType, byte[] errorData);
        public delegate void dActiveState(string activeState);
        public delegate void dCryptoTransformType(string cryptoTransformType);
    }

    /// <summary>
    /// A session of the engine (client or server side) that encrypts and decrypts once initialized.
    /// </summary>
    public abstract class CSession : BaseDispose
    {
        /// <summary>
        /// Only CClientSession and CServerSession carry a native session; any other subclass gets
        /// null, which makes Transform throw and UnmanagedRelease do nothing.
        /// </summary>
        internal unsafe Session* GetSession()
        {
            if (this is CClientSession client)
                return (Session*)client.m_sessionClient;
            if (this is CServerSession server)
                return (Session*)server.m_pSessionServer;
            return null;
        }

        public unsafe byte[] EncryptData([In] byte[] toEncrypt)
        {
            return Transform(toEncrypt, true);
        }

        public unsafe byte[] DecryptData([In] byte[] toDecrypt)
        {
            return Transform(toDecrypt, false);
        }

        unsafe byte[] Transform(byte[] data, bool encrypt)
        {
            Session* session = GetSession();
            // A null session, or one that Module1.jdv rejects, is reported as InvalidArgs before
            // any native transform is attempted.
            if (session == null || !Module1.jdv(session))
                throw new AMCryptoException(AMCryptoErrorCode.InvalidArgs);
            byte[] result = Module1.SessionTransform(session, data, encrypt);
            // Keeps this object reachable until SessionTransform has returned, so it cannot be
            // collected while its raw session pointer is still in use.
            GC.KeepAlive(this);
            return result;
        }

        internal override unsafe void UnmanagedRelease()
        {
            Session* session = GetSession();
            if (session != null)
                Module1.DestroySession(session);
        }
    }

    /// <summary>
    /// A private key of the engine, with the certificate it signs under when there is one.
    /// </summary>
    public class CPrivateKey : BaseDispose
    {
        internal unsafe ipki_user* m_pKey;
        internal CCertificate m_SignCert;

        internal unsafe CPrivateKey(ipki_user* key, CCertificate signCert)
        {
            m_pKey = key;
            m_SignCert = signCert;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsSignCertPresent()
        {
            // Keys built by GetPrivateKeyFromBin get whatever signCert the caller passed, so
            // passing null there makes this false.
            return m_SignCert != null;
        }

        internal unsafe ipki_user* GetPrivateKey()
        {
            return m_pKey;
        }

        internal override unsafe void UnmanagedRelease()
        {
            if (m_pKey != null)
                Module1.DestroyPrivateKey(m_pKey);
            // Clearing the pointer turns a second release into a no-op instead of destroying the
            // same key twice.
            m_pKey = null;
        }
    }

    public partial class CCertificate
    {
        public CCertificate()
        {
        }

        internal unsafe CCertificate(X509Certificate* cert)
        {
            // Works on its own copy, so the caller keeps ownership of the source certificate; the
            // 64-byte block is freed with the same size in UnmanagedRelease.
            X509Certificate* copy = (X509Certificate*)Module1.@new(64ul);
            Module1.CopyCertificate(copy, cert);
            Fill(copy);
        }

        /// <summary>
        /// Loads the certificate from its DER bytes.
        /// </summary>
        public unsafe void LoadFromBin([In] byte[] binary)
        {
            X509Certificate* cert = Module1.DecodeCertificate(binary);
            // A failed decode throws before anything is released, so the certificate already held
            // stays intact.
            if (cert == null)
                throw new AMCryptoException(AMCryptoErrorCode.WrongContent);
            // The previously held native certificate is freed only after the new one has decoded,
            // and then every field is refilled from the new one.
            UnmanagedRelease();
            Fill(cert);
            GC.KeepAlive(this);
        }

        unsafe void Fill(X509Certificate* cert)
        {
            m_pExtCert = cert;
            m_bIsCert = true;
            // The managed fields are read from the DER bytes that the native object itself
            // encodes, so both views describe the same certificate.
            var x509 = X509CertificateLoader.LoadCertificate(Module1.Blob2BA(Module1.GetEncodedCertificate(cert)));
            m_Issuer = x509.Issuer;
            m_Subject = x509.Subject;
            X500DistinguishedName name = x509.SubjectName;
            m_CommonName = Part(name, "2.5.4.3");
            m_Country = Part(name, "2.5.4.6");
            m_State = Part(name, "2.5.4.8");
            m_Locality = Part(name, "2.5.4.7");
            m_OrgName = Part(name, "2.5.4.10");
            m_OrgUnitName = Part(name, "2.5.4.11");
            m_Title = Part(name, "2.5.4.12");
            m_Surname = Part(name, "2.5.4.4");
            m_GivenName = Part(name, "2.5.4.42");
            m_Address = Part(name, "2.5.4.9");
            m_eMailAddress = Part(name, "1.2.840.113549.1.9.1");
            // The DNS name comes from GetNameInfo rather than from a subject RDN, so it may be
            // taken from a subject alternative name instead.
            m_dnsName = x509.GetNameInfo(X509NameType.DnsName, false);
            m_phone = Part(name, "2.5.4.20");
            m_SpecialCode = Part(name, "2.5.4.5");
            m_drfoCode = Part(name, "1.2.804.2.1.1.1.11.1.4.1.1");
            m_CertBegin = x509.NotBefore.ToOADate();
            m_CertEnd = x509.NotAfter.ToOADate();
            // Key validity is set equal to certificate validity, both stored as OLE Automation
            // date doubles.
            m_KeyBegin = m_CertBegin;
            m_KeyEnd = m_CertEnd;
        }

        static string Part(X500DistinguishedName name, string oid)
        {
            // Returns the value of the first matching RDN in enumeration order, so a subject with
            // two such attributes yields only the first; an absent attribute yields an empty
            // string, not null.
            foreach (X500RelativeDistinguishedName rdn in name.EnumerateRelativeDistinguishedNames())
            {
                if (rdn.GetSingleElementType().Value == oid)
                    return rdn.GetSingleElementValue();
            }
            return "";
        }

        internal override unsafe void UnmanagedRelease()
        {
            if (m_pExtCert != null)
            {
                Module1.DestroyCertificate(m_pExtCert);
                // Destroys the native contents first, then frees the 64-byte block; resetting the
                // pointer and flag afterwards lets a later release or load run without touching
                // freed memory.
                Module1.delete(m_pExtCert, 64ul);
            }
            m_pExtCert = null;
            m_bIsCert = false;
        }
    }

    public partial class CCertStorage
    {
        /// <summary>
        /// Back to the start of the storage, without a filter.
        /// </summary>
        public unsafe void Reset()
        {
            // Clearing the filter flag, the current certificate and the next index together makes
            // the next enumeration start from the first certificate.
            m_filtered = false;
            m_pCurrentCert = null;
            m_nextIndex = 0;
        }
    }

    public partial class CKeyCarriers
    {
        public unsafe void ChangeKeyPassword([In] int typeIndex, [In] int devIndex, [In] string loginPass, [In] string oldPassword, string newPassword, [MarshalAs(UnmanagedType.U1)] bool clearOld)
        {
            // A missing manager and any nonzero result from ChangeDevicePassword both report
            // InvalidArgs, so callers cannot tell the two apart.
            if (m_pNKIManager == null || Module1.ChangeDevicePassword(m_pNKIManager, typeIndex, devIndex, loginPass, oldPassword, newPassword, clearOld) != 0)
                throw new AMCryptoException(AMCryptoErrorCode.InvalidArgs);
            GC.KeepAlive(this);
        }

        public unsafe CPrivateKey GetPrivateKeyFromBin([In] byte[] obj, [In] string password, CCertificate signCert, CCertificate cryptCert)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            int error;
            ipki_user* key = Module1.DecodePrivateKey(obj, password, out error);
            // Only the error code decides success; on success the decoded key is handed to a new
            // CPrivateKey, which then owns it and destroys it on release.
            if (error != 0)
                throw new AMCryptoException(AMCryptoErrorCode.WrongContent);
            GC.KeepAlive(this);
            return new CPrivateKey(key, signCert);
        }

        internal override unsafe void UnmanagedRelease()
        {
            m_pNKIManager = null;
        }
    }

    public partial class CHashIterator
    {
        internal override unsafe void UnmanagedRelease()
        {
            if (m_HashIter != null)
                Module1.delete(m_HashIter, 64ul);
            m_HashIter = null;
        }
    }

    public partial class CEnvelopIterator
    {
        internal override unsafe void UnmanagedRelease()
        {
            if (m_EndBlob != null)
                Module1.DestroyBlob(m_EndBlob);
            m_EndBlob = null;
            m_IsInit = false;
        }
    }

    public partial class CDevelopIterator
    {
        internal override void UnmanagedRelease()
        {
            m_IsInit = false;
        }
    }

    public partial class CTimeStamp
    {
        public unsafe CTimeStamp()
        {
            // The native time buffer exists from construction, a 16-byte block addressed through
            // m_stTime.
            m_stTime = (_SYSTEMTIME*)Module1.@new(16ul);
        }
    }
}
