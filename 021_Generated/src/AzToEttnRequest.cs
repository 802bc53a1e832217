/*
 * Builds an indented JSON e-TTN request from an XML report body and the bytes of the matching eCMR
 * XML. FillDictionary splits the parsed report into a dictionary of single values and a list of
 * row dictionaries, and every later step reads keys from those two collections. Row loops start at
 * index 1 and stop at the first row lacking a table's key, which the appended empty dictionary
 * guarantees. Actors come from fixed prefixes, warehouse rows and third-party rows, transports
 * from the vehicle and trailer rows, and the signer from the first row.
 */
using eCmrXml.xsdaz;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Xml;


namespace eCmrXmlLibrary
{
    /// <summary>
    /// Converts one report into an e-TTN request; the two regex fields at the end classify
    /// identification numbers for both the signer and actor representatives.
    /// </summary>
    internal class AzToEttnRequest : AzToBase
    {
        /// <summary>
        /// Returns the serialized request; status and url are copied onto the request unchanged.
        /// </summary>
        public string Convert(byte[] reportBody, byte[] ecmrXml, string url, EttnStatus status)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external resources referenced by the report are not fetched while
            // it is loaded.
            doc.XmlResolver = null;
            using (var stream = new System.IO.MemoryStream(reportBody))
            {
                doc.Load(stream);
            }
            Dictionary<string, string> d = new Dictionary<string, string>();
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();

            // d receives single-valued keys and list receives one dictionary per row; the row
            // loops below read from index 1 onward, so list is expected to hold at least one
            // dictionary before the sentinel is added.
            FillDictionary(doc, d, list);

            // Empty sentinel row: every "for (i = 1; list[i].ContainsKey(...); i++)" loop below
            // stops here at the latest instead of running past the end of the list.
            list.Add(new Dictionary<string, string>());

            EttnRequest ettnRequest = new EttnRequest();
            // Size is the eCMR byte length and Signature holds its SHA-256 hash bytes, so the
            // request describes exactly the bytes passed in.
            ettnRequest.Document = new Document2
            {
                MimeType = "application/xml",
                Size = ecmrXml.Length,
                Url = url,
                Signature = Sha256Base64(ecmrXml),
                Version = d.Value("DOC_VERSION"),
                Origin = ""
            };
            // Origin stays empty unless some row's T11RXXXXTYPECODE is "730"; the first such row
            // wins, and a null ID there still yields "".
            for (int i = 1; list[i].ContainsKey("T11RXXXXTYPECODE"); i++)
            {
                if ("730".Equals(list[i]["T11RXXXXTYPECODE"]))
                {
                    ettnRequest.Document.Origin = list[i].Value("T11RXXXXID") ?? "";
                    break;
                }
            }

            // The vehicle from the AUTO* keys is always the first transport, with trailers
            // appended later; the places list always has one LOAD and one UNLOAD entry even when
            // their codes are absent.
            ettnRequest.Payload = new Payload()
            {
                Actors = new List<Actor>(),
                Transports = new List<TransportPayload>
                    {
                        new TransportPayload
                        {
                            Country = d.Value("AUTOCOUNTRY"),
                            Type = d.TransportTypeEnum("AUTOTYPECODE"),
                            Tn = d.Value("AUTOID")
                        }
                    },
                Places = new List<Place>
                    {
                        new Place
                        {
                            Type = PlaceType.LOAD,
                            Koatg = d.Value("LOADPOINTKATOTTG")
                        },
                        new Place
                        {
                            Type = PlaceType.UNLOAD,
                            Koatg = d.Value("UNLOADPOINTKATOTTG")
                        }
                    },
                InternalId = d.Value("NUM"),
                Tonnage = d.ValueDecimal("GROSSMASS")
            };

            Actor a;

