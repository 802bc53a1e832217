/*
 * Public entry points of the library: each conversion method creates a fresh converter per call
 * and returns its result unchanged, so no state is shared between calls. Validate checks an eCMR
 * document against the XSD schemas embedded in this assembly and returns the collected validation
 * events. The result classes carry the outputs of the combined eCMR-and-request conversion and the
 * consignor information passed into it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace eCmrXmlLibrary
{
    public class Convert
    {
        public static byte[] AzToEcmr(byte[] reportBody)
        {
            AzToEcmr service = new AzToEcmr();
            return service.Convert(reportBody);
        }

        public static byte[] EcmrToAz(byte[] ecmrXml, ConvertInfo convertInfo)
        {
            EcmrToAz service = new EcmrToAz();
            return service.Convert(ecmrXml, convertInfo);
        }

        public static ConvertResult EcmrAndRequestToAz(byte[] ecmrXml, string ettnRequest, ConvertInfo convertInfo)
        {
            EcmrToAz service = new EcmrToAz();
            return service.Convert(ecmrXml, ettnRequest, convertInfo);
        }

        public static string EcmrToJson(byte[] ecmrXml)
        {
            EcmrToJson service = new EcmrToJson();
            return service.Convert(ecmrXml);
        }

        /// <summary>
        /// Builds the e-TTN request JSON from the report plus the eCMR bytes it describes.
        /// </summary>
        public static string AzToJson(byte[] reportBody, byte[] ecmrXml, string url, EttnStatus status)
        {
            AzToEttnRequest service = new AzToEttnRequest();
            return service.Convert(reportBody, ecmrXml, url, status);
        }

        public static byte[] AzToPdf(byte[] reportBody)
        {
            return AzProxy.Pdf(reportBody);
        }

        public static List<ValidationEventArgs> Validate(byte[] ecmr)
        {
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            ValidationEventLogger logger = new ValidationEventLogger();

            Assembly assembly = typeof(Convert).Assembly;

            // Only embedded resources whose names start with this prefix and end in .xsd are
            // loaded; if none match, the schema set stays empty.
            foreach (var resourceName in assembly.GetManifestResourceNames().Where(t => t.StartsWith("eCrmXmlLibrary.xsd.eCMR_") && t.EndsWith(".xsd")))
            {
                using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                {
                    // Problems while reading a schema are only written to trace output by
                    // ValidationCallBack, not returned to the caller.
                    XmlSchema schema = XmlSchema.Read(stream, ValidationCallBack);
                    schemaSet.Add(schema);
                }
            }

            using (MemoryStream memoryStream = new MemoryStream(ecmr))
            {
                XmlReader reader = XmlReader.Create(memoryStream);
                XDocument document = XDocument.Load(reader);
                // Validation events go to the logger, whose EventList is returned as is.
                document.Validate(schemaSet, logger.ValidationEventHandler);
                return logger.EventList;
            }
        }

        /// <summary>
        /// Warnings and errors are only traced; neither stops schema loading.
        /// </summary>
        static void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            if (args.Severity == XmlSeverityType.Warning)
                Trace.WriteLine("\tWarning: Matching schema not found.  No validation occurred." + args.Message);
            else
                Trace.WriteLine("\tValidation error: " + args.Message);
        }
    }

    public class ConvertResult
    {
        public ConvertResult()
        {
            // Created here and given a private setter, so callers add results to this list rather
            // than replace it.
            this.SignVerifyResults = new List<SignVerifyResult>();
        }

        public byte[] AzBody { get; set; }
        public bool IsSizeValid { get; set; }
        public bool IsHashValid { get; set; }
        public List<SignVerifyResult> SignVerifyResults { get; private set; }
    }

    public class SignVerifyResult
    {
        public bool IsSignValid { get; set; }
        public Exception ErrorException { get; set; }
    }

    public class ConvertInfo
    {
        public string ConsignorId { get; set; }
    }
}
