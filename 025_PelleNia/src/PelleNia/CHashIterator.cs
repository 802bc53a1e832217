/*
 * Starts the native hash iterator m_HashIter in one of three ways: with a private key, whose
 * signing certificate must be present; with no key; or with a certificate's native pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace PelleNia
{
    public partial class CHashIterator : BaseDispose
    {

        public unsafe void Begin([In] CPrivateKey privateKey)
        {
            bool flag = privateKey != null;
            if (flag)
            {
                // Checked before the native call, so a key without a matching signing certificate
                // throws and leaves the iterator untouched.
                bool flag2 = !privateKey.IsSignCertPresent();
                if (flag2)
                {
                    throw new AMCryptoException(AMCryptoErrorCode.CertSignConformPrivateKeyNotFound);
                }
                Module1.jel(this.m_HashIter, privateKey.GetPrivateKey());
            }
            else
            {
                // A null key is allowed and passes null to jel.
                Module1.jel(this.m_HashIter, null);
            }
            GC.KeepAlive(this);
        }

        public unsafe void BeginOnCert([In] CCertificate certificate)
        {
            bool flag = certificate == null;
            if (flag)
            {
                throw new ArgumentNullException("certificate");
            }
            Module1.jem(this.m_HashIter, certificate.GetCertificate());
            GC.KeepAlive(this);
        }

        private unsafe HashDataIt* m_HashIter;
    }
}