            // Fixed actor order in the output: consignor, carrier, consignee, forwarder (sent with
            // the EXPEDITOR role), customer. The carrier has no identification table because its
            // representative is built from the driver keys.
            var actors = new[]
            {
                new
                {
                    prefix = "CONSIGNOR",
                    table = "T22RXXXXCONSIGNOR",
                    role = ActorRole.CONSIGNOR,
                },
                new
                {
                    prefix = "CARRIER",
                    table = (string)null,
                    role = ActorRole.CARRIER,
                },
                new
                {
                    prefix = "CONSIGNEE",
                    table = "T23RXXXXCONSIGNEE",
                    role = ActorRole.CONSIGNEE,
                },
                new
                {
                    prefix = "FORWARDER",
                    table = "T24RXXXXFORWARDER",
                    role = ActorRole.EXPEDITOR,
                },
                new
                {
                    prefix = "CUSTOMER",
                    table = "T25RXXXXCUSTOMER",
                    role = ActorRole.CUSTOMER,
                }
            };
            foreach (var actor in actors)
            {
                // Actors whose <prefix>ID key is missing or null come back as null and are
                // skipped, so absent parties do not appear at all.
                a = (actor.prefix == "CARRIER") ?
                    FillWithDriver(actor.prefix, d) :
                    FillActor(actor.prefix, actor.table, d, list);
                if (a != null)
                {
                    a.Role = actor.role;
                    ettnRequest.Payload.Actors.Add(a);
                }
            }

            // Each warehouse row is passed as its own dictionary, so its ID, name and role keys
            // are read from that row while its identifications come from
            // T91RXXXXTEMPORARYWAREHOUSE rows in list.
            for (int i = 1; list[i].ContainsKey("T9RXXXXTEMPORARYWAREHOUSEID"); i++)
            {
                a = FillActor("T9RXXXXTEMPORARYWAREHOUSE", "T91RXXXXTEMPORARYWAREHOUSE", list[i], list);
                if (a != null)
                {
                    a.Role = ActorRole.STORAGE;
                    ettnRequest.Payload.Actors.Add(a);
                }
            }

            // Third parties work the same way: one actor per consecutive row carrying T2RXXXXID,
            // with identifications from T21RXXXX rows.
            for (int i = 1; list[i].ContainsKey("T2RXXXXID"); i++)
            {
                a = FillActor("T2RXXXX", "T21RXXXX", list[i], list);
                if (a != null)
                {
                    a.Role = ActorRole.THIRD_PARTY;
                    ettnRequest.Payload.Actors.Add(a);
                }
            }

            // One extra transport per consecutive row with a trailer ID, in row order after the
            // vehicle.
            for (int i = 1; list[i].ContainsKey("T7RXXXXTRAILERID"); i++)
            {
                TransportPayload transport = new TransportPayload
                {
                    Country = list[i].Value("T7RXXXXTRAILERCOUNTRY"),
                    Type = list[i].TransportTypeEnum("T7RXXXXTRAILERTYPECODEAPI"),
                    Tn = list[i].Value("T7RXXXXTRAILERID")
                };
                ettnRequest.Payload.Transports.Add(transport);
            }

            ettnRequest.Payload.Type = GetEttnType(d.Value("DOC_TYPE"));

            // The signer is taken only from the first row; its T10RXXXXSIGNRNTRC value serves both
            // as the signer's Edrpou and as the representative's identification number below.
            ettnRequest.SignedBy = new Actor
            {
                Edrpou = list[1].Value("T10RXXXXSIGNRNTRC"),
                Role = GetApiRole(list[1].Value("T10RXXXXSIGNROLECODE")),
                Representative = new List<ActorRepresentative>()
            };
            ActorRepresentative repr = new ActorRepresentative
            {
                Name = list[1].Value("T10RXXXXSIGNNAME"),
                Role = list[1].ActorRepresentativeRole("T10RXXXXSIGNREPRESENTATIVEROLE"),
                Identification = new List<IdentificationItem>()
            };
            IdentificationItem i79 = new IdentificationItem
            {
                Expires = list[1].Value("T10RXXXXSIGNRNTRCEXPIRES")
            };
            string sn = list[1].Value("T10RXXXXSIGNRNTRC");
            // Same classification as in FillActor: "АБ123456" becomes a PASSPORT with Series "АБ"
            // and SeriesNo "123456", a 9- or 10-digit string becomes RNOKPP, and anything else,
            // including null, goes into SeriesNo with Type left at its default.
            if (sn != null && _passportRegex.IsMatch(sn))
            {
                i79.Type = IdentificationTypeEnum.PASSPORT;
                i79.Series = sn.Substring(0, 2);
                i79.SeriesNo = sn.Substring(2);
            }
            else if (sn != null && _ipnRegex.IsMatch(sn))
            {
                i79.Type = IdentificationTypeEnum.RNOKPP;
                i79.SeriesNo = sn;
            }
            else
            {
                i79.SeriesNo = sn;
            }
            repr.Identification.Add(i79);
            ettnRequest.SignedBy.Representative.Add(repr);

