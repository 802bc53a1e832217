/*
 * Pairs the response-wide UAOCSPBasicResponseInfo with the per-certificate UAOCSPCertInfo array.
 * The constructor stores both exactly as passed.
 */
namespace CSPLibNET
{
    public class UAOCSPResponseInfos: JsonPrinter.Printable
    {
    public UAOCSPBasicResponseInfo basicInfo;
    public UAOCSPCertInfo[] certInfos;
    public UAOCSPResponseInfos(UAOCSPBasicResponseInfo basicResponseInfo, UAOCSPCertInfo[] certificateInfos)
    {
        basicInfo = basicResponseInfo;
        certInfos = certificateInfos;
    }
    internal string ToString(string s) {
if (s == null) {
return "<null>";
}
return s;
}
/// <summary>
/// Null-safe string helpers: null gives "&lt;null&gt;", otherwise the argument's own ToString().
/// </summary>
internal string ToString(UAOCSPBasicResponseInfo s) {
if (s == null) {
return "<null>";
}
return s.ToString();
}
internal string ToString(UAOCSPCertInfo s) {
if (s == null) {
return "<null>";
}
return s.ToString();
}
public override string ToString() {
return JsonPrinter.Print(this);
}
    public UAOCSPBasicResponseInfo getBasicInfo()
    {
        return basicInfo;
    }
    public void setBasicInfo(UAOCSPBasicResponseInfo basicInfo)
    {
        this.basicInfo = basicInfo;
    }
    public UAOCSPCertInfo[] getCertInfos()
    {
        return certInfos;
    }
    public void setCertInfos(UAOCSPCertInfo[] certInfos)
    {
        this.certInfos = certInfos;
    }
    /// <summary>
    /// Nests basicInfo and certInfos as JSON values under their own keys.
    /// </summary>
    public void printJson(JsonPrinter printer) {
JsonPrinter p = printer.openObjectPrinter();
p.printField("basicInfo", basicInfo);
p.printField("certInfos", certInfos);
p.closePrinter();
}

}
}
