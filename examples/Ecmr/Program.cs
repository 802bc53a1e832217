// Example of 021: an Az report (argument 1, an XML file) to eCMR XML, its validation, the e-TTN request JSON,
// the way back to an Az body, and the PDF; the host's EcmrProxy is played by the stand-in in stubs/EcmrProxy.
// Writes report.ecmr.xml, report.request.json, report.back.xml and report.pdf in the current folder.
using System;
using System.IO;
using eCmrXmlLibrary;

string report = args.Length > 0 ? args[0] : "report.xml";
string name = Path.GetFileNameWithoutExtension(report);
byte[] reportBody = File.ReadAllBytes(report);
eCmrXmlLibrary.AzProxy.InitAz(new ArtZvit.Com1C.EcmrProxy());

byte[] ecmr = eCmrXmlLibrary.Convert.AzToEcmr(reportBody);
File.WriteAllBytes(name + ".ecmr.xml", ecmr);
Console.WriteLine($"eCMR: {ecmr.Length} bytes, {eCmrXmlLibrary.Convert.Validate(ecmr).Count} validation messages");

string request = eCmrXmlLibrary.Convert.AzToJson(reportBody, ecmr, "https://example.com/ecmr.xml", EttnStatus.PLANNED);
File.WriteAllText(name + ".request.json", request);
Console.WriteLine($"Request JSON: {request.Length} characters");

ConvertResult back = eCmrXmlLibrary.Convert.EcmrAndRequestToAz(ecmr, request, new ConvertInfo());
File.WriteAllBytes(name + ".back.xml", back.AzBody);
Console.WriteLine($"Back to Az: size valid {back.IsSizeValid}, hash valid {back.IsHashValid}, signatures valid: "
    + string.Join(", ", back.SignVerifyResults.ConvertAll(r => r.IsSignValid.ToString())));

File.WriteAllBytes(name + ".pdf", eCmrXmlLibrary.Convert.AzToPdf(reportBody));
Console.WriteLine($"PDF: {name}.pdf");