            ettnRequest.Status = status;

            return JsonConvert.SerializeObject(ettnRequest, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Builds the carrier actor: Edrpou from &lt;prefix&gt;ID and one representative named from
        /// DRIVERNAME with a single driver's-licence identification. Returns null when the ID key
        /// is missing or its value is null; SignatureRequired is true only for the exact string
        /// "1".
        /// </summary>
        private Actor FillWithDriver(string prefix, Dictionary<string, string> d)
        {
            var o = new Actor();
            if (d.ContainsKey(prefix + "ID"))
            {
                o.Edrpou = d.Value(prefix + "ID");
                if (o.Edrpou == null)
                    return null;
                o.Representative = new List<ActorRepresentative>();
                var r = new ActorRepresentative
                {
                    Name = d.Value("DRIVERNAME"),
                    Role = d.ActorRepresentativeRole(prefix + "REPRESENTATIVEROLE"),
                    SignatureRequired = "1".Equals(d.Value(prefix + "SIGNREQUIRED")),
                    Identification = new List<IdentificationItem>()
                };
                var d79 = new IdentificationItem
                {
                    Expires = d.Value("DRIVERCERTEXPIRES")
                };
                // Letters and digits of the certificate number are separated by filtering, keeping
                // their order and dropping everything else: "ВХЕ 123456" gives Series "ВХЕ" and
                // SeriesNo "123456", and a missing number yields two empty strings.
                string sn = d.Value("DRIVERNUMCERT") ?? "";
                d79.Series = new string(sn.Where(c => Char.IsLetter(c)).ToArray());
                d79.SeriesNo = new string(sn.Where(c => Char.IsDigit(c)).ToArray());
                d79.Type = IdentificationTypeEnum.DRIVERS_LICENSE;
                r.Identification.Add(d79);
                o.Representative.Add(r);
            }
            return d.ContainsKey(prefix + "ID") ? o : null;
        }

        /// <summary>
        /// Builds one actor from &lt;prefix&gt;ID, &lt;prefix&gt;PERSONNAME,
        /// &lt;prefix&gt;SIGNREQUIRED and the role key; returns null when the ID key is missing or
        /// its value is null, and SignatureRequired is true only for the exact string "1".
        /// </summary>
        private Actor FillActor(string prefix, string table, Dictionary<string, string> d, List<Dictionary<string, string>> list)
        {
            var o = new Actor();
            if (d.ContainsKey(prefix + "ID"))
            {
                o.Edrpou = d.Value(prefix + "ID");
                if (o.Edrpou == null)
                    return null;
                o.Representative = new List<ActorRepresentative>();
                var r = new ActorRepresentative
                {
                    Name = d.Value(prefix + "PERSONNAME"),
                    // у склада колонка роли — T9RXXXXREPRESENTATIVEROLE
                    Role = d.ActorRepresentativeRole((prefix == "T9RXXXXTEMPORARYWAREHOUSE" ? "T9RXXXX" : prefix) + "REPRESENTATIVEROLE"),
                    SignatureRequired = "1".Equals(d.Value(prefix + "SIGNREQUIRED")),
                    Identification = new List<IdentificationItem>()
                };
                // With a null table the representative is built but never added, so the actor
                // carries an empty Representative list.
                if (table != null)
                {
                    // Every consecutive row with <table>RNTRCEXPIRES adds one identification to
                    // the same representative; with no such row its identification list stays
                    // empty.
                    for (int i = 1; list[i].ContainsKey(table + "RNTRCEXPIRES"); i++)
                    {
                        var i79 = new IdentificationItem
                        {
                            Expires = list[i].Value(table + "RNTRCEXPIRES")
                        };
                        string sn = list[i].Value(table + "RNTRC");
                        if (sn != null && _passportRegex.IsMatch(sn))
                        {
                            i79.Type = IdentificationTypeEnum.PASSPORT;
                            i79.Series = sn.Substring(0, 2);
                            i79.SeriesNo = sn.Substring(2);
                        }
                        else if (sn != null && _ipnRegex.IsMatch(sn))
                        {
                            i79.Type = IdentificationTypeEnum.RNOKPP;
                            i79.SeriesNo = sn;
                        }
                        else
                        {
                            i79.SeriesNo = sn;
                        }

                        r.Identification.Add(i79);
                    }
                    o.Representative.Add(r);
                }
            }
            return d.ContainsKey(prefix + "ID") ? o : null;
        }

        /// <summary>
        /// Picks the sixth colon-separated component, compared in upper case, so "a:b:c:d:e:milk"
        /// gives MILK. Empty entries are removed first, so "a::b:c:d:e:Wood" still gives WOOD;
        /// fewer than six components or an unlisted word give OTHER.
        /// </summary>
        private EttnTypeEnum GetEttnType(string value)
        {
            string[] components = value.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
            if (components.Length > 5)
            {
                switch (components[5].ToUpper())
                {
                    case "ALCOHOL": return EttnTypeEnum.ALCOHOL;
                    case "BREAD": return EttnTypeEnum.BREAD;
                    case "MEDICINES": return EttnTypeEnum.MEDICINES;
                    case "MILK": return EttnTypeEnum.MILK;
                    case "OIL": return EttnTypeEnum.OIL;
                    case "GENERIC": return EttnTypeEnum.GENERIC;
                    case "SPIRIT": return EttnTypeEnum.SPIRIT;
                    case "VKD": return EttnTypeEnum.VKD;
                    case "WOOD": return EttnTypeEnum.WOOD;
                }
            }
            return EttnTypeEnum.OTHER;
        }

        /// <summary>
        /// Maps two-letter role codes from the report to API roles; several codes share CARRIER or
        /// STORAGE, and any other code, including null, falls to THIRD_PARTY.
        /// </summary>
        private ActorRole GetApiRole(string xmlRoleCode)
        {
            switch(xmlRoleCode)
            {
                case "CA": return ActorRole.CARRIER;
                case "CH": return ActorRole.CARRIER;
                case "CN": return ActorRole.CONSIGNEE; 
                case "CZ": return ActorRole.CONSIGNOR;
                case "DR": return ActorRole.CARRIER;
                case "FW": return ActorRole.EXPEDITOR;
                case "OB": return ActorRole.CUSTOMER;
                case "OV": return ActorRole.CARRIER;
                case "WD": return ActorRole.STORAGE;
                case "WH": return ActorRole.STORAGE;
                default: return ActorRole.THIRD_PARTY;

            }
        }

        /// <summary>
        /// Returns the raw 32-byte SHA-256 digest of data; no Base64 encoding happens here.
        /// </summary>
        public static byte[] Sha256Base64(byte[] data)
        {
            using(var sha256 = new SHA256Managed())
            {
                return sha256.ComputeHash(data);
            }
        }

        /// <summary>
        /// Matches exactly 9 or 10 digits and nothing else.
        /// </summary>
        readonly Regex _ipnRegex = new Regex("^([0-9]{9}|[0-9]{10})$");
        /// <summary>
        /// Exactly two uppercase Cyrillic letters from this set followed by six digits.
        /// </summary>
        readonly Regex _passportRegex = new Regex(@"^([АБВГДЕЄЖЗИІКЛМНОПРСТУФХЦЧШЩЮЯ]{2}[0-9]{6})$");
    }
}
