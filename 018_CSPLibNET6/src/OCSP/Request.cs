/*
 * One entry of an OCSP request list: a CertificateId followed by optional tagged per-entry
 * extensions. factory serves as the element prototype for OCSPRequest.requestList.
 */
namespace CSPLibNET
{
    public class Request  : Sequence {
        public static Request factory = new Request();

        public CertificateId    reqCert = new CertificateId();
        public ObjectTokenList  extensions = new ObjectTokenList();

        public Request() {
            add(reqCert);
            add(Token.EXPLICIT(128, extensions.of(Certificate.ExtensionToken).optional()));
        }

        public override object Clone() {
            return new Request();
        }
    }
}
