/*
 * Plain holder for one certificate's status in an OCSP response. It keeps the certificate id,
 * status code, revocation date and reason, the update time, and the issuer name and key hashes.
 * All of these are strings or ints, each exposed through a get/set pair.
 */
using System;

namespace CSPLibNET
{
    public class UAOCSPCertInfo: JsonPrinter.Printable
    {
    public String certID;
    public int certStatus;
    public String revocationDate;
    public int crlReason;
    public String thisUpdate;
    public String issuerNameHash;
    public String issuerKeyHash;
    /// <summary>
    /// Maps null to "&lt;null&gt;"; any other string is returned unchanged.
    /// </summary>
    internal string ToString(string s) {
if (s == null) {
return "<null>";
}
return s;
}
/// <summary>
/// The string form is the JSON produced by JsonPrinter.Print.
/// </summary>
public override string ToString() {
return JsonPrinter.Print(this);
}
    public String getCertID()
    {
        return certID;
    }
    public void setCertID(String certID)
    {
        this.certID = certID;
    }
    public int getCertStatus()
    {
        return certStatus;
    }
    public void setCertStatus(int certStatus)
    {
        this.certStatus = certStatus;
    }
    public String getRevocationDate()
    {
        return revocationDate;
    }
    public void setRevocationDate(String revocationDate)
    {
        this.revocationDate = revocationDate;
    }
    public int getCrlReason()
    {
        return crlReason;
    }
    public void setCrlReason(int crlReason)
    {
        this.crlReason = crlReason;
    }
    public String getThisUpdate()
    {
        return thisUpdate;
    }
    public void setThisUpdate(String thisUpdate)
    {
        this.thisUpdate = thisUpdate;
    }
    public String getIssuerNameHash()
    {
        return issuerNameHash;
    }
    public void setIssuerNameHash(String issuerNameHash)
    {
        this.issuerNameHash = issuerNameHash;
    }
    public String getIssuerKeyHash()
    {
        return issuerKeyHash;
    }
    public void setIssuerKeyHash(String issuerKeyHash)
    {
        this.issuerKeyHash = issuerKeyHash;
    }
    /// <summary>
    /// Emits every field as one JSON object in declaration order. Dates and hashes are printed as
    /// the stored strings without conversion, and certStatus and crlReason as plain integers.
    /// </summary>
    public void printJson(JsonPrinter printer) {
JsonPrinter p = printer.openObjectPrinter();
p.printField("certID", certID);
p.printField("certStatus", certStatus);
p.printField("revocationDate", revocationDate);
p.printField("crlReason", crlReason);
p.printField("thisUpdate", thisUpdate);
p.printField("issuerNameHash", issuerNameHash);
p.printField("issuerKeyHash", issuerKeyHash);
p.closePrinter();
}

}
}
