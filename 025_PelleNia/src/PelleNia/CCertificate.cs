/*
 * Holds certificate data as cached strings and numbers plus raw native pointers. The getters
 * return the stored fields unchanged, and GetUsage derives a usage category from the key usage
 * flags that Module1.jdn reads from the native certificate.
 */
using System;

namespace PelleNia
{
    public partial class CCertificate : BaseDispose
    {
        public string GetIssuer()
        {
            return this.m_Issuer;
        }

        public string GetSubject()
        {
            return this.m_Subject;
        }

        public string GetCommonName()
        {
            return this.m_CommonName;
        }

        /// <summary>
        /// Copies all fifteen subject fields; a field that was never assigned comes back null.
        /// </summary>
        public void GetSubjectInfo(out string commonName, out string country, out string state, out string locality, out string orgName, out string orgUnitName, out string title, out string surname, out string givenName, out string address, out string eMailAddress, out string dnsName, out string phone, out string specialCode, out string drfoCode)
        {
            commonName = this.m_CommonName;
            country = this.m_Country;
            state = this.m_State;
            locality = this.m_Locality;
            orgName = this.m_OrgName;
            orgUnitName = this.m_OrgUnitName;
            title = this.m_Title;
            surname = this.m_Surname;
            givenName = this.m_GivenName;
            address = this.m_Address;
            eMailAddress = this.m_eMailAddress;
            dnsName = this.m_dnsName;
            phone = this.m_phone;
            specialCode = this.m_SpecialCode;
            drfoCode = this.m_drfoCode;
        }

        /// <summary>
        /// Returns UsageUnknown when there is no native certificate. keyEncipherment gives
        /// UsageEncription. Then digitalSignature or nonRepudiation, or cRLSign together with
        /// keyCertSign, gives UsageAutentification if encryption was already set and UsageSignature
        /// otherwise. For example, keyEncipherment plus digitalSignature yields
        /// UsageAutentification, digitalSignature alone yields UsageSignature, and cRLSign alone
        /// stays UsageUnknown.
        /// </summary>
        public unsafe UsageTypes GetUsage()
        {
            UsageTypes usageTypes = UsageTypes.UsageUnknown;
            X509Certificate* cert = this.m_pExtCert;
            bool flag = cert == null;
            UsageTypes result;
            if (flag)
            {
                result = UsageTypes.UsageUnknown;
            }
            else
            {
                KeyUsageFlags usage = Module1.jdn(cert);
                bool flag2 = (usage & KeyUsageFlags.keyEncipherment) != 0;
                UsageTypes usageTypes2;
                if (flag2)
                {
                    usageTypes2 = UsageTypes.UsageEncription;
                }
                else
                {
                    usageTypes2 = usageTypes;
                }
                usageTypes = usageTypes2;
                if ((usage & (KeyUsageFlags.digitalSignature | KeyUsageFlags.nonRepudiation)) != 0 || ((usage & KeyUsageFlags.cRLSign) != 0 && (usage & KeyUsageFlags.keyCertSign) != 0))
                {
                    UsageTypes usageTypes3;
                    if (usageTypes != UsageTypes.UsageUnknown)
                    {
                        usageTypes3 = UsageTypes.UsageAutentification;
                    }
                    else
                    {
                        usageTypes3 = UsageTypes.UsageSignature;
                    }
                    usageTypes = usageTypes3;
                }
                // Keeps this object reachable until jdn has finished with m_pExtCert.
                GC.KeepAlive(this);
                result = usageTypes;
            }
            return result;
        }

        /// <summary>
        /// Returns the stored native pointer itself; no copy is made.
        /// </summary>
        internal unsafe X509Certificate* GetCertificate()
        {
            return this.m_pExtCert;
        }

        /// <summary>
        /// Cached issuer and subject strings, returned unchanged by GetIssuer and GetSubject.
        /// </summary>
        internal string m_Issuer;
        internal string m_Subject;

        internal string m_CommonName;
        internal string m_Country;
        internal string m_State;
        internal string m_Locality;
        internal string m_OrgName;
        internal string m_OrgUnitName;
        internal string m_Title;
        internal string m_Surname;
        internal string m_GivenName;
        internal string m_Address;
        internal string m_eMailAddress;
        internal string m_dnsName;
        internal string m_phone;
        internal string m_SpecialCode;
        internal string m_drfoCode;

        internal double m_CertBegin;
        internal double m_CertEnd;
        internal double m_KeyBegin;
        internal double m_KeyEnd;
        internal bool m_bIsCert;

        internal unsafe PKIInteger* m_SN;

        internal unsafe X509Certificate* m_pExtCert;
    }
}
