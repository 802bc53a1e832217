/*
 * Converts an eCMR XML document into the XML body of an Az report. Read deserializes the eCMR,
 * Fill copies its header, parties, locations, documents, events, items, equipment, storages and
 * signatures into a DBody through Set calls keyed by column name, and GetBytes drops unset table
 * rows and serializes the body under a DECLARBODY root. Table columns are arrays made by Rows, so
 * Rows for a prefix must run before the Set calls that fill those rows. The second Convert also
 * checks the request's declared size and hash, adds from the JSON request what the eCMR lacks, and
 * verifies each signature against the signed visual document.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using eCmrXml;
using eCmrXml.xsdaz;
using Newtonsoft.Json;

namespace eCmrXmlLibrary
{
    /// <summary>
    /// Класс для конвертации eCMR в тело отчёта Az
    /// </summary>
    internal class EcmrToAz
    {
        /// <summary>
        /// Kept static because a serializer built with a root override is not cached by the
        /// framework, so building one per call would generate a new serialization assembly each
        /// time.
        /// </summary>
        private static readonly XmlSerializer BodySerializer = new XmlSerializer(typeof(DBody), new XmlRootAttribute("DECLARBODY"));
        /// <summary>
        /// Conversion from the eCMR alone, with no size, hash or signature checks.
        /// </summary>
        public byte[] Convert(byte[] ecmrXml, ConvertInfo convertInfo)
        {
            return GetBytes(Fill(Read(ecmrXml), convertInfo));
        }

        /// <summary>
        /// Size, hash and signature outcomes are reported in the ConvertResult rather than thrown,
        /// while malformed JSON or XML still throws from its deserializer.
        /// </summary>
        public ConvertResult Convert(byte[] ecmrXml, string ettnRequest, ConvertInfo convertInfo)
        {
            EttnRequest request = JsonConvert.DeserializeObject<EttnRequest>(ettnRequest);
            UAECMR act = Read(ecmrXml);
            ConvertResult result = new ConvertResult();
            // Compared with the byte length of the eCMR exactly as passed in; both this flag and
            // the hash flag are false when the request has no Document.
            result.IsSizeValid = request.Document != null && request.Document.Size == ecmrXml.Length;
            // The declared signature must equal Sha256Base64 of the same bytes element by element,
            // so any change to the eCMR bytes fails it.
            result.IsHashValid = request.Document != null && request.Document.Signature != null
                && request.Document.Signature.SequenceEqual(AzToEttnRequest.Sha256Base64(ecmrXml));

            // Fill must run before FillFromRequest: the latter writes into third-party, storage,
            // trailer and signature rows whose arrays Fill created, and reads the trailer ids Fill
            // set.
            DBody body = Fill(act, convertInfo);
            FillFromRequest(body, request);
            // GetBytes removes unset rows from this body in place, but it skips byte arrays, so
            // SIGNREMARKS is still there for the verification below.
            result.AzBody = GetBytes(body);

            // the signatures are of the visual document, which Fill took into SIGNREMARKS
            foreach (SignatureType signature in act.UaSignatureStorage?.Signature ?? new SignatureType[0])
            {
                SignVerifyResult verifyResult = new SignVerifyResult();
                try
                {
                    // Each signature is checked against the decoded visual document, or against an
                    // empty array when there is none. Verify reports failure by throwing, so
                    // returning normally is what marks the signature valid.
                    AzProxy.Verify(body.SIGNREMARKS ?? new byte[0], signature.PartySignature);
                    verifyResult.IsSignValid = true;
                }
                catch (Exception ex)
                {
                    // The inner exception is kept when there is one. One result is added per
                    // signature, in storage order, whether valid or not.
                    verifyResult.ErrorException = ex.InnerException ?? ex;
                }
                result.SignVerifyResults.Add(verifyResult);
            }
            return result;
        }

        /// <summary>
        /// Заполнение из запроса того, что eCMR не несёт: роли представителей, водителя и транспорт
        /// </summary>
        private void FillFromRequest(DBody body, EttnRequest request)
        {
            // Request roles mapped to column prefixes; EXPEDITOR writes the FORWARDER columns.
            // Roles not listed, among them third parties and storages, are skipped in this loop
            // and handled by the row tables below.
            var prefixes = new Dictionary<ActorRole, string>()
            {
                { ActorRole.CONSIGNOR, "CONSIGNOR" }, { ActorRole.CARRIER, "CARRIER" }, { ActorRole.CONSIGNEE, "CONSIGNEE" },
                { ActorRole.EXPEDITOR, "FORWARDER" }, { ActorRole.CUSTOMER, "CUSTOMER" }
            };
            foreach (Actor actor in request.Payload?.Actors ?? new List<Actor>())
            {
                // Only the first representative of an actor is used; an actor without one, or with
                // an unlisted role, writes nothing.
                ActorRepresentative representative = actor.Representative?.FirstOrDefault();
                string prefix;
                if (representative == null || !prefixes.TryGetValue(actor.Role, out prefix))
                    continue;
                body.Set(prefix + "REPRESENTATIVEROLE", representative.Role.GetXmlEnumAttributeValueFromEnum());
                if (representative.SignatureRequired)
                    body.Set(prefix + "SIGNREQUIRED", "1");
                // The carrier's representative is taken as the driver, with the expiry of its
                // first identification.
                if (actor.Role == ActorRole.CARRIER)
                {
                    body.Set("DRIVERNAME", representative.Name);
                    body.Set("DRIVERCERTEXPIRES", representative.Identification?.FirstOrDefault()?.Expires);
                }
            }

            // третьи лица и склады по порядку их строк
            foreach (var table in new[] { new { Role = ActorRole.THIRD_PARTY, Prefix = "T2RXXXX" }, new { Role = ActorRole.STORAGE, Prefix = "T9RXXXX" } })
            {
                // Representatives are matched to table rows by position only. The i-th actor of
                // the role fills row i, so the request must list them in the order of the eCMR
                // rows. An actor without a representative leaves its row untouched but still takes
                // its index.
                ActorRepresentative[] representatives = (request.Payload?.Actors ?? new List<Actor>()).Where(a => a.Role == table.Role)
                    .Select(a => a.Representative?.FirstOrDefault()).ToArray();
                for (int i = 0; i < representatives.Length; i++)
                {
                    if (representatives[i] == null)
                        continue;
                    body.Set(table.Prefix + "REPRESENTATIVEROLE", representatives[i].Role.GetXmlEnumAttributeValueFromEnum(), i);
                    // The sign-required flag is written only for storages, never for third
                    // parties.
                    if (representatives[i].SignatureRequired && table.Role == ActorRole.STORAGE)
                        body.Set("T9RXXXXTEMPORARYWAREHOUSESIGNREQUIRED", "1", i);
                }
            }

            List<TransportPayload> transports = request.Payload?.Transports ?? new List<TransportPayload>();
            if (transports.Count > 0)
            {
                // The first transport is taken as the vehicle itself; later ones are only looked
                // up as trailers.
                body.Set("AUTOCOUNTRY", transports[0].Country);
                body.Set("AUTOTYPECODE", transports[0].Type.GetXmlEnumAttributeValueFromEnum());
            }
            // Each trailer row looks for a transport after the first whose Tn equals the row's id,
            // and the last match wins. With transports [truck, A, B] where A and B both match row
            // 0, row 0 takes B's country and type. Rows without a match get neither, and nothing
            // happens when Fill made no trailer rows.
            for (int i = 0; body.T7RXXXXTRAILERID != null && i < body.T7RXXXXTRAILERID.Length; i++)
            {
                TransportPayload trailer = transports.Skip(1).LastOrDefault(t => t.Tn == body.T7RXXXXTRAILERID[i]?.Value);
                if (trailer != null)
                {
                    body.Set("T7RXXXXTRAILERCOUNTRY", trailer.Country, i);
                    body.Set("T7RXXXXTRAILERTYPECODEAPI", trailer.Type.GetXmlEnumAttributeValueFromEnum(), i);
                }
            }

            // The request's signer replaces the role of signature row 0 with a new element
            // numbered 1, so row 0 must stand for that signer. Nothing is written when Fill made
            // no signature rows.
            ActorRepresentative signer = request.SignedBy?.Representative?.FirstOrDefault();
            if (signer != null && body.T10RXXXXSIGNREPRESENTATIVEROLE != null && body.T10RXXXXSIGNREPRESENTATIVEROLE.Length > 0)
            {
                body.T10RXXXXSIGNREPRESENTATIVEROLE[0] = new IntNegativeColumn { ROWNUM = 1, Value = signer.Role.GetXmlEnumAttributeValueFromEnum() };
                body.Set("T10RXXXXSIGNRNTRCEXPIRES", signer.Identification?.FirstOrDefault()?.Expires, 0);
            }
        }

        /// <summary>
        /// The serializer wraps any XML or type error in an InvalidOperationException.
        /// </summary>
        internal static UAECMR Read(byte[] ecmrXml)
        {
            using (MemoryStream ms = new MemoryStream(ecmrXml))
            {
                return (UAECMR)new XmlSerializer(typeof(UAECMR)).Deserialize(ms);
            }
        }

        /// <summary>
        /// The exchanged document, the carrier party and the consignment's gross weight, invoice
        /// amount and item quantity are read without null checks, so the eCMR must carry them.
        /// Other groups are skipped or left unset when absent.
        /// </summary>
        private DBody Fill(UAECMR act, ConvertInfo convertInfo)
        {
            DBody body = new DBody();
            UAECMRECMR ecmr = act.eCMR;
            ExchangedDocumentContextType context = ecmr.ExchangedDocumentContext;
            body.Set("DOC_VERSION", Text(context.SpecifiedTransactionID));
            body.Set("DOC_CODE", Text(context.BusinessProcessSpecifiedDocumentContextParameter?.ID));
            body.Set("DOC_TYPE", Text(context.GuidelineSpecifiedDocumentContextParameter?.ID));
            body.Set("NUM", Text(ecmr.ExchangedDocument.ID));
            body.Set("DOCDATE", DateTimeText(ecmr.ExchangedDocument.IssueDateTime));
            body.Set("PLACE", Text(ecmr.ExchangedDocument.IssueLogisticsLocation?.Description));

            SupplyChainConsignmentType consignment = ecmr.SpecifiedSupplyChainConsignment;
            body.GROSSMASS = consignment.GrossWeightMeasure.Value;
            body.SUM = consignment.AssociatedInvoiceAmount.Value;
            body.SEATSNUM = consignment.ConsignmentItemQuantity.Value;

            FillParty(body, "CONSIGNOR", consignment.ConsignorTradeParty);
            body.T22RXXXXCONSIGNORRNTRC = TinRows(consignment.ConsignorTradeParty);
            FillParty(body, "CONSIGNEE", consignment.ConsigneeTradeParty);
            body.T23RXXXXCONSIGNEERNTRC = TinRows(consignment.ConsigneeTradeParty);
            FillParty(body, "CARRIER", consignment.CarrierTradeParty);
            body.Set("DRIVERID", Text(consignment.CarrierTradeParty.SpecifiedTaxRegistration?.FirstOrDefault()?.ID));
            body.Set("DRIVERNUMCERT", Text(consignment.CarrierTradeParty.SpecifiedGovernmentRegistration?.FirstOrDefault()?.ID));
            // The ConvertInfo id is only a fallback. It is applied after FillParty so that an id
            // in the eCMR wins, and an empty id counts as missing.
            if (string.IsNullOrEmpty(body.CONSIGNORID) && convertInfo != null)
                body.CONSIGNORID = convertInfo.ConsignorId;

            // Notified parties are taken by position: first the forwarder, second the customer,
            // third the security company, which gets no TIN rows. Every further party becomes a
            // third-party row, so with five notified parties T2 rows 0 and 1 hold the fourth and
            // fifth.
            TradePartyType[] notified = consignment.NotifiedTradeParty ?? new TradePartyType[0];
            if (notified.Length > 0)
            {
                FillParty(body, "FORWARDER", notified[0]);
                body.T24RXXXXFORWARDERRNTRC = TinRows(notified[0]);
            }
            if (notified.Length > 1)
            {
                FillParty(body, "CUSTOMER", notified[1]);
                body.T25RXXXXCUSTOMERRNTRC = TinRows(notified[1]);
            }
            if (notified.Length > 2)
                FillParty(body, "SECURITYCOMPANY", notified[2]);
            TradePartyType[] others = notified.Skip(3).ToArray();
            Rows(body, others.Length, "T2RXXXX");
            for (int i = 0; i < others.Length; i++)
                FillParty(body, "T2RXXXX", others[i], i);
            if (others.Length > 0)
            {
                // Only the first third party's tax registrations fill the T21 table.
                TaxRegistrationType[] registrations = others[0].SpecifiedTaxRegistration ?? new TaxRegistrationType[0];
                Rows(body, registrations.Length, "T21RXXXXRNTRC");
                for (int i = 0; i < registrations.Length; i++)
                    body.Set("T21RXXXXRNTRC", Text(registrations[i].ID), i);
            }

            FillLocation(body, "LOADPOINT", consignment.CarrierAcceptanceLogisticsLocation);
            FillLocation(body, "UNLOADPOINT", consignment.ConsigneeReceiptLogisticsLocation);

            FillReferencedDocuments(body, consignment.AssociatedReferencedDocument ?? new ReferencedDocumentType[0]);
            FillTransportEvents(body, new[] { consignment.PickUpTransportEvent, consignment.DeliveryTransportEvent }.Where(e => e != null).ToArray());
            FillItems(body, consignment.IncludedSupplyChainConsignmentItem ?? new SupplyChainConsignmentItemType[0]);
            FillEquipment(body, consignment.UtilizedLogisticsTransportEquipment ?? new LogisticsTransportEquipmentType[0]);
            FillStorages(body, consignment.MainCarriageLogisticsTransportMovement?.FirstOrDefault()?.SpecifiedTransportEvent ?? new TransportEventType[0]);

            DeliveryInstructionsType instructions = consignment.DeliveryInstructions?.FirstOrDefault();
            if (instructions != null)
            {
                body.Set("TRAFFICTYPEDESCRIPTION", Text(instructions.Description));
                body.Set("TRAFFICTYPECODE", Text(instructions.DescriptionCode));
            }

            ReferencedDocumentType[] files = consignment.PreviousAdministrativeReferencedDocument ?? new ReferencedDocumentType[0];
            // One T11 row per previous document, using only its first attached file. The type code
            // is read without a null check, and the size is written only when present.
            Rows(body, files.Length, "T11RXXXX");
            for (int i = 0; i < files.Length; i++)
            {
                SpecifiedBinaryFileType file = files[i].AttachedSpecifiedBinaryFile?.FirstOrDefault();
                body.Set("T11RXXXXTYPECODE", files[i].TypeCode.Value.GetXmlEnumAttributeValueFromEnum(), i);
                body.Set("T11RXXXXID", Text(files[i].ID), i);
                body.Set("T11RXXXXREMARKS", Text(files[i].Remarks), i);
                body.Set("T11RXXXXFILEID", Text(file?.ID), i);
                body.Set("T11RXXXXFILEURIID", Text(file?.URIID), i);
                if (file?.SizeMeasure != null)
                    body.Set("T11RXXXXFILESIZEMEASURE", file.SizeMeasure.Value, null, i);
            }

            UaSignatureStorageType storage = act.UaSignatureStorage;
            if (storage != null)
            {
                // The visual document's remarks hold Base64 text. Decoded, it becomes SIGNREMARKS,
                // the bytes Convert verifies the signatures against. Invalid Base64 makes
                // FromBase64String throw FormatException.
                if (storage.VisualReferencedDocument != null)
                {
                    body.Set("SIGNTYPECODE", storage.VisualReferencedDocument.TypeCode.Value.GetXmlEnumAttributeValueFromEnum());
                    string remarks = Text(storage.VisualReferencedDocument.Remarks);
                    if (!string.IsNullOrEmpty(remarks))
                        body.SIGNREMARKS = System.Convert.FromBase64String(remarks);
                }
                SignatureType[] signatures = storage.Signature ?? new SignatureType[0];
                // One T10 row per signature, in the same order as the verification results in
                // Convert.
                Rows(body, signatures.Length, "T10RXXXX");
                for (int i = 0; i < signatures.Length; i++)
                {
                    body.Set("T10RXXXXSIGNROLECODE", signatures[i].SigningPartyRoleCode.Value.ToString(), i);
                    body.Set("T10RXXXXSIGNNAME", Text(signatures[i].Name), i);
                    body.Set("T10RXXXXSIGNPOSITION", Text(signatures[i].Position), i);
                    body.Set("T10RXXXXSIGNRNTRC", Text(signatures[i].SpecifiedTaxRegistration?.ID), i);
                    if (signatures[i].PartySignature != null)
                        body.Set("T10RXXXXSIGN", signatures[i].PartySignature, i);
                }
            }
            return body;
        }

        /// <summary>
        /// A null index addresses plain fields and a row index addresses table columns. A null
        /// party writes nothing, contact and address are skipped when absent, and only the first
        /// role code is used.
        /// </summary>
        private void FillParty(DBody body, string prefix, TradePartyType party, int? index = null)
        {
            if (party == null)
                return;
            body.Set(prefix + "ID", Text(party.ID), index);
            body.Set(prefix + "NAME", Text(party.Name), index);
            if (party.RoleCode != null && party.RoleCode.Length > 0)
                body.Set(prefix + "ROLE", party.RoleCode[0].Value.ToString(), index);
            TradeContactType contact = party.DefinedTradeContact;
            if (contact != null)
            {
                body.Set(prefix + "PERSONNAME", Text(contact.PersonName), index);
                body.Set(prefix + "TEL", Text(contact.TelephoneUniversalCommunication?.CompleteNumber), index);
                body.Set(prefix + "MOBTEL", Text(contact.MobileTelephoneUniversalCommunication?.CompleteNumber), index);
                body.Set(prefix + "EMAIL", Text(contact.EmailURIUniversalCommunication?.CompleteNumber), index);
            }
            TradeAddressType address = party.PostalTradeAddress;
            if (address != null)
            {
                body.Set(prefix + "INDEX", Text(address.PostcodeCode), index);
                body.Set(prefix + "STREET", Text(address.StreetName), index);
                body.Set(prefix + "CITY", Text(address.CityName), index);
                body.Set(prefix + "AREA", Text(address.CountrySubDivisionName), index);
                if (address.CountryID != null)
                    body.Set(prefix + "COUNTRYID", address.CountryID.Value.ToString(), index);
            }
        }

        /// <summary>
        /// Tax registrations numbered from 1 in their order: two registrations give ROWNUM 1 and 2.
        /// These arrays are assigned whole, not made by Rows, and an empty one is nulled later by
        /// OmitUnset.
        /// </summary>
        private DGHTINColumn[] TinRows(TradePartyType party)
        {
            return (party.SpecifiedTaxRegistration ?? new TaxRegistrationType[0])
                .Select((r, i) => new DGHTINColumn { ROWNUM = i + 1, Value = Text(r.ID) }).ToArray();
        }

        /// <summary>
        /// The location ID goes to the KATOTTG column. Coordinates are written only when both
        /// measures are present, with a null in place of a digit count.
        /// </summary>
        private void FillLocation(DBody body, string prefix, LogisticsLocationType location)
        {
            if (location == null)
                return;
            body.Set(prefix + "KATOTTG", Text(location.ID));
            body.Set(prefix + "NAME", Text(location.Name));
            body.Set(prefix + "ADDRESS", Text(location.Description));
            if (location.PhysicalGeographicalCoordinate != null)
            {
                body.Set(prefix + "LATITUDE", location.PhysicalGeographicalCoordinate.LatitudeMeasure.Value, null);
                body.Set(prefix + "LONGITUDE", location.PhysicalGeographicalCoordinate.LongitudeMeasure.Value, null);
            }
        }

        private void FillReferencedDocuments(DBody body, ReferencedDocumentType[] documents)
        {
            // Documents are grouped by table: a type code X goes to TXRXXXX when DBody has a
            // TXRXXXXREFERENCEDDOCSTYPE property, otherwise to T3RXXXX. Each group gets its own
            // rows, numbered from 0 within the group.
            foreach (var table in documents.GroupBy(d =>
            {
                string key = "T" + d.TypeCode.Value.GetXmlEnumAttributeValueFromEnum() + "RXXXX";
                return body.GetType().GetProperty(key + "REFERENCEDDOCSTYPE") != null ? key : "T3RXXXX";
            }))
            {
                string prefix = table.Key;
                ReferencedDocumentType[] rows = table.ToArray();
                Rows(body, rows.Length, prefix + "REFERENCEDDOCS");
                for (int i = 0; i < rows.Length; i++)
                {
                    body.Set(prefix + "REFERENCEDDOCSTYPE", rows[i].TypeCode.Value.GetXmlEnumAttributeValueFromEnum(), i);
                    body.Set(prefix + "REFERENCEDDOCSID", Text(rows[i].ID), i);
                    body.Set(prefix + "REFERENCEDDOCSNAME", Text(rows[i].Remarks), i);
                    body.Set(prefix + "REFERENCEDDOCSDATE", rows[i].FormattedIssueDateTime?.DateTimeString?.Value, i);
                }
            }
        }

        /// <summary>
        /// Events arrive with nulls removed, so the delivery takes row 0 when there is no pickup.
        /// </summary>
        private void FillTransportEvents(DBody body, TransportEventType[] events)
        {
            Rows(body, events.Length, "T4RXXXX");
            for (int i = 0; i < events.Length; i++)
            {
                body.Set("T4RXXXXTYPE", Text(events[i].Description), i);
                body.Set("T4RXXXXCOME", DateTimeText(events[i].ActualOccurrenceDateTime), i);
                body.Set("T4RXXXXLEAVE", DateTimeText(events[i].ScheduledOccurrenceDateTime), i);
                body.Set("T4RXXXXSTOP", Note(events[i].ApplicableNote, "DOWNTIME"), i);
                body.Set("T4RXXXXMASS", Note(events[i].ApplicableNote, "GROSSWEIGHT"), i);
                string[] parties = { "T4RXXXXCONSIGNEE", "T4RXXXXCARRIER", "T4RXXXXDRIVER", "T4RXXXXFORWARDER" };
                TradePartyType[] certifying = events[i].CertifyingTradeParty ?? new TradePartyType[0];
                // Certifying parties fill the consignee, carrier, driver and forwarder columns by
                // position. A fifth party or later is ignored, and fewer parties leave the later
                // groups empty. The party's Name goes to POST and its contact person to NAME.
                for (int p = 0; p < parties.Length && p < certifying.Length; p++)
                {
                    body.Set(parties[p] + "RNTRC", Text(certifying[p].ID), i);
                    body.Set(parties[p] + "POST", Text(certifying[p].Name), i);
                    body.Set(parties[p] + "NAME", Text(certifying[p].DefinedTradeContact?.PersonName), i);
                    if (certifying[p].RoleCode != null && certifying[p].RoleCode.Length > 0)
                        body.Set(parties[p] + "ROLECODE", certifying[p].RoleCode[0].Value.ToString(), i);
                }
            }
        }

        private void FillItems(DBody body, SupplyChainConsignmentItemType[] items)
        {
            // All five item tables get one row per item, so row i of each table belongs to item i.
            Rows(body, items.Length, "T5RXXXX", "T50RXXXX", "T51RXXXX", "T511RXXXX", "T52RXXXX");
            for (int i = 0; i < items.Length; i++)
            {
                SupplyChainConsignmentItemType item = items[i];
                // Only the first package, shipping mark, referenced document and dangerous-goods
                // entry of an item are used.
                LogisticsPackageType package = item.TransportLogisticsPackage?.FirstOrDefault();
                LogisticsShippingMarksType marks = package?.PhysicalLogisticsShippingMarks?.FirstOrDefault();
                ReferencedDocumentType document = item.AssociatedReferencedDocument?.FirstOrDefault();
                TransportDangerousGoodsType dangerous = item.ApplicableTransportDangerousGoods?.FirstOrDefault();
                // The number before the row index differs per column: 0 for sequence and package
                // count, 2 for tariff quantity and amount, 1 for gross weight.
                body.Set("T5RXXXXG1", item.SequenceNumeric.Value, 0, i);
                body.Set("T5RXXXXG2", Text(item.NatureIdentificationTransportCargo), i);
                body.Set("T5RXXXXG3", Text(package?.Type), i);
                if (package != null)
                    body.Set("T5RXXXXG4", package.ItemQuantity.Value, 0, i);
                body.Set("T5RXXXXG5", item.TariffQuantity.Value, 2, i);
                body.Set("T5RXXXXG6", item.InvoiceAmount.Value, 2, i);
                // When a package is present, its first type code is read without a check, so the
                // package must carry one.
                if (package != null)
                    body.Set("T5RXXXXG7", package.TypeCode[0].Value.GetXmlEnumAttributeValueFromEnum(), i);
                body.Set("T5RXXXXG9", item.GrossWeightMeasure.Value, 1, i);
                body.Set("T50RXXXXUKTZED", Text(item.GlobalID), i);
                body.Set("T50RXXXXGDANGEROUSCODE", Text(dangerous?.UNDGIdentificationCode), i);
                if (dangerous?.PackagingDangerLevelCode != null)
                    body.Set("T50RXXXXGDANGEROUSLEVELCODE", dangerous.PackagingDangerLevelCode.Value.GetXmlEnumAttributeValueFromEnum(), i);
                body.Set("T50RXXXXCONTEINERNUM", Text(item.AssociatedReferencedLogisticsTransportEquipment?.FirstOrDefault()?.ID), i);
                foreach (string note in AzToEcmr.AssociatedReferencedDocumentApplicableNotes)
                    body.Set("T50RXXXX" + note, Note(item.ApplicableNote, note), i);
                body.Set("T51RXXXXMARKING", Text(marks?.Marking), i);
                body.Set("T511RXXXXBARCODE", Text(marks?.BarcodeLogisticsLabel?.FirstOrDefault()?.ID), i);
                body.Set("T52RXXXXG8", Text(document?.ID), i);
                body.Set("T52RXXXXG8DESCRIPTION", Text(document?.Remarks), i);
            }
        }

        /// <summary>
        /// The first equipment is the vehicle, with AUTO columns and a single seal row. The rest
        /// split into containers (category CN) and trailers (anything else, including equipment
        /// with no category), each in input order. Example: [truck, trailer, CN box, trailer] gives
        /// trailer rows 0 and 1 and container row 0. No equipment creates no rows at all.
        /// </summary>
        private void FillEquipment(DBody body, LogisticsTransportEquipmentType[] equipment)
        {
            if (equipment.Length == 0)
                return;
            FillEquipment(body, "AUTO", equipment[0], null);
            Rows(body, 1, "T61RXXXX");
            body.Set("T61RXXXXAUTOSEAL", Text(equipment[0].AffixedLogisticsSeal?.FirstOrDefault()?.ID), 0);
            LogisticsTransportEquipmentType[] rest = equipment.Skip(1).ToArray();
            LogisticsTransportEquipmentType[] containers = rest.Where(e => e.CategoryCode != null && e.CategoryCode.Value == TransportEquipmentCategoryCodeContentType.CN).ToArray();
            LogisticsTransportEquipmentType[] trailers = rest.Except(containers).ToArray();
            Rows(body, trailers.Length, "T7RXXXX", "T71RXXXX");
            for (int i = 0; i < trailers.Length; i++)
            {
                FillEquipment(body, "T7RXXXXTRAILER", trailers[i], i);
                body.Set("T71RXXXXTRAILERSEAL", Text(trailers[i].AffixedLogisticsSeal?.FirstOrDefault()?.ID), i);
            }
            Rows(body, containers.Length, "T8RXXXX", "T81RXXXX");
            for (int i = 0; i < containers.Length; i++)
            {
                FillEquipment(body, "T8RXXXXCONTAINER", containers[i], i);
                body.Set("T81RXXXXCONTAINERSEAL", Text(containers[i].AffixedLogisticsSeal?.FirstOrDefault()?.ID), i);
            }
        }

        /// <summary>
        /// The vehicle passes a null index, trailers and containers their row. Temperature needs
        /// both measures, and each of the four notes is written only when present.
        /// </summary>
        private void FillEquipment(DBody body, string prefix, LogisticsTransportEquipmentType equipment, int? index)
        {
            body.Set(prefix + "ID", Text(equipment.ID), index);
            TransportSettingTemperatureType temperature = equipment.SettingTransportSettingTemperature?.FirstOrDefault();
            if (temperature != null)
            {
                body.Set(prefix + "MINT", temperature.MinimumValueMeasure.Value, null, index);
                body.Set(prefix + "MAXT", temperature.MaximumValueMeasure.Value, null, index);
            }
            if (equipment.CharacteristicCode != null)
                body.Set(prefix + "TYPECODEXML", equipment.CharacteristicCode.Value.GetXmlEnumAttributeValueFromEnum(), index);
            foreach (string note in new[] { "BRAND", "MODEL", "COLOR", "TYPE" })
            {
                string value = Note(equipment.ApplicableNote, note);
                if (value != null)
                    body.Set(prefix + note, value, index);
            }
        }

        /// <summary>
        /// Storage events come from the first main-carriage movement only. The warehouse party's
        /// columns share the T9 arrays through its prefix. FillParty writes the party name to
        /// TEMPORARYWAREHOUSENAME, and the location's name is written to that column after it, so
        /// the party name is kept separately in ORGNAME.
        /// </summary>
        private void FillStorages(DBody body, TransportEventType[] storages)
        {
            Rows(body, storages.Length, "T9RXXXX", "T91RXXXX");
            for (int i = 0; i < storages.Length; i++)
            {
                TransportEventType storage = storages[i];
                body.Set("T9RXXXXTEMPORARYOPERATIONNUM", Text(storage.ID), i);
                body.Set("T9RXXXXTEMPORARYOPERATIONDESCRIPTION", Text(storage.Description), i);
                TradePartyType warehouse = storage.CertifyingTradeParty?.FirstOrDefault();
                if (warehouse != null)
                {
                    FillParty(body, "T9RXXXXTEMPORARYWAREHOUSE", warehouse, i);
                    body.Set("T9RXXXXTEMPORARYWAREHOUSEORGNAME", Text(warehouse.Name), i);
                    body.Set("T91RXXXXTEMPORARYWAREHOUSERNTRC", Text(warehouse.SpecifiedTaxRegistration?.FirstOrDefault()?.ID), i);
                }
                LogisticsLocationType location = storage.OccurrenceLogisticsLocation;
                if (location != null)
                {
                    body.Set("T9RXXXXTEMPORARYWAREHOUSEKATOTTG", Text(location.ID), i);
                    body.Set("T9RXXXXTEMPORARYWAREHOUSENAME", Text(location.Name), i);
                    body.Set("T9RXXXXTEMPORARYWAREHOUSEDESCRIPTION", Text(location.Description), i);
                }
            }
        }

        /// <summary>
        /// Создание строк таблицы: массивы всех колонок с префиксом
        /// </summary>
        private static void Rows(DBody body, int count, params string[] prefixes)
        {
            // Every non-byte array property whose name starts with a prefix gets a new array of
            // count null slots. Rows(body, 3, "T7RXXXX", "T71RXXXX") gives each trailer and
            // trailer-seal column three slots. Calling it again for a prefix wipes rows already
            // set.
            foreach (var property in body.GetType().GetProperties())
            {
                if (property.PropertyType.IsArray && property.PropertyType != typeof(byte[])
                    && prefixes.Any(p => property.Name.StartsWith(p, StringComparison.Ordinal)))
                    property.SetValue(body, Array.CreateInstance(property.PropertyType.GetElementType(), count));
            }
        }

        /// <summary>
        /// Колонки таблиц без значения не пишутся: в строках остаётся то, что задано
        /// </summary>
        private static void OmitUnset(DBody body)
        {
            // Each element is kept only when it is not null and its Value is not null. Rows [A
            // with Value "x", null, B with Value null] become [A], and an array left empty becomes
            // null so the serializer omits it. Kept elements are not renumbered.
            foreach (var property in body.GetType().GetProperties().Where(p => p.PropertyType.IsArray && p.PropertyType != typeof(byte[])))
            {
                Array rows = (Array)property.GetValue(body);
                if (rows == null)
                    continue;
                object[] set = rows.Cast<object>().Where(r => r != null && r.GetType().GetProperty("Value")?.GetValue(r) != null).ToArray();
                Array kept = Array.CreateInstance(property.PropertyType.GetElementType(), set.Length);
                Array.Copy(set, kept, set.Length);
                property.SetValue(body, set.Length > 0 ? kept : null);
            }
        }

        /// <summary>
        /// The Text overloads turn a missing element into null so callers can pass optional parts
        /// straight through.
        /// </summary>
        private static string Text(IDType id)
        {
            return id == null ? null : id.Value;
        }

        private static string Text(TextType text)
        {
            return text == null ? null : text.Value;
        }

        private static string Text(CodeType code)
        {
            return code == null ? null : code.Value;
        }

        /// <summary>
        /// Only the first text of a repeated element is used; an empty array gives null.
        /// </summary>
        private static string Text(TextType[] texts)
        {
            return texts == null || texts.Length == 0 ? null : Text(texts[0]);
        }

        private static string Note(NoteType[] notes, string code)
        {
            // Finds the first note whose content code equals the code. A missing note or missing
            // content gives null, which FillEquipment treats as nothing to write.
            NoteType note = notes == null ? null : notes.FirstOrDefault(n => n.ContentCode != null && n.ContentCode.Value == code);
            return note == null ? null : Text(note.Content);
        }

        private static string DateTimeText(DateTimeType dateTime)
        {
            // Only a DateTime item is formatted, as year-month-day and 24-hour time in the
            // invariant culture. Any other item, or no date at all, gives null.
            if (dateTime == null || !(dateTime.Item is DateTime))
                return null;
            return ((DateTime)dateTime.Item).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static byte[] GetBytes(DBody body)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                XmlWriterSettings settings = new XmlWriterSettings() { Encoding = new UTF8Encoding(false), Indent = true };
                // OmitUnset changes the body itself before writing, so callers see the pruned
                // arrays afterwards. The output is indented UTF-8 without a byte order mark.
                OmitUnset(body);
                using (XmlWriter xw = XmlWriter.Create(ms, settings))
                {
                    BodySerializer.Serialize(xw, body);
                }
                return ms.ToArray();
            }
        }
    }
}
