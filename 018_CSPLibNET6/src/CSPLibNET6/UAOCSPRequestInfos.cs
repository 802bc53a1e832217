/*
 * Describes an OCSP request: whether it is signed, the signer key id, a nonce, and one
 * UAOCSPRequestInfo per certificate queried.
 */
using System;

namespace CSPLibNET
{
    public class UAOCSPRequestInfos: JsonPrinter.Printable
    {
    public bool signed;
    public String signerKeyIdentifier;
    public byte[] nonce;
    public UAOCSPRequestInfo[] certInfos;
    /// <summary>
    /// A positive count allocates that many null entries for the caller to fill. A count of zero or
    /// less leaves certInfos null.
    /// </summary>
    public UAOCSPRequestInfos(int count)
    {
        if (count > 0)
        {
            certInfos = new UAOCSPRequestInfo[count];
        }
    }
    internal string ToString(string s) {
if (s == null) {
return "<null>";
}
return s;
}
public override string ToString() {
return JsonPrinter.Print(this);
}
    public bool isSigned()
    {
        return signed;
    }
    public void setSigned(bool isSigned)
    {
        signed = isSigned;
    }
    public String getSignerKeyIdentifier()
    {
        return signerKeyIdentifier;
    }
    public void setSignerKeyIdentifier(String signerKeyIdentifier)
    {
        this.signerKeyIdentifier = signerKeyIdentifier;
    }
    public byte[] getNonce()
    {
        return nonce;
    }
    public void setNonce(byte[] nonce)
    {
        this.nonce = nonce;
    }
    public UAOCSPRequestInfo[] getCertInfos()
    {
        return certInfos;
    }
    public void setCertInfos(UAOCSPRequestInfo[] certInfos)
    {
        this.certInfos = certInfos;
    }
    /// <summary>
    /// The signed flag is written under the key "isSigned", and certInfos is printed as a nested
    /// array.
    /// </summary>
    public void printJson(JsonPrinter printer) {
JsonPrinter p = printer.openObjectPrinter();
p.printField("isSigned", signed);
p.printField("certInfos", certInfos);
p.printField("signerKeyIdentifier", signerKeyIdentifier);
p.printField("nonce", nonce);
p.closePrinter();
}

}
}
