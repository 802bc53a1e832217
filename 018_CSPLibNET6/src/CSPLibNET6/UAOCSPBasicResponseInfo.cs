/*
 * Plain holder for the response-wide part of an OCSP answer: status, production time, nonce, and
 * the signer's key id and subject, each with a get/set pair.
 */
using System;

namespace CSPLibNET
{
    public class UAOCSPBasicResponseInfo: JsonPrinter.Printable
    {
    public int status;
    public String producedAt;
    public byte[] nonce;
    public String signerKeyIdentifier;
    public UASubjectInfo signerSubject;
    /// <summary>
    /// These helpers turn null into the text "&lt;null&gt;" and otherwise return the value's own
    /// string.
    /// </summary>
    internal string ToString(string s) {
if (s == null) {
return "<null>";
}
return s;
}
internal string ToString(UASubjectInfo s) {
if (s == null) {
return "<null>";
}
return s.ToString();
}
/// <summary>
/// Renders the object as JSON through JsonPrinter.Print.
/// </summary>
public override string ToString() {
return JsonPrinter.Print(this);
}
    public int getStatus()
    {
        return status;
    }
    public void setStatus(int status)
    {
        this.status = status;
    }
    public String getProducedAt()
    {
        return producedAt;
    }
    public void setProducedAt(String producedAt)
    {
        this.producedAt = producedAt;
    }
    public byte[] getNonce()
    {
        return nonce;
    }
    public void setNonce(byte[] nonce)
    {
        this.nonce = nonce;
    }
    public String getSignerKeyIdentifier()
    {
        return signerKeyIdentifier;
    }
    public void setSignerKeyIdentifier(String signerKeyIdentifier)
    {
        this.signerKeyIdentifier = signerKeyIdentifier;
    }
    public UASubjectInfo getSignerSubject()
    {
        return signerSubject;
    }
    public void setSignerSubject(UASubjectInfo signerSubject)
    {
        this.signerSubject = signerSubject;
    }
    /// <summary>
    /// Writes one JSON object in this order: status, producedAt, signerKeyIdentifier, the nested
    /// signerSubject, then nonce.
    /// </summary>
    public void printJson(JsonPrinter printer) {
JsonPrinter p = printer.openObjectPrinter();
p.printField("status", status);
p.printField("producedAt", producedAt);
p.printField("signerKeyIdentifier", signerKeyIdentifier);
p.printField("signerSubject", signerSubject);
p.printField("nonce", nonce);
p.closePrinter();
}

}
}
