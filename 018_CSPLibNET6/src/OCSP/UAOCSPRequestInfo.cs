/*
 * A plain holder for the readable summary of an OCSP request that OCSPRequest fills in. It holds
 * hex strings for the certificate serial and the issuer hashes, the signer key id, a signed flag
 * and the raw nonce bytes. The getters and setters only pass values through, and ToString renders
 * the object through JsonPrinter.Print.
 */
using System;

namespace CSPLibNET
{
    public class UAOCSPRequestInfo : JsonPrinter.Printable
    {

        /// <summary>
        /// The hex form of the certificate serial number, not a hash.
        /// </summary>
        public String certID;
        public bool   signed;
        public String signerKeyIdentifier;
        public String issuerNameHash;
        public String issuerKeyHash;

        /// <summary>
        /// Raw bytes, unlike the hex-string fields. The array reference is assigned directly, not
        /// copied.
        /// </summary>
        public byte[] nonce;
        /// <summary>
        /// Maps null to the text &lt;null&gt; and returns any other string unchanged.
        /// </summary>
        internal String ToString(String s) {
            if(s == null) {
                return "<null>";
            }
            return s;
        }
        public override String ToString(){
            return JsonPrinter.Print(this);
        }

        public String getCertID() {
            return certID;
        }
        public void setCertID(String certID) {
            this.certID = certID;
        }
        public bool isSigned() {
            return signed;
        }
        public void setSigned(bool isSigned) {
            this.signed = isSigned;
        }
        public String getSignerKeyIdentifier() {
            return signerKeyIdentifier;
        }
        public void setSignerKeyIdentifier(String signerKeyIdentifier) {
            this.signerKeyIdentifier = signerKeyIdentifier;
        }
        public String getIssuerNameHash() {
            return issuerNameHash;
        }
        public void setIssuerNameHash(String issuerNameHash) {
            this.issuerNameHash = issuerNameHash;
        }
        public String getIssuerKeyHash() {
            return issuerKeyHash;
        }
        public void setIssuerKeyHash(String issuerKeyHash) {
            this.issuerKeyHash = issuerKeyHash;
        }
        public byte[] getNonce() {
            return nonce;
        }
        public void setNonce(byte[] nonce) {
            this.nonce = nonce;
        }

        /// <summary>
        /// Writes the fields into a nested object printer opened on the given printer, then closes
        /// that nested printer.
        /// </summary>
        public void printJson(JsonPrinter printer) {
            JsonPrinter prt = printer.openObjectPrinter();
            prt.printField("signerKeyIdentifier", signerKeyIdentifier);
            prt.printField("nonce", nonce);
            prt.printField("isSigned", signed);
            prt.printField("issuerNameHash", issuerNameHash);
            prt.printField("issuerKeyHash", issuerKeyHash);
            prt.printField("nonce", nonce);
            prt.closePrinter();
        }
    }
}
