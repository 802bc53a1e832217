// Example of 025 PelleNia on the stand-in of the AMCryptoLite engine (stubs/AMCryptoLite): the version, the
// library's events, a certificate from its bytes, a time stamp, and a licence that is refused.
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using PelleNia;

Console.WriteLine($"PelleNia {CLibrary.GetVersion()}");

// Keeping the handler in a variable is what lets -= remove it later; the active-state lambda has
// no such variable and stays subscribed.
CLibrary.dErrorLog onError = (region, error, type, data) => Console.WriteLine($"Error log: {region}/{error}");
CLibrary.OnErrorLog += onError;
CLibrary.OnActiveState += state => Console.WriteLine($"Active state: {state}");
Console.WriteLine("Subscribed to the error log and the active state");
CLibrary.OnErrorLog -= onError;

// Disposed when the program ends, after the certificate built from it has been used.
using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
var request = new CertificateRequest("CN=Тест, O=Example Labs, C=UA", key, HashAlgorithmName.SHA256);
request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.NonRepudiation, true));
// Validity starts a day in the past, so the certificate is already valid when it is read.
byte[] der = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1)).RawData;
using (var library = new CLibrary())
using (var certificate = library.CertificateFromBin(der))
{
    Console.WriteLine($"Certificate: {certificate.GetCommonName()} ({certificate.GetSubject()}), usage {certificate.GetUsage()}");
    // Runs while library and certificate are still open; both are disposed at the end of the
    // block, the certificate first.
    library.DeInitialize();
}

using (var stamp = new CTimeStamp())
{
    stamp.SetStampTime(DateTime.Now);
    Console.WriteLine($"Time stamp available: {stamp.IsStampAvailable()}");
}

try
{
    // These four bytes are expected to be refused; the catch prints the error code.
    CLicence.VerifyLicenceCRC(new byte[] { 1, 2, 3, 4 });
}
catch (AMCryptoException e)
{
    Console.WriteLine($"Licence refused: {e.Code} ({e.Message})");
}
