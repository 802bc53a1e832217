/*
 * A certificate store with a current-certificate cursor; GetCurrent wraps the current native
 * certificate, and disposal goes through Reset.
 */
using PelleNia;
using vc.cppcli.attributes.k;

namespace PelleNia
{
    public partial class CCertStorage : BaseDispose
    {
        private bool m_filtered;

        private SubjectType m_subjecttype;

        private SubjSubType m_subjsubtype;

        private unsafe X509Certificate* m_pCurrentCert;

        private int m_nextIndex;

        /// <summary>
        /// Returns null when there is no current certificate; otherwise it builds a new
        /// CCertificate on each call.
        /// </summary>
        public unsafe CCertificate GetCurrent()
        {
            CCertificate result = null;
            X509Certificate* pCertContext = this.m_pCurrentCert;
            bool flag = pCertContext != null;
            if (flag)
            {
                result = new CCertificate(pCertContext);
            }
            return result;
        }

        internal override void UnmanagedRelease()
        {
            this.Reset();
        }
    }
}
