namespace CSPLibNET
{
    // Certificates chain of signing CRL (complete-certificate-refs)
    /// <summary>
    /// Certificates chain of signing CRL (complete-certificate-refs)
    /// </summary>
    public class CompleteCertificateRefs : AttributeValues
    {
        /// <summary>
        /// The attribute holds one SEQUENCE OF OtherCertID. The OtherCertID passed to of() is the
        /// element template, not an entry.
        /// </summary>
        public Sequence s1 = new Sequence();

        public CompleteCertificateRefs() : base()
        {
            add(s1);
            s1.of(new OtherCertID());
        }

        public static new string getoid()
        {
            // Static and hidden with new, so the OID is chosen by the compile-time type, never
            // through an instance.
            return "1.2.840.113549.1.9.16.2.21";
        }

        public override object Clone()
        {
            CompleteCertificateRefs copy = new CompleteCertificateRefs();
            return copy;
        }
    }
}
