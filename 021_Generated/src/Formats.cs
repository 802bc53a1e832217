/*
 * Turns an XML report, passed in as raw bytes, into a UAECMR object tree and returns that tree
 * serialized back to XML bytes. Convert parses the input and has FillDictionary fill two
 * collections from it: a dictionary of single values and a list of row dictionaries. One-off
 * fields are read from the single-value dictionary. Repeating sections are built by helpers that
 * scan the rows from index 1 and stop at the first row lacking their key, which is why Convert
 * appends an empty sentinel row first. GetBytes then serializes the finished UAECMR with fixed
 * namespace prefixes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Xml.Serialization;
using Newtonsoft.Json;
using eCmrXml;

namespace eCmrXmlLibrary
{
    /// <summary>
    /// Declares no fields except the static note-suffix array. Every helper works only on the
    /// dictionaries, lists and objects it is handed, and mutates the list or object passed to it.
    /// </summary>
    class AzToEcmr : AzToBase
    {
        /// <summary>
        /// Maps one report to a UAECMR and returns its serialized XML bytes. Some values are fixed
        /// whatever the input contains: the invoice currency is UAH, weights are in KGM, and the
        /// issue location name is a constant text. Malformed input XML fails during loading, before
        /// any mapping starts.
        /// </summary>
        public byte[] Convert(byte[] reportBody)
        {
            XmlDocument xmlDoc = new XmlDocument();
            using (MemoryStream ms = new MemoryStream(reportBody))
            {
                // Load reads the whole stream, so the MemoryStream can be disposed as soon as the
                // using block ends. Input that is not well-formed XML throws XmlException here.
                xmlDoc.Load(ms);
            }

            // aggregatedData feeds the single-valued fields such as NUM, DOCDATE, GROSSMASS and
            // the party prefixes. normalizedLists feeds every repeating section, with keys marked
            // by table prefixes such as T5RXXXX or T10RXXXX.
            Dictionary<string, string> aggregatedData = new Dictionary<string, string>();
            List<Dictionary<string, string>> normalizedLists = new List<Dictionary<string, string>>();

            FillDictionary(xmlDoc, aggregatedData, normalizedLists);
            // Appends an empty row as a sentinel so that every open-ended scan starting at index 1
            // finds a row without its key and breaks instead of running past the end. For example,
            // if rows 1 to 3 hold T5RXXXXG1, the item scan stops at the sentinel at index 4. The
            // scans never read index 0. If FillDictionary added no rows, list[1] throws
            // ArgumentOutOfRangeException.
            normalizedLists.Add(new Dictionary<string, string>());

            // The header takes its transaction ID, the two context parameters, the document number
            // and the issue date straight from the single-value dictionary. The location
            // Description is created as a one-slot array and filled just after the initializer.
            UAECMR act = new UAECMR()
            {
                eCMR = new UAECMRECMR()
                {
                    ExchangedDocumentContext = new ExchangedDocumentContextType()
                    {
                        SpecifiedTransactionID = new IDType() { Value = aggregatedData.Value("DOC_VERSION") },
                        BusinessProcessSpecifiedDocumentContextParameter = new DocumentContextParameterType() { ID = new IDType() { Value = aggregatedData.Value("DOC_CODE") } },
                        GuidelineSpecifiedDocumentContextParameter = new DocumentContextParameterType() { ID = new IDType() { Value = aggregatedData.Value("DOC_TYPE") } },
                    },
                    ExchangedDocument = new ExchangedDocumentType()
                    {
                        ID = new IDType() { Value = aggregatedData.Value("NUM") },
                        IssueDateTime = new DateTimeType() { Item = aggregatedData.ValueDateTime("DOCDATE") },
                        IssueLogisticsLocation = new LogisticsLocationType()
                        {
                            Name = new TextType() { Value = "Місце складання документу" },
                            Description = new TextType[1],
                        }
                    }
                }
            };

            // Fills the single Description slot created above with the PLACE value. Until this
            // runs, that slot holds null.
            act.eCMR.ExchangedDocument.IssueLogisticsLocation.Description[0] = new TextType() { Value = aggregatedData.Value("PLACE") };

            act.eCMR.SpecifiedSupplyChainConsignment = new SupplyChainConsignmentType();

            // GROSSMASS is converted with ValueDecimal and is always labelled in kilograms (KGM),
            // whatever unit the report used.
            act.eCMR.SpecifiedSupplyChainConsignment.GrossWeightMeasure = new WeightUnitMeasureType()
            {
                unitCode = MeasurementUnitCommonCodeWeightContentType.KGM,
                Value = aggregatedData.ValueDecimal("GROSSMASS"),
            };

            // The invoice sum is always tagged with currency UAH; no currency is read from the
            // input.
            act.eCMR.SpecifiedSupplyChainConsignment.AssociatedInvoiceAmount = new AmountType()
            {
                currencyID = "UAH",
                Value = aggregatedData.ValueDecimal("SUM")
            };

            act.eCMR.SpecifiedSupplyChainConsignment.ConsignmentItemQuantity = new QuantityType()
            {
                Value = aggregatedData.ValueDecimal("SEATSNUM")
            };

            act.eCMR.SpecifiedSupplyChainConsignment.ConsignorTradeParty = new TradePartyType();
            // Consignor and consignee read ID, name, role, contacts and address from the
            // single-value dictionary under their prefix, for example CONSIGNORID and
            // CONSIGNORNAME. Their tax registrations come from the leading run of rows that hold
            // the given table key.
            FillTradeParty("CONSIGNOR", "T22RXXXXCONSIGNORRNTRC", act.eCMR.SpecifiedSupplyChainConsignment.ConsignorTradeParty, aggregatedData, normalizedLists);

            act.eCMR.SpecifiedSupplyChainConsignment.ConsigneeTradeParty = new TradePartyType();
            FillTradeParty("CONSIGNEE", "T23RXXXXCONSIGNEERNTRC", act.eCMR.SpecifiedSupplyChainConsignment.ConsigneeTradeParty, aggregatedData, normalizedLists);

            act.eCMR.SpecifiedSupplyChainConsignment.CarrierTradeParty = new TradePartyType();
            // The carrier is passed an empty table name, so FillTradeParty sets no registrations
            // for it. Exactly one tax registration (DRIVERID) and one government registration
            // (DRIVERNUMCERT) are assigned right after.
            FillTradeParty("CARRIER", "", act.eCMR.SpecifiedSupplyChainConsignment.CarrierTradeParty, aggregatedData, normalizedLists);
            act.eCMR.SpecifiedSupplyChainConsignment.CarrierTradeParty.SpecifiedTaxRegistration = new TaxRegistrationType[]
            {
                new TaxRegistrationType()
                {
                    ID = new IDType() { Value = aggregatedData.Value("DRIVERID") }
                }
            };
            act.eCMR.SpecifiedSupplyChainConsignment.CarrierTradeParty.SpecifiedGovernmentRegistration = new GovernmentRegistrationType[]
            {
                new GovernmentRegistrationType()
                {
                    ID = new IDType() { Value = aggregatedData.Value("DRIVERNUMCERT") }
                }
            };

            // Builds NotifiedTradeParty in a fixed order: forwarder, customer, security company,
            // then one party per leading row that holds T2RXXXXID.
            List<TradePartyType> tradePartyList = new List<TradePartyType>();

            tradePartyList.Add(new TradePartyType());
            FillTradeParty("FORWARDER", "T24RXXXXFORWARDERRNTRC", tradePartyList[tradePartyList.Count-1], aggregatedData, normalizedLists);

            tradePartyList.Add(new TradePartyType());
            FillTradeParty("CUSTOMER", "T25RXXXXCUSTOMERRNTRC", tradePartyList[tradePartyList.Count - 1], aggregatedData, normalizedLists);

            tradePartyList.Add(new TradePartyType());
            // An empty table name leaves the security company's SpecifiedTaxRegistration unset.
            FillTradeParty("SECURITYCOMPANY", "", tradePartyList[tradePartyList.Count - 1], aggregatedData, normalizedLists);

            // Each row from index 1 that holds T2RXXXXID supplies one party's own fields. The
            // T21RXXXXRNTRC table, however, is scanned over the whole row list, so every party
            // added here gets the same registrations. Example: if rows 1 and 2 hold T2RXXXXID and
            // rows 1 to 3 hold T21RXXXXRNTRC, the loop adds two parties, each with three tax
            // registrations.
            int n = 1;
            while(normalizedLists[n].ContainsKey("T2RXXXXID"))
            {
                tradePartyList.Add(new TradePartyType());
                FillTradeParty("T2RXXXX", "T21RXXXXRNTRC", tradePartyList[tradePartyList.Count - 1], normalizedLists[n], normalizedLists);
                n++;
            }

            act.eCMR.SpecifiedSupplyChainConsignment.NotifiedTradeParty = tradePartyList.ToArray();

            // Short alias for the consignment; it refers to the same object that act holds, so
            // assignments through either name land in one place.
            SupplyChainConsignmentType consignment = act.eCMR.SpecifiedSupplyChainConsignment;
            // These lists are declared up front and each is created immediately before the helper
            // that fills it.
            List<ReferencedDocumentType> documents;
            List<SupplyChainConsignmentItemType> supplyChainConsignmentItemType;
            List<LogisticsTransportEquipmentType> logisticsTransportEquipmentTypes;
            List<TransportEventType> logisticsTransportMovementTypes;
            List<ReferencedDocumentType> referencedDocumentTypes;
            List<SignatureType> signatureTypes;

            // The loading point takes a КАТОТТГ-scheme ID, a name, one description entry and
            // latitude/longitude as decimals from LOADPOINT* keys. Its TypeCode is Item5, while
            // the unloading point below uses Item10.
            consignment.CarrierAcceptanceLogisticsLocation = new LogisticsLocationType()
                {
                    ID = new IDType() { schemeAgencyID = "КАТОТТГ", Value = aggregatedData.Value("LOADPOINTKATOTTG") },
                    Name = new TextType() { Value = aggregatedData.Value("LOADPOINTNAME") },
                    TypeCode = new LocationFunctionCodeType() { Value = LocationFunctionCodeContentType.Item5 },
                    Description = new TextType[] { new TextType() { Value = aggregatedData.Value("LOADPOINTADDRESS") } },
                    PhysicalGeographicalCoordinate = new GeographicalCoordinateType()
                    {
                        LatitudeMeasure = new MeasureType()
                        {
                            Value = aggregatedData.ValueDecimal("LOADPOINTLATITUDE")
                        },
                        LongitudeMeasure = new MeasureType()
                        {
                            Value = aggregatedData.ValueDecimal("LOADPOINTLONGITUDE")
                        }
                    }
                };
            // Mirrors the loading point, but reads the UNLOADPOINT* keys.
            consignment.ConsigneeReceiptLogisticsLocation = new LogisticsLocationType()
            {
                ID = new IDType() { schemeAgencyID = "КАТОТТГ", Value = aggregatedData.Value("UNLOADPOINTKATOTTG") },
                Name = new TextType() { Value = aggregatedData.Value("UNLOADPOINTNAME") },
                TypeCode = new LocationFunctionCodeType() { Value = LocationFunctionCodeContentType.Item10 },
                Description = new TextType[] { new TextType() { Value = aggregatedData.Value("UNLOADPOINTADDRESS") } },
                PhysicalGeographicalCoordinate = new GeographicalCoordinateType()
                {
                    LatitudeMeasure = new MeasureType()
                    {
                        Value = aggregatedData.ValueDecimal("UNLOADPOINTLATITUDE")
                    },
                    LongitudeMeasure = new MeasureType()
                    {
                        Value = aggregatedData.ValueDecimal("UNLOADPOINTLONGITUDE")
                    }
                }
            };
            // Documents from the four prefixes are appended in call order, so all T723 rows come
            // before T290, then T916, then T3. Each prefix's scan stops independently at its own
            // first missing row; prefix T3, for instance, looks for T3RXXXXREFERENCEDDOCSTYPE.
            documents = new List<ReferencedDocumentType>();
            FillReferencedDocument("T723", documents, normalizedLists);
            FillReferencedDocument("T290", documents, normalizedLists);
            FillReferencedDocument("T916", documents, normalizedLists);
            FillReferencedDocument("T3", documents, normalizedLists);

            act.eCMR.SpecifiedSupplyChainConsignment.AssociatedReferencedDocument = documents.ToArray();
            // Each event is taken from the first leading T4 row whose T4RXXXXTYPE equals the
            // label, ignoring case. The property stays null when no row in that run matches.
            act.eCMR.SpecifiedSupplyChainConsignment.DeliveryTransportEvent = FillTransportEventType("Розвантаження", normalizedLists);
            act.eCMR.SpecifiedSupplyChainConsignment.PickUpTransportEvent = FillTransportEventType("Навантаженя", normalizedLists);
            supplyChainConsignmentItemType = new List<SupplyChainConsignmentItemType>();
            // One consignment item is built per leading row that holds T5RXXXXG1.
            FillSupplyChainConsignmentItemType(supplyChainConsignmentItemType, normalizedLists);
            act.eCMR.SpecifiedSupplyChainConsignment.IncludedSupplyChainConsignmentItem = supplyChainConsignmentItemType.ToArray();
            logisticsTransportEquipmentTypes = new List<LogisticsTransportEquipmentType>();
            // The equipment list always starts with the vehicle built from the single-value
            // dictionary, followed by trailer rows and then container rows.
            FillLogisticsTransportEquipmentType(logisticsTransportEquipmentTypes, aggregatedData, normalizedLists);
            act.eCMR.SpecifiedSupplyChainConsignment.UtilizedLogisticsTransportEquipment = logisticsTransportEquipmentTypes.ToArray();
            logisticsTransportMovementTypes = new List<TransportEventType>();
            FillLogisticsTransportMovementType(logisticsTransportMovementTypes, normalizedLists);
            // All T9 events are wrapped in a single main-carriage movement whose ModeCode is fixed
            // at Item3.
            act.eCMR.SpecifiedSupplyChainConsignment.MainCarriageLogisticsTransportMovement = new LogisticsTransportMovementType[]
            {
                new LogisticsTransportMovementType()
                {
                    ModeCode = new TransportModeCodeType() { Value = TransportModeCodeContentType.Item3 },
                    SpecifiedTransportEvent = logisticsTransportMovementTypes.ToArray()
                }
            }; 
            // Exactly one delivery instruction is created, from the two TRAFFICTYPE keys.
            act.eCMR.SpecifiedSupplyChainConsignment.DeliveryInstructions = new DeliveryInstructionsType[]
            {
                new DeliveryInstructionsType()
                {
                    Description = new TextType() { Value = aggregatedData.Value("TRAFFICTYPEDESCRIPTION") },
                    DescriptionCode = new CodeType() { Value = aggregatedData.Value("TRAFFICTYPECODE") },
                },
            };
            referencedDocumentTypes = new List<ReferencedDocumentType>();
            // One previous administrative document is added per leading row that holds
            // T11RXXXXTYPECODE.
            FillReferencedDocumentType(referencedDocumentTypes, normalizedLists);
            act.eCMR.SpecifiedSupplyChainConsignment.PreviousAdministrativeReferencedDocument = referencedDocumentTypes.ToArray();

            signatureTypes = new List<SignatureType>();
            // Signatures are collected first so the storage object can take the finished array.
            // Its visual document TypeCode and one remark come from SIGNTYPECODE and SIGNREMARKS.
            FillSignatureType(signatureTypes, normalizedLists);
            act.UaSignatureStorage = new UaSignatureStorageType()
            {
                VisualReferencedDocument = new ReferencedDocumentType()
                {
                    TypeCode = new DocumentCodeType() { Value = aggregatedData.DocumentNameCodeContentType("SIGNTYPECODE") },
                    Remarks = new TextType[] { new TextType() { Value = aggregatedData.Value("SIGNREMARKS") } },
                },
                Signature = signatureTypes.ToArray()
            };
            return GetBytes(act);
        }

        /// <summary>
        /// Suffixes for optional consignment-item notes. Each one is prefixed with T50RXXXX to form
        /// a row key and is reused unchanged as the note's ContentCode. The array is public, static
        /// and mutable, so changing it alters the notes of every later conversion.
        /// </summary>
        public static string[] AssociatedReferencedDocumentApplicableNotes = new string[]
        {
            "VENDOR_CODE",
            "QUANTITY",
            "URL",
            "BASE_UOM",
            "BUYER_CODE",
            "PRICE_WITH_VAT",
            "SUM_WITHOUT_VAT",
            "RETURN_TARE",
            "NET_WEIGHT",
            "RTP_TYPE",
            "RTP_NAME"
        };

        /// <summary>
        /// Adds one SignatureType per leading row that holds T10RXXXXSIGNROLECODE. Role, name,
        /// position, tax ID and signature bytes are all read from that same row.
        /// </summary>
        private void FillSignatureType(List<SignatureType> items, List<Dictionary<string, string>> list)
        {
            for (int i = 1; ; i++)
            {
                Dictionary<string, string> d = list[i];
                if (d.ContainsKey("T10RXXXXSIGNROLECODE"))
                {
                    // System.Convert is written out because the class's own Convert method hides
                    // the bare name. FromBase64String throws FormatException if the T10RXXXXSIGN
                    // value is not valid Base64, which aborts the whole conversion.
                    SignatureType signatureType = new SignatureType()
                    {
                        SigningPartyRoleCode = new PartyRoleCodeType() { Value = d.PartyRoleCodeContentType("T10RXXXXSIGNROLECODE") },
                        Name = new TextType() { Value = d.Value("T10RXXXXSIGNNAME") },
                        Position = new TextType() { Value = d.Value("T10RXXXXSIGNPOSITION") },
                        SpecifiedTaxRegistration = new TaxRegistrationType()
                        {
                            ID = new IDType()
                            {
                                Value = d.Value("T10RXXXXSIGNRNTRC")
                            }
                        },
                        PartySignature = System.Convert.FromBase64String(d.Value("T10RXXXXSIGN"))
                    };

                    items.Add(signatureType);
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Adds one ReferencedDocumentType per leading row that holds T11RXXXXTYPECODE. Each gets
        /// one remark and exactly one attached file, whose MIME code is always application/xml and
        /// whose size is read as a decimal.
        /// </summary>
        private void FillReferencedDocumentType(List<ReferencedDocumentType> items, List<Dictionary<string, string>> list)
        {
            for (int i = 1; ; i++)
            {
                Dictionary<string, string> d = list[i];
                if (d.ContainsKey("T11RXXXXTYPECODE"))
                {
                    ReferencedDocumentType document = new ReferencedDocumentType()
                    {
                        TypeCode = new DocumentCodeType() { Value = d.DocumentNameCodeContentType("T11RXXXXTYPECODE") },
                        ID = new IDType() { Value = d.Value("T11RXXXXID") },
                        Remarks = new TextType[] { new TextType() { Value = d.Value("T11RXXXXREMARKS") }, },
                        AttachedSpecifiedBinaryFile = new SpecifiedBinaryFileType[]
                        {
                            new SpecifiedBinaryFileType()
                            {
                                ID = new IDType() { Value = d.Value("T11RXXXXFILEID") },
                                URIID = new IDType() { Value = d.Value("T11RXXXXFILEURIID") },
                                MIMECode = new CodeType() { Value = "application/xml" },
                                SizeMeasure = new MeasureType() { Value = d.ValueDecimal("T11RXXXXFILESIZEMEASURE") }
                            }
                        }
                    };

                    items.Add(document);
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Maps one T9 row to a TransportEventType with TypeCode fixed at "5" and location TypeCode
        /// Item5. Its single certifying party has role WD and an ЄДРПОУ-scheme ID. That party's tax
        /// registration key uses the T91 prefix but is still read from this same row.
        /// </summary>
        private TransportEventType FillLogisticsTransportMovementType(Dictionary<string, string> d)
        {
            TransportEventType transportEventType = new TransportEventType()
            {
                ID = new IDType() { Value = d.Value("T9RXXXXTEMPORARYOPERATIONNUM") },
                TypeCode = new CodeType() { Value = "5" },
                Description = new TextType() { Value = d.Value("T9RXXXXTEMPORARYOPERATIONDESCRIPTION") },
                OccurrenceLogisticsLocation = new LogisticsLocationType()
                {
                    ID = new IDType() { schemeAgencyID = "КАТОТТГ", Value = d.Value("T9RXXXXTEMPORARYWAREHOUSEKATOTTG") },
                    Name = new TextType() { Value = d.Value("T9RXXXXTEMPORARYWAREHOUSENAME") },
                    TypeCode = new LocationFunctionCodeType() { Value = LocationFunctionCodeContentType.Item5 },
                    Description = new TextType[] { new TextType() { Value = d.Value("T9RXXXXTEMPORARYWAREHOUSEDESCRIPTION") } },
                    PhysicalGeographicalCoordinate = new GeographicalCoordinateType()
                    {
                        LatitudeMeasure = new MeasureType()
                        {
                            Value = d.ValueDecimal("T9RXXXXTEMPORARYWAREHOUSEUNLOADPOINTLATITUDE")
                        },
                        LongitudeMeasure = new MeasureType()
                        {
                            Value = d.ValueDecimal("T9RXXXXTEMPORARYWAREHOUSEUNLOADPOINTLONGITUDE")
                        }
                    }
                },
                CertifyingTradeParty = new TradePartyType[]
                {
                    new TradePartyType()
                    {
                        ID = new IDType() { schemeAgencyID = "ЄДРПОУ", Value = d.Value("T9RXXXXTEMPORARYWAREHOUSEID") },
                        Name = new TextType() { Value = d.Value("T9RXXXXTEMPORARYWAREHOUSEORGNAME") },
                        RoleCode = new PartyRoleCodeType[] { new PartyRoleCodeType() { Value = PartyRoleCodeContentType.WD } },
                        DefinedTradeContact = new TradeContactType()
                        {
                            PersonName = new TextType() { Value = d.Value("T9RXXXXTEMPORARYWAREHOUSEPERSONNAME") },
                            TelephoneUniversalCommunication = new UniversalCommunicationType()
                            {
                                CompleteNumber = new TextType() { Value = d.Value("T9RXXXXTEMPORARYWAREHOUSETEL") }
                            },
                            MobileTelephoneUniversalCommunication = new UniversalCommunicationType()
                            {
                                CompleteNumber = new TextType() { Value = d.Value("T9RXXXXTEMPORARYWAREHOUSEMOBTEL") }
                            },
                            EmailURIUniversalCommunication = new UniversalCommunicationType()
                            {
                                CompleteNumber = new TextType() { Value = d.Value("T9RXXXXTEMPORARYWAREHOUSEEMAIL") }
                            }
                        },
                        PostalTradeAddress = new TradeAddressType()
                        {
                            PostcodeCode = new CodeType() { Value = d.Value("T9RXXXXTEMPORARYWAREHOUSEINDEX") },
                            StreetName = new TextType() { Value = d.Value("T9RXXXXTEMPORARYWAREHOUSESTREET") },
                            CityName = new TextType() { Value = d.Value("T9RXXXXTEMPORARYWAREHOUSECITY") },
                            CountryID = new CountryIDType() { Value = d.ISOTwoletterCountryCodeContentType("T9RXXXXTEMPORARYWAREHOUSECOUNTRYID") },
                            CountrySubDivisionName = new TextType() { Value = d.Value("T9RXXXXTEMPORARYWAREHOUSEAREA") }
                        },
                        SpecifiedTaxRegistration = new TaxRegistrationType[]
                        {
                            new TaxRegistrationType()
                            {
                                ID = new IDType() { Value = d.Value("T91RXXXXTEMPORARYWAREHOUSERNTRC") }
                            }
                        }
                    }
                }
            };

            return transportEventType;
        }

        /// <summary>
        /// Adds one event per leading row that holds T9RXXXXTEMPORARYOPERATIONNUM, delegating each
        /// row to the single-row overload.
        /// </summary>
        private void FillLogisticsTransportMovementType(List<TransportEventType> items, List<Dictionary<string, string>> list)
        {
            for (int i = 1; ; i++)
            {
                Dictionary<string, string> d = list[i];
                if (d.ContainsKey("T9RXXXXTEMPORARYOPERATIONNUM"))
                {
                    items.Add(FillLogisticsTransportMovementType(d));
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Builds one equipment entry whose fields all come from d under prefix. The seal ID is
        /// read under the separate subtable key, and the minimum and maximum temperatures are read
        /// from prefix+MINT and prefix+MAXT, always in Celsius. Exactly one seal and one
        /// temperature setting are created.
        /// </summary>
        private LogisticsTransportEquipmentType FillLogisticsTransportEquipmentType(string prefix, string subtable, Dictionary<string, string> d)
        {
            LogisticsTransportEquipmentType item = new LogisticsTransportEquipmentType()
            {
                ID = new IDType() { Value = d.Value(prefix + "ID") },
                AffixedLogisticsSeal = new LogisticsSealType[]
                {
                    new LogisticsSealType()
                    {
                        ID = new IDType() { Value = d.Value(subtable) }
                    }
                },
                SettingTransportSettingTemperature = new TransportSettingTemperatureType[]
                {
                    new TransportSettingTemperatureType()
                    {
                        MinimumValueMeasure = new TemperatureUnitMeasureType()
                        {
                            unitCode = MeasurementUnitCommonCodeTemperatureContentType.CEL,
                            Value = d.ValueDecimal(prefix + "MINT")
                        },
                        MaximumValueMeasure = new TemperatureUnitMeasureType()
                        {
                            unitCode = MeasurementUnitCommonCodeTemperatureContentType.CEL,
                            Value = d.ValueDecimal(prefix + "MAXT")
                        }
                    }
                }
            };
            // CharacteristicCode and CategoryCode are set only when their keys exist; otherwise
            // they stay null.
            if (d.ContainsKey(prefix + "TYPECODEXML"))
                item.CharacteristicCode = new TransportEquipmentSizeTypeCodeType() { Value = d.EquipmentSizeTypeDescriptionCodeContentType(prefix + "TYPECODEXML") };
            if (d.ContainsKey(prefix + "TYPE"))
                item.CategoryCode = new TransportEquipmentCategoryCodeType() { Value = d.TransportEquipmentCategoryCodeContentType(prefix + "TYPE") };


            // One note is added per present key, in BRAND, MODEL, COLOR, TYPE order. For example,
            // with prefix AUTO and only AUTOBRAND and AUTOTYPE present, the result is two notes
            // with ContentCode BRAND and TYPE. The TYPE value therefore can appear both as
            // CategoryCode and as a note.
            List<NoteType> noteTypes = new List<NoteType>();
            string[] mas = new string[4] { "BRAND", "MODEL", "COLOR", "TYPE" };
            foreach (string s in mas)
            {
                string ss = prefix + s;
                if (d.ContainsKey(ss))
                {
                    NoteType noteType = new NoteType()
                    {
                        ContentCode = new CodeType() { Value = s },
                        Content = new TextType() { Value = d.Value(ss) }
                    };

                    noteTypes.Add(noteType);
                }
            }

            // ApplicableNote becomes an empty array, not null, when none of the four keys is
            // present.
            item.ApplicableNote = noteTypes.ToArray();

            return item;
        }

        private void FillLogisticsTransportEquipmentType(List<LogisticsTransportEquipmentType> items, Dictionary<string, string> d, List<Dictionary<string, string>> list)
        {
            // The vehicle entry is built from a copy of the single-value dictionary with
            // T61RXXXXAUTOSEAL taken from row 1 and added to it. The copy leaves the caller's
            // dictionary unchanged, and the index initializer overwrites any seal value the copy
            // already had.
            items.Add(FillLogisticsTransportEquipmentType("AUTO", "T61RXXXXAUTOSEAL", new Dictionary<string, string>(d) { ["T61RXXXXAUTOSEAL"] = list[1].Value("T61RXXXXAUTOSEAL") }));

            // d is reused as the row variable from here on. The trailer scan stops at its first
            // row without T7RXXXXTRAILERID, and each trailer's seal is read from its own row.
            for (int i = 1; ; i++)
            {
                d = list[i];
                if (d.ContainsKey("T7RXXXXTRAILERID"))
                {
                    items.Add(FillLogisticsTransportEquipmentType("T7RXXXXTRAILER", "T71RXXXXTRAILERSEAL", d));
                }
                else
                    break;
            }
            // The containers get their own scan from index 1, independent of how many trailer rows
            // were found.
            for (int i = 1; ; i++)
            {
                d = list[i];
                if (d.ContainsKey("T8RXXXXCONTAINERID"))
                {
                    items.Add(FillLogisticsTransportEquipmentType("T8RXXXXCONTAINER", "T81RXXXXCONTAINERSEAL", d));
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Adds one consignment item per leading row that holds T5RXXXXG1, reading the G-numbered
        /// fields and the T50/T51/T52 keys from that same row.
        /// </summary>
        private void FillSupplyChainConsignmentItemType(List<SupplyChainConsignmentItemType> items, List<Dictionary<string, string>> list)
        {
            for (int p = 1; ; p++)
            {
                Dictionary<string, string> d = list[p];

                if (d.ContainsKey("T5RXXXXG1"))
                {
                    // TariffQuantity is tagged with unitCode UAH. The one-slot arrays created here
                    // are filled by the assignments that follow.
                    SupplyChainConsignmentItemType item = new SupplyChainConsignmentItemType()
                    {
                        SequenceNumeric = new NumericType() { Value = d.ValueDecimal("T5RXXXXG1") },
                        InvoiceAmount = new AmountType() { currencyID = "UAH", Value = d.ValueDecimal("T5RXXXXG6") },
                        GrossWeightMeasure = new WeightUnitMeasureType() { unitCode = MeasurementUnitCommonCodeWeightContentType.KGM, Value = d.ValueDecimal("T5RXXXXG9") },
                        TariffQuantity = new QuantityType() { unitCode = "UAH", Value = d.ValueDecimal("T5RXXXXG5") },
                        GlobalID = new IDType() { schemeAgencyID = "УКТЗЕД", Value = d.Value("T50RXXXXUKTZED") },
                        NatureIdentificationTransportCargo = new TextType[1],
                        ApplicableTransportDangerousGoods = new TransportDangerousGoodsType[1],
                        AssociatedReferencedLogisticsTransportEquipment = new ReferencedLogisticsTransportEquipmentType[1],
                        AssociatedReferencedDocument = new ReferencedDocumentType[1],
                        TransportLogisticsPackage = new LogisticsPackageType[1]
                    };
                    // Nested slots are filled parent first: each later assignment indexes into an
                    // array created by the previous initializer, so reordering these steps would
                    // dereference null.
                    item.TransportLogisticsPackage[0] = new LogisticsPackageType()
                    {
                        ItemQuantity = new QuantityType() { Value = d.ValueDecimal("T5RXXXXG4") },
                        TypeCode = new PackageTypeCodeType[1],
                        Type = new TextType[1],
                        PhysicalLogisticsShippingMarks = new LogisticsShippingMarksType[1],
                    };
                    item.TransportLogisticsPackage[0].PhysicalLogisticsShippingMarks[0] = new LogisticsShippingMarksType()
                    {
                        Marking = new TextType() { Value = d.Value("T51RXXXXMARKING") },
                        BarcodeLogisticsLabel = new LogisticsLabelType[1],
                    };
                    item.TransportLogisticsPackage[0].PhysicalLogisticsShippingMarks[0].BarcodeLogisticsLabel[0] = new LogisticsLabelType()
                    {
                        ID = new IDType() { Value = d.Value("T511RXXXXBARCODE") },
                    };
                    item.TransportLogisticsPackage[0].Type[0] = new TextType() { Value = d.Value("T5RXXXXG3") };
                    item.TransportLogisticsPackage[0].TypeCode[0] = new PackageTypeCodeType() { Value = d.PackageTypeCodeContentType("T5RXXXXG7") };
                    item.AssociatedReferencedDocument[0] = new ReferencedDocumentType()
                    {
                        ID = new IDType() { Value = d.Value("T52RXXXXG8") },
                        Remarks = new TextType[1],
                    };
                    item.AssociatedReferencedDocument[0].Remarks[0] = new TextType() { Value = d.Value("T52RXXXXG8DESCRIPTION") };
                    item.AssociatedReferencedLogisticsTransportEquipment[0] = new ReferencedLogisticsTransportEquipmentType()
                    {
                        ID = new IDType() { Value = d.Value("T50RXXXXCONTEINERNUM") }
                    };
                    item.ApplicableTransportDangerousGoods[0] = new TransportDangerousGoodsType()
                    {
                        UNDGIdentificationCode = new CodeType() { Value = d.Value("T50RXXXXGDANGEROUSCODE") },
                        PackagingDangerLevelCode = new DangerousGoodsPackagingLevelCodeType() { Value = d.DangerousGoodsPackingCodeContentType("T50RXXXXGDANGEROUSLEVELCODE") }
                    };
                    item.NatureIdentificationTransportCargo[0] = new TextType() { Value = d.Value("T5RXXXXG2") };

                    // A note is added for each suffix whose T50RXXXX key exists. For example,
                    // T50RXXXXNET_WEIGHT produces a note with ContentCode NET_WEIGHT; with no such
                    // keys, the result is an empty array.
                    List<NoteType> noteTypes = new List<NoteType>();
                    foreach (string s in AssociatedReferencedDocumentApplicableNotes)
                    {
                        string ss = "T50RXXXX" + s;
                        if (d.ContainsKey(ss))
                        {
                            NoteType noteType = new NoteType()
                            {
                                ContentCode = new CodeType() { Value = s },
                                Content = new TextType() { Value = d.Value(ss) }
                            };

                            noteTypes.Add(noteType);
                        }
                    }

                    item.ApplicableNote = noteTypes.ToArray();

                    items.Add(item);
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Returns the event for the first leading T4 row whose type matches type ignoring case.
        /// Rows with a different type are skipped, and the scan ends at the first row lacking
        /// T4RXXXXTYPE.
        /// </summary>
        private TransportEventType FillTransportEventType(string type, List<Dictionary<string, string>> list)
        {
            for(int n = 1; ; n++)
            {
                if(list[n].ContainsKey("T4RXXXXTYPE"))
                {
                    if(String.Compare(type, list[n]["T4RXXXXTYPE"], StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        Dictionary<string, string> d = list[n];
                        // Description echoes the requested label rather than the row's own
                        // spelling. COME maps to the actual time and LEAVE to the scheduled time.
                        TransportEventType item = new TransportEventType
                        {
                            Description = new TextType() { Value = type },
                            ActualOccurrenceDateTime = new DateTimeType() { Item = d.ValueDateTime("T4RXXXXCOME") },
                            ScheduledOccurrenceDateTime = new DateTimeType() { Item = d.ValueDateTime("T4RXXXXLEAVE") },
                            ApplicableNote = new NoteType[2],
                        };
                        // Exactly two notes are created: DOWNTIME from T4RXXXXSTOP and GROSSWEIGHT
                        // from T4RXXXXMASS.
                        item.ApplicableNote[0] = new NoteType() { ContentCode = new CodeType() { Value = "DOWNTIME" }, Content = new TextType() { Value = d.Value("T4RXXXXSTOP") } };
                        item.ApplicableNote[1] = new NoteType() { ContentCode = new CodeType() { Value = "GROSSWEIGHT" }, Content = new TextType() { Value = d.Value("T4RXXXXMASS") } };

                        // Always four certifying parties in this fixed order, whether or not the
                        // row holds their keys.
                        List<TradePartyType> tradePartyList = new List<TradePartyType>()
                        {
                            FillTradePartyType("T4RXXXXCONSIGNEE", d),
                            FillTradePartyType("T4RXXXXCARRIER", d),
                            FillTradePartyType("T4RXXXXDRIVER", d),
                            FillTradePartyType("T4RXXXXFORWARDER", d)
                        };
                        item.CertifyingTradeParty = tradePartyList.ToArray();

                        return item;
                    }
                }
                else
                    break;
            }
            // Reached only when no leading T4 row matches, so the caller's event property stays
            // null.
            return null;
        }

        /// <summary>
        /// Builds a T4 party from prefixed keys: the ID comes from prefix+RNTRC under the РНОКПП
        /// scheme, the Name from prefix+POST, the person from prefix+NAME and one role from
        /// prefix+ROLECODE. For example, prefix T4RXXXXDRIVER reads T4RXXXXDRIVERRNTRC.
        /// </summary>
        private TradePartyType FillTradePartyType(string prefix, Dictionary<string, string> d)
        {
            TradePartyType tp = new TradePartyType()
            {
                ID = new IDType() { schemeAgencyID = "РНОКПП", Value = d.Value(prefix + "RNTRC") },
                Name = new TextType() { Value = d.Value(prefix + "POST") },
                RoleCode = new PartyRoleCodeType[1],
                DefinedTradeContact = new TradeContactType()
                {
                    PersonName = new TextType() { Value = d.Value(prefix + "NAME") }
                }
            };
            tp.RoleCode[0] = new PartyRoleCodeType() { Value = d.PartyRoleCodeContentType(prefix + "ROLECODE") };

            return tp;
        }

        /// <summary>
        /// Appends one document per leading row that holds prefix+RXXXXREFERENCEDDOCSTYPE, reading
        /// its ID, name and date under the same prefix. The date string is copied as is, without
        /// parsing.
        /// </summary>
        private void FillReferencedDocument(string prefix, List<ReferencedDocumentType> items, List<Dictionary<string, string>> list)
        {
            for (int n = 1; ; n++)
            {
                if (list[n].ContainsKey(prefix + "RXXXXREFERENCEDDOCSTYPE"))
                {
                    ReferencedDocumentType doc = new ReferencedDocumentType()
                    {
                        TypeCode = new DocumentCodeType() { Value = list[n].DocumentNameCodeContentType(prefix + "RXXXXREFERENCEDDOCSTYPE") },
                        ID = new IDType() { Value = list[n].Value(prefix + "RXXXXREFERENCEDDOCSID") },
                        Remarks = new TextType[1],
                        FormattedIssueDateTime = new FormattedDateTimeType()
                        {
                            DateTimeString = new FormattedDateTimeTypeDateTimeString()
                            {
                                Value = list[n].Value(prefix + "RXXXXREFERENCEDDOCSDATE")
                            }
                        }
                    };
                    doc.Remarks[0] = new TextType() { Value = list[n].Value(prefix + "RXXXXREFERENCEDDOCSNAME") };

                    items.Add(doc);
                }
                else
                    break;
            }
        }

        /// <summary>
        /// Fills tradeParty from d under prefix: the ID is tagged with the ЄДРПОУ scheme, and name,
        /// one role, three contact channels and the postal address are read from prefixed keys.
        /// Registrations come from list, not d, so a party built from one row still sees every
        /// leading row.
        /// </summary>
        void FillTradeParty(string prefix, string table, TradePartyType tradeParty, Dictionary<string, string> d, List<Dictionary<string, string>> list)
        {
            tradeParty.ID = new IDType() { schemeAgencyID = "ЄДРПОУ", Value = d.Value(prefix + "ID") };
            tradeParty.Name = new TextType() { Value = d.Value(prefix + "NAME") };
            tradeParty.RoleCode = new PartyRoleCodeType[1];
            tradeParty.RoleCode[0] = new PartyRoleCodeType() { Value = d.PartyRoleCodeContentType(prefix + "ROLE") };
            tradeParty.DefinedTradeContact = new TradeContactType()
            {
                PersonName = new TextType() { Value = d.Value(prefix + "PERSONNAME") },
                TelephoneUniversalCommunication = new UniversalCommunicationType()
                {
                    CompleteNumber = new TextType() { Value = d.Value(prefix + "TEL") }
                },
                MobileTelephoneUniversalCommunication = new UniversalCommunicationType()
                {
                    CompleteNumber = new TextType() { Value = d.Value(prefix + "MOBTEL") }
                },
                EmailURIUniversalCommunication = new UniversalCommunicationType()
                {
                    CompleteNumber = new TextType() { Value = d.Value(prefix + "EMAIL") }
                },
            };
            tradeParty.PostalTradeAddress = new TradeAddressType()
            {
                PostcodeCode = new CodeType() { Value = d.Value(prefix + "INDEX") },
                StreetName = new TextType() { Value = d.Value(prefix + "STREET") },
                CityName = new TextType() { Value = d.Value(prefix + "CITY") },
                CountrySubDivisionName = new TextType() { Value = d.Value(prefix + "AREA") },
                CountryID = new CountryIDType() { Value = d.ISOTwoletterCountryCodeContentType(prefix + "COUNTRYID") }

            };
            // With an empty table name, SpecifiedTaxRegistration is left as it was. Otherwise it
            // is always replaced, with an empty array if row 1 lacks the key.
            if (!String.IsNullOrEmpty(table))
            {
                var registrationTypes = new List<TaxRegistrationType>();
                // Collects the table value from each row starting at index 1 until the first row
                // without it; the sentinel row guarantees the scan ends.
                for (int n = 1; ; n++)
                {
                    if (list[n].ContainsKey(table))
                    {
                        TaxRegistrationType registrationType = new TaxRegistrationType();
                        registrationTypes.Add(registrationType);

                        registrationType.ID = new IDType() { Value = list[n].Value(table) };
                    }
                    else
                        break;
                }
                tradeParty.SpecifiedTaxRegistration = registrationTypes.ToArray();
            }
        }

        /// <summary>
        /// Serializes act to indented UTF-8 XML in memory and returns the bytes. A new
        /// XmlSerializer is created on each call.
        /// </summary>
        internal byte[] GetBytes(UAECMR act)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // CloseOutput false leaves the MemoryStream to its own using block. OmitDuplicates
                // drops repeated namespace declarations on nested elements.
                XmlWriterSettings settings = new XmlWriterSettings()
                {
                    CloseOutput = false,
                    Encoding = Encoding.UTF8,
                    Indent = true,
                    NamespaceHandling = NamespaceHandling.OmitDuplicates
                };

                // Registers fixed prefixes for the four namespaces so the output uses qdt, ram,
                // uas and udt instead of generated prefixes.
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                ns.Add("qdt", "urn:un:unece:uncefact:data:standard:QualifiedDataType:103");
                ns.Add("ram", "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103");
                ns.Add("uas", "urn:ua:signatures:SignaturesExtensions:1");
                ns.Add("udt", "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:27");

                var xw = XmlWriter.Create(ms, settings);
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(UAECMR));
                    serializer.Serialize(xw, act, ns);
                }
                finally
                {
                    // Disposing the writer flushes its buffered output into ms. Without it,
                    // ToArray could return truncated XML.
                    if (xw != null)
                        xw.Dispose();
                }
                // Reads the buffer only after the writer has been disposed, so the returned bytes
                // hold the complete document.
                return ms.ToArray();
            }
        }
    }
}
