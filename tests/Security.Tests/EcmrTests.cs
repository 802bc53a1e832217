/*
 * Converts sample Az reports to eCMR XML, to the e-TTN request JSON, to PDF and to JSON, and back
 * to an Az body, checking values along the way. The inputs come from two data files that are read
 * once. Changed makes an edited copy of the report, while Body and Values pull out a DECLARBODY
 * and flatten it into sorted "NAME[row]=value" strings, so whole bodies can be compared regardless
 * of element order. Round trips go through EcmrAndRequestToAz, which also reports whether the eCMR
 * still matches the size and hash recorded in the request.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using eCmrXmlLibrary;
using Convert = eCmrXmlLibrary.Convert;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Security.Tests
{
    // 021: an Az report (data/ecmr-az.xml: the parties, two goods rows, a trailer, a loading event and a signer)
    // to eCMR, to the e-TTN request JSON and back; the host's EcmrProxy is the stand-in of stubs/EcmrProxy.
    public class EcmrTests
    {
        /// <summary>
        /// These are the namespaces of the eCMR's data elements, data types and signature
        /// extension, used to address elements in the output.
        /// </summary>
        static readonly XNamespace Ram = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103";
        static readonly XNamespace Udt = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:27";
        static readonly XNamespace Uas = "urn:ua:signatures:SignaturesExtensions:1";

        static readonly byte[] Report = Parts.Data("ecmr-az.xml");

        /// <summary>
        /// xUnit builds a new instance for every test, so every test starts with a freshly set host
        /// proxy.
        /// </summary>
        public EcmrTests()
        {
            AzProxy.InitAz(new ArtZvit.Com1C.EcmrProxy());
        }

        /// <summary>
        /// Single throws unless the document has exactly one DECLARBODY.
        /// </summary>
        static XElement Body(byte[] report) => XDocument.Parse(Encoding.UTF8.GetString(report)).Descendants("DECLARBODY").Single();

        /// <summary>
        /// Parses a fresh copy of Report each time, so edits never leak into the shared bytes or
        /// into other tests.
        /// </summary>
        static byte[] Changed(Action<XElement> change)
        {
            var document = XDocument.Parse(Encoding.UTF8.GetString(Report));
            change(document.Descendants("DECLARBODY").Single());
            return Encoding.UTF8.GetBytes(document.ToString());
        }

        // The leaf values of an Az body, by name and row.
        static string[] Values(XElement body) => body.Elements().Where(e => !e.IsEmpty && e.Value != "")
            .Select(e => e.Name.LocalName + "[" + (string)e.Attribute("ROWNUM") + "]=" + e.Value).OrderBy(v => v).ToArray();

        /// <summary>
        /// The two goods rows keep their order and the two registration numbers become equipment
        /// entries; since the report only has a loading event, no delivery event is written.
        /// </summary>
        [Fact]
        public void Az_report_becomes_an_eCMR_document_in_the_UN_CEFACT_namespaces()
        {
            var ecmr = XDocument.Load(new MemoryStream(Convert.AzToEcmr(Report)));

            var consignment = ecmr.Root.Element("eCMR").Element("SpecifiedSupplyChainConsignment");
            Assert.Equal("TTN-17", ecmr.Root.Element("eCMR").Element("ExchangedDocument").Element(Ram + "ID").Value);
            Assert.Equal("2026-12-01T09:30:00", ecmr.Descendants(Ram + "IssueDateTime").Single().Element(Udt + "DateTime").Value);
            var consignor = consignment.Element(Ram + "ConsignorTradeParty");
            Assert.Equal("ЄДРПОУ", (string)consignor.Element(Ram + "ID").Attribute("schemeAgencyID"));
            Assert.Equal("12345678", consignor.Element(Ram + "ID").Value);
            Assert.Equal("CZ", consignor.Element(Ram + "RoleCode").Value);
            Assert.Equal("UA", consignor.Element(Ram + "PostalTradeAddress").Element(Ram + "CountryID").Value);
            Assert.Equal("KGM", (string)consignment.Element(Ram + "GrossWeightMeasure").Attribute("unitCode"));

            var items = consignment.Elements(Ram + "IncludedSupplyChainConsignmentItem").ToArray();
            Assert.Equal(new[] { "Цукор", "Борошно" }, items.Select(i => i.Element(Ram + "NatureIdentificationTransportCargo").Element(Ram + "Identification").Value));
            Assert.Equal(new[] { "30000.00", "18000.00" }, items.Select(i => i.Element(Ram + "InvoiceAmount").Value));
            // First takes the first TypeCode below each item, which is expected to be the
            // packaging code.
            Assert.Equal(new[] { "BX", "PX" }, items.Select(i => i.Descendants(Ram + "TypeCode").First().Value));
            Assert.Equal("1701991000", items[0].Element(Ram + "GlobalID").Value);
            Assert.Equal(new[] { "AA1234BB", "AA5678XT" }, consignment.Elements(Ram + "UtilizedLogisticsTransportEquipment").Select(e => e.Element(Ram + "ID").Value));
            Assert.Equal("916", consignment.Element(Ram + "AssociatedReferencedDocument").Element(Ram + "TypeCode").Value);
            Assert.Equal("Навантаженя", consignment.Element(Ram + "PickUpTransportEvent").Element(Ram + "Description").Value);
            Assert.Null(consignment.Element(Ram + "DeliveryTransportEvent"));

            // The signer's name and signature value are carried into the signature storage
            // unchanged.
            var signature = ecmr.Root.Element("UaSignatureStorage").Element(Uas + "Signature");
            Assert.Equal("Іван Петренко", signature.Element(Uas + "Name").Value);
            Assert.Equal("AQID", signature.Element(Uas + "PartySignature").Value);
        }

        [Fact]
        public void A_code_outside_its_code_list_is_refused_with_the_field_name()
        {
            var report = Changed(body => body.Element("CONSIGNORROLE").Value = "XX");

            // The thrown ArgumentException names the Az column, not the eCMR element.
            var error = Assert.Throws<ArgumentException>(() => Convert.AzToEcmr(report));
            Assert.Equal("CONSIGNORROLE", error.ParamName);
        }

        [Fact]
        public void Request_JSON_describes_the_eCMR_file_and_the_parties()
        {
            byte[] ecmr = Convert.AzToEcmr(Report);

            // The URL and status are passed through as given; the request describes the eCMR bytes
            // passed here, not a fresh conversion.
            var request = JObject.Parse(Convert.AzToJson(Report, ecmr, "https://ettn.example/ttn-17.xml", EttnStatus.PLANNED));

            // size is the eCMR length in bytes and signature is the Base64 SHA-256 of the same
            // bytes; these are the values later size and hash checks compare against.
            Assert.Equal(ecmr.Length, (int)request["document"]["size"]);
            Assert.Equal(System.Convert.ToBase64String(SHA256.HashData(ecmr)), (string)request["document"]["signature"]);
            Assert.Equal("PLANNED", (string)request["status"]);
            Assert.Equal("GENERIC", (string)request["payload"]["type"]);
            // Actors come in this fixed order, so index 1 below is the carrier, whose first
            // representative is the driver.
            Assert.Equal(new[] { "CONSIGNOR", "CARRIER", "CONSIGNEE", "EXPEDITOR", "CUSTOMER" }, request["payload"]["actors"].Select(a => (string)a["role"]));
            var driver = request["payload"]["actors"][1]["representative"][0]["identification"][0];
            Assert.Equal(new[] { "DRIVERS_LICENSE", "ВХР", "123456" }, new[] { (string)driver["type"], (string)driver["series"], (string)driver["seriesNo"] });
            Assert.Equal(new[] { "AA1234BB", "AA5678XT" }, request["payload"]["transports"].Select(t => (string)t["tn"]));
            Assert.Equal("UA46060250010015970", (string)request["payload"]["places"][1]["koatg"]);
            Assert.Equal("RNOKPP", (string)request["signedBy"]["representative"][0]["identification"][0]["type"]);
        }

        // data/ecmr-milk.xml: three goods rows (one in bags), a consignee in Poland, a truck with a seal, two trailers and
        // a container with seals, documents 290, 723 and 916, two third parties, a storage row, signatures required.
        static readonly byte[] Milk = Parts.Data("ecmr-milk.xml");

        [Fact]
        public void Az_report_to_eCMR_and_request_comes_back_as_an_Az_body_with_the_same_values_seals_included()
        {
            byte[] ecmr = Convert.AzToEcmr(Milk);
            string request = Convert.AzToJson(Milk, ecmr, "https://ettn.example/ttn-milk-3.xml", EttnStatus.PLANNED);

            // With the request available, the converter can check the eCMR against it and restore
            // fields that the eCMR alone lacks.
            var result = Convert.EcmrAndRequestToAz(ecmr, request, new ConvertInfo());

            Assert.True(result.IsSizeValid);
            Assert.True(result.IsHashValid);
            Assert.Empty(Convert.Validate(ecmr));
            var back = XDocument.Parse(Encoding.UTF8.GetString(result.AzBody)).Root;
            // In the eCMR the four seals sit on the vehicles and container; the Az body gets them
            // back as rows of one seal table starting at row 1.
            Assert.Equal(new[] { "SEAL-0001", "SEAL-0002", "SEAL-0003", "SEAL-0004" }, XDocument.Load(new MemoryStream(ecmr)).Descendants(Ram + "AffixedLogisticsSeal").Select(e => e.Value));
            Assert.Equal("1", (string)back.Element("T61RXXXXAUTOSEAL").Attribute("ROWNUM"));
            // the rows carry only the columns that have values
            Assert.DoesNotContain(back.Elements(), e => e.Name.LocalName.Contains("RXXXX") && e.Attribute("ROWNUM") == null);
            // The expected body is the source body minus two columns that do not survive the trip.
            var expected = Body(Milk);
            expected.Element("SECURITYCOMPANYCOUNTRYID").Remove(); // the Az body has no such column
            expected.Element("DRIVERMOBTEL").Remove(); // AzToEcmr does not write it
            // Sorted flat lists make the comparison independent of element order, so any value
            // that is lost or changed shows up as a difference.
            Assert.Equal(Values(expected), Values(back));
        }

        [Fact]
        public void What_only_the_request_carries_comes_back_from_it()
        {
            byte[] ecmr = Convert.AzToEcmr(Milk);
            string request = Convert.AzToJson(Milk, ecmr, "https://ettn.example/ttn-milk-3.xml", EttnStatus.PLANNED);

            // These are the values of a conversion that also has the request.
            var withRequest = Values(Body(Convert.EcmrAndRequestToAz(ecmr, request, new ConvertInfo()).AzBody));

            // Except leaves only what the request added beyond an eCMR-only conversion: mostly
            // representative roles, signing flags, and driver and trailer details. The ordinal
            // sort matches the order of the literal list.
            Assert.Equal(new[] { "AUTOCOUNTRY[]=UA", "AUTOTYPECODE[]=1", "CARRIERREPRESENTATIVEROLE[]=1", "CARRIERSIGNREQUIRED[]=1",
                    "CONSIGNEEREPRESENTATIVEROLE[]=1", "CONSIGNORREPRESENTATIVEROLE[]=1", "CONSIGNORSIGNREQUIRED[]=1", "CUSTOMERREPRESENTATIVEROLE[]=1",
                    "DRIVERCERTEXPIRES[]=2030-01-01", "DRIVERNAME[]=Петро Шевчук", "FORWARDERREPRESENTATIVEROLE[]=1",
                    "T10RXXXXSIGNREPRESENTATIVEROLE[1]=1", "T10RXXXXSIGNRNTRCEXPIRES[1]=2028-06-30", "T2RXXXXREPRESENTATIVEROLE[1]=2", "T2RXXXXREPRESENTATIVEROLE[2]=1",
                    "T7RXXXXTRAILERCOUNTRY[1]=UA", "T7RXXXXTRAILERCOUNTRY[2]=PL", "T7RXXXXTRAILERTYPECODEAPI[1]=2", "T7RXXXXTRAILERTYPECODEAPI[2]=2",
                    "T9RXXXXREPRESENTATIVEROLE[1]=2" },
                withRequest.Except(Values(Body(Convert.EcmrToAz(ecmr, new ConvertInfo())))).OrderBy(v => v, StringComparer.Ordinal));
        }

        [Fact]
        public void A_changed_eCMR_fails_the_size_and_hash_checks_of_its_request()
        {
            byte[] ecmr = Convert.AzToEcmr(Report);
            string request = Convert.AzToJson(Report, ecmr, "https://ettn.example/ttn-17.xml", EttnStatus.PLANNED);
            // Replacing TTN-17 with TTN-18 keeps the byte count, so only the hash can notice the
            // change; TTN-170 adds one byte per occurrence.
            byte[] sameSize = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(ecmr).Replace("TTN-17", "TTN-18"));
            byte[] longer = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(ecmr).Replace("TTN-17", "TTN-170"));

            var changed = Convert.EcmrAndRequestToAz(sameSize, request, new ConvertInfo());
            // The body is still produced from the changed eCMR, so the two flags are the only sign
            // of the change.
            Assert.True(changed.IsSizeValid);
            Assert.False(changed.IsHashValid);
            Assert.Contains("<NUM>TTN-18</NUM>", Encoding.UTF8.GetString(changed.AzBody));
            Assert.False(Convert.EcmrAndRequestToAz(longer, request, new ConvertInfo()).IsSizeValid);
        }

        [Fact]
        public void Signatures_of_the_visual_document_are_verified_through_the_host()
        {
            byte[] visual = Convert.AzToPdf(Report);
            Assert.StartsWith("%PDF-", Encoding.ASCII.GetString(visual));
            Assert.Contains("TTN-17", Encoding.UTF8.GetString(visual));
            // Adds the PDF as SIGNREMARKS and sets row 1's signature to the host proxy's Hash of
            // the PDF. It then copies every T10RXXXX column into a row 2 whose signature is a
            // value that does not match.
            var report = Changed(body =>
            {
                body.Add(new XElement("SIGNREMARKS", System.Convert.ToBase64String(visual)));
                body.Element("T10RXXXXSIGN").Value = System.Convert.ToBase64String(new ArtZvit.Com1C.EcmrProxy().Hash(visual));
                // ToArray snapshots the row-1 columns so the elements added inside the loop are
                // not enumerated.
                foreach (var column in body.Elements().Where(e => e.Name.LocalName.StartsWith("T10RXXXX")).ToArray())
                    body.Add(new XElement(column.Name, new XAttribute("ROWNUM", 2), column.Name.LocalName == "T10RXXXXSIGN" ? "AQID" : column.Value));
            });
            byte[] ecmr = Convert.AzToEcmr(report);

            // The URL is arbitrary here; only the signatures are checked.
            var result = Convert.EcmrAndRequestToAz(ecmr, Convert.AzToJson(report, ecmr, "u", EttnStatus.PLANNED), new ConvertInfo());

            // Row 1 verifies and row 2 fails, and the failure's exception is kept in
            // ErrorException rather than thrown.
            Assert.Equal(new[] { true, false }, result.SignVerifyResults.Select(r => r.IsSignValid));
            Assert.IsType<CryptographicException>(result.SignVerifyResults[1].ErrorException);
            // The PDF comes back byte for byte in SIGNREMARKS.
            Assert.Equal(visual, System.Convert.FromBase64String(Body(result.AzBody).Element("SIGNREMARKS").Value));
        }

        [Fact]
        public void eCMR_alone_goes_back_to_Az_and_takes_the_consignor_it_lacks_from_the_convert_info()
        {
            // The consignor code is emptied before conversion, so the eCMR carries none.
            byte[] ecmr = Convert.AzToEcmr(Changed(body => body.Element("CONSIGNORID").Value = ""));

            // With no request, the missing consignor is taken from ConvertInfo.ConsignorId.
            var body = Body(Convert.EcmrToAz(ecmr, new ConvertInfo { ConsignorId = "99999999" }));

            Assert.Equal("99999999", body.Element("CONSIGNORID").Value);
            Assert.Equal(new[] { "Цукор", "Борошно" }, body.Elements("T5RXXXXG2").Select(e => e.Value));
            // Goods rows are numbered 1 and 2 in document order.
            Assert.Equal(new[] { "1", "2" }, body.Elements("T5RXXXXG2").Select(e => (string)e.Attribute("ROWNUM")));
        }

        [Fact]
        public void eCMR_as_JSON_carries_its_values()
        {
            // The JSON mirrors the eCMR: attributes become properties and element text sits under
            // "Value".
            var json = JObject.Parse(Convert.EcmrToJson(Convert.AzToEcmr(Report)));

            var consignment = json["eCMR"]["SpecifiedSupplyChainConsignment"];
            Assert.Equal("12345678", (string)consignment["ConsignorTradeParty"]["ID"]["Value"]);
            Assert.Equal("KGM", (string)consignment["GrossWeightMeasure"]["unitCode"]);
            // Item weights are numbers in the JSON, so they read back as decimal.
            Assert.Equal(750.5m, (decimal)consignment["IncludedSupplyChainConsignmentItem"][0]["GrossWeightMeasure"]["Value"]);
        }

        [Fact]
        public void Validation_against_the_shipped_schemas_passes_the_eCMR_and_reports_a_broken_one()
        {
            byte[] ecmr = Convert.AzToEcmr(Report);
            // Putting text where the consignment's gross weight number was breaks the schema at
            // one place.
            byte[] broken = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(ecmr).Replace(">1250.5<", ">heavy<"));

            Assert.Empty(Convert.Validate(ecmr));
            var errors = Convert.Validate(broken);
            // Assert.Single demands exactly one error, and its message has to name the element.
            Assert.Contains("GrossWeightMeasure", Assert.Single(errors).Message);
        }
    }
}
