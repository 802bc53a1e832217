/*
 * Serves as the attribute value under OID 1.2.840.113549.1.9.16.2.47. Its s1 wraps certs, a
 * sequence taking ESSCertIDv2 items. addCertId appends an item and returns this so calls chain,
 * and getCertId casts the item at index i.
 */
namespace CSPLibNET
{
    /// <summary>
    /// SigningCertificateV2 value of signing certificate attribute
    /// </summary>
    public class SigningCertificateV2 : AttributeValues
    {
        // ESSCertId[type = SigningCertificateV2]
        // SigningCertificateV2 = >> SEQ.ESSCertIDv2; ..;
        public Sequence s1 = new Sequence();
        public Sequence certs = new Sequence();

        public SigningCertificateV2()
        {
            add(s1);
            s1.add(certs.of(new ESSCertIDv2()));
        }

        public SigningCertificateV2 addCertId(ESSCertIDv2 certId)
        {
            certs.add(certId);
            return this;
        }

        public ESSCertIDv2 getCertId(int i)
        {
            return (ESSCertIDv2)certs.at(i);

        }

        public static new string getoid()
        {
            return "1.2.840.113549.1.9.16.2.47";
        }

        /// <summary>
        /// Gives an empty instance, without the identifiers already added.
        /// </summary>
        public override object Clone()
        {
            SigningCertificateV2 copy = new SigningCertificateV2();
            return copy;
        }
    }
}
