/*
 * Holds four dates, the start and end of the certificate period and of the private key period, and
 * exposes them only through read-only properties.
 */
using System;

namespace PelleNia
{
    public class CUsagePeriod
    {
        public DateTime CertBegin
        {
            get
            {
                return this.m_certBegin;
            }
        }

        public DateTime CertEnd
        {
            get
            {
                return this.m_certEnd;
            }
        }

        public DateTime PkeyBegin
        {
            get
            {
                return this.m_pkeyBegin;
            }
        }

        public DateTime PkeyEnd
        {
            get
            {
                return this.m_pkeyEnd;
            }
        }

        /// <summary>
        /// The arguments are passed by ref but only read. The single ref local points at each field
        /// in turn, so this is the same as four plain assignments.
        /// </summary>
        internal CUsagePeriod(ref DateTime certBegin, ref DateTime certEnd, ref DateTime PkeyBegin, ref DateTime PkeyEnd)
        {
            ref DateTime ptr = ref this.m_certBegin;
            ptr = certBegin;
            ptr = ref this.m_certEnd;
            ptr = certEnd;
            ptr = ref this.m_pkeyBegin;
            ptr = PkeyBegin;
            ptr = ref this.m_pkeyEnd;
            ptr = PkeyEnd;
        }

        /// <summary>
        /// Leaves all four dates at default(DateTime), which is DateTime.MinValue.
        /// </summary>
        internal CUsagePeriod()
        {
        }

        private DateTime m_certBegin;
        private DateTime m_certEnd;
        private DateTime m_pkeyBegin;
        private DateTime m_pkeyEnd;
    }
}
