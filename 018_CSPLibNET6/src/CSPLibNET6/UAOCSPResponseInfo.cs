/*
 * Flattened view of an OCSP response for a single certificate. It combines response-wide fields
 * (status, producedAt, signer, nonce) with that certificate's status, revocation data, update time
 * and issuer hashes. Dates are stored as strings and converted only when read or printed.
 */
using System;

namespace CSPLibNET
{
    public class UAOCSPResponseInfo: JsonPrinter.Printable
    {
    public int status;
    public String certID;
    public int certStatus;
    public String revocationDate;
    public int crlReason;
    public String producedAt;
    public String signerKeyIdentifier;
    public UASubjectInfo signerName;
    public String thisUpdate;
    public String issuerNameHash;
    public String issuerKeyHash;
    public byte[] nonce;
    /// <summary>
    /// Parses revocationDate with CSP.StringToDateLocal on every read. Nothing is cached, so a
    /// later setter call changes the result.
    /// </summary>
    public DateTime? revocationDateLocal
    {
        get
        {
            return CSP.StringToDateLocal(revocationDate);
        }
    }
    /// <summary>
    /// Same on-demand conversion, applied to producedAt.
    /// </summary>
    public DateTime? producedAtLocal
    {
        get
        {
            return CSP.StringToDateLocal(producedAt);
        }
    }
    /// <summary>
    /// Same on-demand conversion, applied to thisUpdate.
    /// </summary>
    public DateTime? thisUpdateLocal
    {
        get
        {
            return CSP.StringToDateLocal(thisUpdate);
        }
    }
    internal string ToString(string s) {
if (s == null) {
return "<null>";
}
return s;
}
/// <summary>
/// Used for signerName in printJson, so a missing signer prints as the text "&lt;null&gt;".
/// </summary>
internal string ToString(UASubjectInfo s) {
if (s == null) {
return "<null>";
}
return s.ToString();
}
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
    public String getProducedAt()
    {
        return producedAt;
    }
    public void setProducedAt(String producedAt)
    {
        this.producedAt = producedAt;
    }
    public String getSignerKeyIdentifier()
    {
        return signerKeyIdentifier;
    }
    public void setSignerKeyIdentifier(String signerKeyIdentifier)
    {
        this.signerKeyIdentifier = signerKeyIdentifier;
    }
    public UASubjectInfo getSignerName()
    {
        return signerName;
    }
    public void setSignerName(UASubjectInfo signerName)
    {
        this.signerName = signerName;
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
    public byte[] getNonce()
    {
        return nonce;
    }
    public void setNonce(byte[] nonce)
    {
        this.nonce = nonce;
    }
    /// <summary>
    /// Each date is printed twice: the raw string, and a "Sys" field converted through
    /// CSP.StringToDate. signerName goes out as its ToString() text rather than as a nested object.
    /// </summary>
    public void printJson(JsonPrinter printer) {
JsonPrinter p = printer.openObjectPrinter();
p.printField("status", status);
p.printField("certID", certID);
p.printField("certStatus", certStatus);
p.printField("revocationDate", revocationDate);
p.printField("revocationDateSys", CSP.StringToDate(revocationDate));
p.printField("crlReason", crlReason);
p.printField("producedAt", producedAt);
p.printField("producedAtSys", CSP.StringToDate(producedAt));
p.printField("thisUpdate", thisUpdate);
p.printField("thisUpdateSys", CSP.StringToDate(thisUpdate));
p.printField("signerKeyIdentifier", signerKeyIdentifier);
p.printField("nonce", nonce);
p.printField("issuerNameHash", issuerNameHash);
p.printField("issuerKeyHash", issuerKeyHash);
p.printField("signerName", ToString(signerName));
p.closePrinter();
}

}
}
