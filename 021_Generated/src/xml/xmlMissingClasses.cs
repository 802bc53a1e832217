/*
 * Declares the XML-serializable classes and code-list enums of the eCMR schema that XmlSerializer
 * maps to and from documents. Simple value classes hold an element's text in Value, sometimes with
 * an attribute beside it. Aggregate classes nest these as child elements, and array properties
 * marked with XmlElement become repeated sibling elements with no wrapper. Enum values are written
 * by name, or by the string given in XmlEnum where the schema code is not a valid C# identifier.
 * Each class sets its schema namespace with XmlType, and several classes have no members, so their
 * content is not kept.
 */
using System.Xml.Serialization;

#pragma warning disable 1591

namespace eCmrXml
{
    /*
     The data types, aggregates and code lists of the eCMR schema
     that the generated classes refer to, with the members that
     the library sets and reads
     */

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:UnqualifiedDataType:27")]
    public class TextType
    {
        /// <summary>
        /// XmlText puts the string straight into the element's text, so
        /// &lt;Name&gt;abc&lt;/Name&gt; reads as Value "abc"; a null Value still writes the
        /// element, but empty.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:UnqualifiedDataType:27")]
    public class IDType
    {
        /// <summary>
        /// Written as a schemeAgencyID attribute on the same element whose text is Value; a null
        /// value leaves the attribute out.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string schemeAgencyID { get; set; }
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:UnqualifiedDataType:27")]
    public class CodeType
    {
        /// <summary>
        /// Kept as free text, unlike the typed code classes below, so any code string passes
        /// through with no check against a list.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    /// <summary>
    /// No members, so the element reads and writes only as an empty element and whatever it holds
    /// is skipped on read.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:UnqualifiedDataType:27")]
    public class IndicatorType
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:UnqualifiedDataType:27")]
    public class DateTimeType
    {
        /// <summary>
        /// The only mapped choice is a child element named DateTime, read into a boxed
        /// System.DateTime; Item must hold a DateTime or null, because XmlSerializer cannot write
        /// an object of a type it has no mapping for.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DateTime", typeof(System.DateTime))]
        public object Item { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class DocumentCodeType
    {
        /// <summary>
        /// The text must match one of the enum's XmlEnum strings or reading throws; being
        /// non-nullable, an unset Value still writes the first member, so a new DocumentCodeType
        /// writes "290".
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public DocumentNameCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class PartyRoleCodeType
    {
        /// <summary>
        /// Same pattern for party roles: text such as "CA" maps to the member of that name, an
        /// unknown code makes deserialization throw, and an unset Value writes CA.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public PartyRoleCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class CountryIDType
    {
        /// <summary>
        /// Limits the country to the two-letter enum; an unset Value writes AD, the first member,
        /// rather than leaving the element empty.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public ISOTwoletterCountryCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class LocationFunctionCodeType
    {
        /// <summary>
        /// Only "5" and "10" are accepted here; any other location function code fails to
        /// deserialize.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public LocationFunctionCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class PackageTypeCodeType
    {
        /// <summary>
        /// Package codes mix XmlEnum strings such as "1A" with members named exactly as written, so
        /// both forms are matched on read.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public PackageTypeCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class TransportModeCodeType
    {
        /// <summary>
        /// The mode enum has one member, so this element can only read or write "3".
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public TransportModeCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class DangerousGoodsPackagingLevelCodeType
    {
        /// <summary>
        /// Accepts text "1", "2" or "3"; the enum names carry an Item prefix only to form valid
        /// identifiers.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public DangerousGoodsPackingCodeContentType Value { get; set; }
    }

    /// <summary>
    /// Unlike the other code classes it has no Value, so its text is not kept on read and it writes
    /// as an empty element.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class DangerousGoodsRegulationCodeType
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class TransportEquipmentCategoryCodeType
    {
        /// <summary>
        /// Accepts CN or TE only; anything else fails the read.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public TransportEquipmentCategoryCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class TransportEquipmentSizeTypeCodeType
    {
        /// <summary>
        /// Accepts "22G1" or "42G1" only; the Item prefix exists because a C# identifier cannot
        /// start with a digit.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public EquipmentSizeTypeDescriptionCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class TemperatureUnitMeasureType
    {
        /// <summary>
        /// Serialized as the unitCode attribute; the enum has only CEL, which is also its default,
        /// so every instance writes unitCode="CEL".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MeasurementUnitCommonCodeTemperatureContentType unitCode { get; set; }
        /// <summary>
        /// The element text parsed as a decimal, so &lt;MinimumValueMeasure
        /// unitCode="CEL"&gt;-18.5&lt;/MinimumValueMeasure&gt; gives Value -18.5; non-numeric text
        /// fails the read.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class FormattedDateTimeType
    {
        /// <summary>
        /// Nested as a DateTimeString child element, so the date sits one level below the owning
        /// element and stays a string with no parsing.
        /// </summary>
        public FormattedDateTimeTypeDateTimeString DateTimeString { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class FormattedDateTimeTypeDateTimeString
    {
        /// <summary>
        /// The raw date text; no format is checked or converted here.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class ExchangedDocumentContextType
    {
        /// <summary>
        /// Element names come from property names, so renaming a property changes the XML it reads
        /// and writes.
        /// </summary>
        public IDType SpecifiedTransactionID { get; set; }
        /// <summary>
        /// Two properties of one type, told apart in XML only by their element names.
        /// </summary>
        public DocumentContextParameterType BusinessProcessSpecifiedDocumentContextParameter { get; set; }
        public DocumentContextParameterType GuidelineSpecifiedDocumentContextParameter { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class LogisticsLocationType
    {
        public IDType ID { get; set; }
        public TextType Name { get; set; }
        public LocationFunctionCodeType TypeCode { get; set; }
        /// <summary>
        /// Each Description element becomes one array entry; a null or empty array writes no
        /// Description at all.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Description")]
        public TextType[] Description { get; set; }
        public GeographicalCoordinateType PhysicalGeographicalCoordinate { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class GeographicalCoordinateType
    {
        public MeasureType LatitudeMeasure { get; set; }
        public MeasureType LongitudeMeasure { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class TradePartyType
    {
        public IDType ID { get; set; }
        public TextType Name { get; set; }
        /// <summary>
        /// A party can carry several role codes as repeated RoleCode elements, and each is checked
        /// against the role enum on read.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("RoleCode")]
        public PartyRoleCodeType[] RoleCode { get; set; }
        public TradeContactType DefinedTradeContact { get; set; }
        public TradeAddressType PostalTradeAddress { get; set; }
        /// <summary>
        /// Tax and government registrations each repeat under their own element name, and each
        /// holds just an ID.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SpecifiedTaxRegistration")]
        public TaxRegistrationType[] SpecifiedTaxRegistration { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("SpecifiedGovernmentRegistration")]
        public GovernmentRegistrationType[] SpecifiedGovernmentRegistration { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class TaxRegistrationType
    {
        public IDType ID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class GovernmentRegistrationType
    {
        public IDType ID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class TradeContactType
    {
        public TextType PersonName { get; set; }
        /// <summary>
        /// Phone, mobile and e-mail share UniversalCommunicationType and differ only by element
        /// name; each keeps its value as CompleteNumber text.
        /// </summary>
        public UniversalCommunicationType TelephoneUniversalCommunication { get; set; }
        public UniversalCommunicationType MobileTelephoneUniversalCommunication { get; set; }
        public UniversalCommunicationType EmailURIUniversalCommunication { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class UniversalCommunicationType
    {
        public TextType CompleteNumber { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class TradeAddressType
    {
        /// <summary>
        /// Postcode is a CodeType, so it is free text and not checked against any list.
        /// </summary>
        public CodeType PostcodeCode { get; set; }
        public TextType StreetName { get; set; }
        public TextType CityName { get; set; }
        /// <summary>
        /// The only typed member of the address: the country text must be a listed two-letter code.
        /// </summary>
        public CountryIDType CountryID { get; set; }
        public TextType CountrySubDivisionName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class ReferencedDocumentType
    {
        public IDType ID { get; set; }
        public DocumentCodeType TypeCode { get; set; }
        /// <summary>
        /// Issue date is a FormattedDateTimeType, so it stays a string, unlike the DateTime values
        /// held by TransportEventType.
        /// </summary>
        public FormattedDateTimeType FormattedIssueDateTime { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Remarks")]
        public TextType[] Remarks { get; set; }
        /// <summary>
        /// Repeated AttachedSpecifiedBinaryFile elements, each describing one file by ID, URI, MIME
        /// code and size rather than carrying its bytes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AttachedSpecifiedBinaryFile")]
        public SpecifiedBinaryFileType[] AttachedSpecifiedBinaryFile { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class SpecifiedBinaryFileType
    {
        public IDType ID { get; set; }
        /// <summary>
        /// URIID reuses IDType, so the file location is plain text with an optional schemeAgencyID
        /// attribute.
        /// </summary>
        public IDType URIID { get; set; }
        public CodeType MIMECode { get; set; }
        public MeasureType SizeMeasure { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class TransportEventType
    {
        public IDType ID { get; set; }
        public CodeType TypeCode { get; set; }
        public TextType Description { get; set; }
        /// <summary>
        /// Actual and scheduled times both use DateTimeType, which expects a DateTime child element
        /// inside each.
        /// </summary>
        public DateTimeType ActualOccurrenceDateTime { get; set; }
        public DateTimeType ScheduledOccurrenceDateTime { get; set; }
        public LogisticsLocationType OccurrenceLogisticsLocation { get; set; }
        /// <summary>
        /// Parties that certify the event, repeated without a wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CertifyingTradeParty")]
        public TradePartyType[] CertifyingTradeParty { get; set; }
        /// <summary>
        /// One ApplicableNote element per note, each pairing a ContentCode with its text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ApplicableNote")]
        public NoteType[] ApplicableNote { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class NoteType
    {
        /// <summary>
        /// ContentCode is free text, so note kinds are not limited to a list here.
        /// </summary>
        public CodeType ContentCode { get; set; }
        public TextType Content { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class LogisticsTransportEquipmentType
    {
        public IDType ID { get; set; }
        public TransportEquipmentCategoryCodeType CategoryCode { get; set; }
        /// <summary>
        /// CharacteristicCode holds the size-type enum, so only "22G1" or "42G1" parse.
        /// </summary>
        public TransportEquipmentSizeTypeCodeType CharacteristicCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("ApplicableNote")]
        public NoteType[] ApplicableNote { get; set; }
        /// <summary>
        /// One AffixedLogisticsSeal element per seal, each identified by its ID.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AffixedLogisticsSeal")]
        public LogisticsSealType[] AffixedLogisticsSeal { get; set; }
        /// <summary>
        /// Each temperature setting is one element with optional minimum and maximum values.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SettingTransportSettingTemperature")]
        public TransportSettingTemperatureType[] SettingTransportSettingTemperature { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class LogisticsSealType
    {
        public IDType ID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class TransportSettingTemperatureType
    {
        /// <summary>
        /// Either bound may be null and is then left out of the XML.
        /// </summary>
        public TemperatureUnitMeasureType MinimumValueMeasure { get; set; }
        public TemperatureUnitMeasureType MaximumValueMeasure { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class LogisticsTransportMovementType
    {
        /// <summary>
        /// A null ModeCode is left out; a non-null one always writes "3", the enum's sole member.
        /// </summary>
        public TransportModeCodeType ModeCode { get; set; }
        /// <summary>
        /// Events repeat as SpecifiedTransportEvent elements and keep the order in which they
        /// appear in the document.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SpecifiedTransportEvent")]
        public TransportEventType[] SpecifiedTransportEvent { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class DeliveryInstructionsType
    {
        /// <summary>
        /// Instructions can be given as text, as a free-form code, or both.
        /// </summary>
        public TextType Description { get; set; }
        public CodeType DescriptionCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class LogisticsPackageType
    {
        public QuantityType ItemQuantity { get; set; }
        /// <summary>
        /// Package type may be given by code in TypeCode, checked against the list, and by text in
        /// Type; both repeat.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TypeCode")]
        public PackageTypeCodeType[] TypeCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Type")]
        public TextType[] Type { get; set; }
        /// <summary>
        /// Each shipping mark element carries its marking text and any barcode labels.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PhysicalLogisticsShippingMarks")]
        public LogisticsShippingMarksType[] PhysicalLogisticsShippingMarks { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class LogisticsShippingMarksType
    {
        public TextType Marking { get; set; }
        /// <summary>
        /// Barcode labels repeat one per label, each reduced to an ID.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("BarcodeLogisticsLabel")]
        public LogisticsLabelType[] BarcodeLogisticsLabel { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class LogisticsLabelType
    {
        public IDType ID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class ReferencedLogisticsTransportEquipmentType
    {
        /// <summary>
        /// Refers to equipment by ID only, with none of its other details.
        /// </summary>
        public IDType ID { get; set; }
    }

    /// <summary>
    /// No members, so instructions in the XML are not kept when reading.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class TransportInstructionsType
    {
    }

    /// <summary>
    /// Empty as well: the element is recognised but its content is discarded.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class TradeCountryType
    {
    }

    /// <summary>
    /// Holds nothing; delivery terms read from XML are dropped.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class TradeDeliveryTermsType
    {
    }

    /// <summary>
    /// No members; any charge details in the element are ignored on read.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class LogisticsServiceChargeType
    {
    }

    /// <summary>
    /// Empty class; only the element itself round-trips.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class MeasurementType
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:signatures:SignaturesExtensions:1")]
    public class SignatureType
    {
        /// <summary>
        /// Role of the signer, checked against the party role enum.
        /// </summary>
        public PartyRoleCodeType SigningPartyRoleCode { get; set; }
        public TextType Name { get; set; }
        /// <summary>
        /// Name and Position are free text describing the signer.
        /// </summary>
        public TextType Position { get; set; }
        /// <summary>
        /// A single tax registration here, unlike the repeated one on TradePartyType.
        /// </summary>
        public TaxRegistrationType SpecifiedTaxRegistration { get; set; }
        /// <summary>
        /// The signature bytes are written as base64 text and decoded back on read; null leaves the
        /// element out.
        /// </summary>
        public byte[] PartySignature { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:signatures:SignaturesExtensions:1")]
    public class UaSignatureStorageType
    {
        /// <summary>
        /// The visual document the signatures belong to, kept as a ReferencedDocumentType.
        /// </summary>
        public ReferencedDocumentType VisualReferencedDocument { get; set; }
        /// <summary>
        /// One Signature element per signer, with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Signature")]
        public SignatureType[] Signature { get; set; }
    }

    [System.SerializableAttribute()]
    public enum PartyRoleCodeContentType
    {
        /// <summary>
        /// Members without XmlEnum are written by name, so CA in code is "CA" in XML; as the first
        /// member it is also the default of an unset property.
        /// </summary>
        CA,
        CH,
        CN,
        COP,
        CZ,
        DR,
        FW,
        OB,
        OV,
        WD,
        WH,
    }

    [System.SerializableAttribute()]
    /// <summary>ISO 3166-1 alpha-2.</summary>
    public enum ISOTwoletterCountryCodeContentType
    {
        /// <summary>
        /// First member, value 0, and so the default for an unset CountryIDType.Value.
        /// </summary>
        AD,
        AE,
        AF,
        AG,
        AI,
        AL,
        AM,
        AO,
        AQ,
        AR,
        AS,
        AT,
        AU,
        AW,
        AX,
        AZ,
        BA,
        BB,
        BD,
        BE,
        BF,
        BG,
        BH,
        BI,
        BJ,
        BL,
        BM,
        BN,
        BO,
        BQ,
        BR,
        BS,
        BT,
        BV,
        BW,
        BY,
        BZ,
        /// <summary>
        /// Same letters as the CA party role but a separate enum; values are not interchangeable
        /// between the two types.
        /// </summary>
        CA,
        CC,
        CD,
        CF,
        CG,
        CH,
        CI,
        CK,
        CL,
        CM,
        CN,
        CO,
        CR,
        CU,
        CV,
        CW,
        CX,
        CY,
        CZ,
        DE,
        DJ,
        DK,
        DM,
        DO,
        DZ,
        EC,
        EE,
        EG,
        EH,
        ER,
        ES,
        ET,
        FI,
        FJ,
        FK,
        FM,
        FO,
        FR,
        GA,
        GB,
        GD,
        GE,
        GF,
        GG,
        GH,
        GI,
        GL,
        GM,
        GN,
        GP,
        GQ,
        GR,
        GS,
        GT,
        GU,
        GW,
        GY,
        HK,
        HM,
        HN,
        HR,
        HT,
        HU,
        ID,
        IE,
        IL,
        IM,
        IN,
        IO,
        IQ,
        IR,
        IS,
        IT,
        JE,
        JM,
        JO,
        JP,
        KE,
        KG,
        KH,
        KI,
        KM,
        KN,
        KP,
        KR,
        KW,
        KY,
        KZ,
        LA,
        LB,
        LC,
        LI,
        LK,
        LR,
        LS,
        LT,
        LU,
        LV,
        LY,
        MA,
        MC,
        MD,
        ME,
        MF,
        MG,
        MH,
        MK,
        ML,
        MM,
        MN,
        MO,
        MP,
        MQ,
        MR,
        MS,
        MT,
        MU,
        MV,
        MW,
        MX,
        MY,
        MZ,
        NA,
        NC,
        NE,
        NF,
        NG,
        NI,
        NL,
        NO,
        NP,
        NR,
        NU,
        NZ,
        OM,
        PA,
        PE,
        PF,
        PG,
        PH,
        PK,
        PL,
        PM,
        PN,
        PR,
        PS,
        PT,
        PW,
        PY,
        QA,
        RE,
        RO,
        RS,
        RU,
        RW,
        SA,
        SB,
        SC,
        SD,
        SE,
        SG,
        SH,
        SI,
        SJ,
        SK,
        SL,
        SM,
        SN,
        SO,
        SR,
        SS,
        ST,
        SV,
        SX,
        SY,
        SZ,
        TC,
        TD,
        TF,
        TG,
        TH,
        TJ,
        TK,
        TL,
        TM,
        TN,
        TO,
        TR,
        TT,
        TV,
        TW,
        TZ,
        UA,
        UG,
        UM,
        US,
        UY,
        UZ,
        VA,
        VC,
        VE,
        VG,
        VI,
        VN,
        VU,
        WF,
        WS,
        YE,
        YT,
        ZA,
        ZM,
        ZW,
    }

    [System.SerializableAttribute()]
    public enum DocumentNameCodeContentType
    {
        /// <summary>
        /// A C# name cannot start with a digit, so the member is Item290 in code and "290" in XML;
        /// as the first member it is also the default.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("290")]
        Item290,
        [System.Xml.Serialization.XmlEnumAttribute("723")]
        Item723,
        [System.Xml.Serialization.XmlEnumAttribute("730")]
        Item730,
        [System.Xml.Serialization.XmlEnumAttribute("916")]
        Item916,
    }

    [System.SerializableAttribute()]
    public enum DangerousGoodsPackingCodeContentType
    {
        /// <summary>
        /// Item1 is written "1", but member order gives it the number 0, so casting the number 1
        /// yields Item2.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,
    }

    [System.SerializableAttribute()]
    /// <summary>UNECE Recommendation 21, package type codes.</summary>
    public enum PackageTypeCodeContentType
    {
        /// <summary>
        /// Digit-led codes come first and need XmlEnum strings; the letter codes after them need
        /// none.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("1A")]
        Item1A,
        [System.Xml.Serialization.XmlEnumAttribute("1B")]
        Item1B,
        [System.Xml.Serialization.XmlEnumAttribute("1D")]
        Item1D,
        [System.Xml.Serialization.XmlEnumAttribute("1F")]
        Item1F,
        [System.Xml.Serialization.XmlEnumAttribute("1G")]
        Item1G,
        [System.Xml.Serialization.XmlEnumAttribute("1W")]
        Item1W,
        [System.Xml.Serialization.XmlEnumAttribute("2C")]
        Item2C,
        [System.Xml.Serialization.XmlEnumAttribute("3A")]
        Item3A,
        [System.Xml.Serialization.XmlEnumAttribute("3H")]
        Item3H,
        /// <summary>
        /// Purely numeric codes such as "43" follow the same Item prefix rule.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("43")]
        Item43,
        [System.Xml.Serialization.XmlEnumAttribute("44")]
        Item44,
        [System.Xml.Serialization.XmlEnumAttribute("4A")]
        Item4A,
        [System.Xml.Serialization.XmlEnumAttribute("4B")]
        Item4B,
        [System.Xml.Serialization.XmlEnumAttribute("4C")]
        Item4C,
        [System.Xml.Serialization.XmlEnumAttribute("4D")]
        Item4D,
        [System.Xml.Serialization.XmlEnumAttribute("4F")]
        Item4F,
        [System.Xml.Serialization.XmlEnumAttribute("4G")]
        Item4G,
        [System.Xml.Serialization.XmlEnumAttribute("4H")]
        Item4H,
        [System.Xml.Serialization.XmlEnumAttribute("5H")]
        Item5H,
        [System.Xml.Serialization.XmlEnumAttribute("5L")]
        Item5L,
        [System.Xml.Serialization.XmlEnumAttribute("5M")]
        Item5M,
        [System.Xml.Serialization.XmlEnumAttribute("6H")]
        Item6H,
        [System.Xml.Serialization.XmlEnumAttribute("6P")]
        Item6P,
        [System.Xml.Serialization.XmlEnumAttribute("7A")]
        Item7A,
        [System.Xml.Serialization.XmlEnumAttribute("7B")]
        Item7B,
        [System.Xml.Serialization.XmlEnumAttribute("8A")]
        Item8A,
        [System.Xml.Serialization.XmlEnumAttribute("8B")]
        Item8B,
        [System.Xml.Serialization.XmlEnumAttribute("8C")]
        Item8C,
        /// <summary>
        /// From here members are written by name, so AA reads and writes as "AA".
        /// </summary>
        AA,
        AB,
        AC,
        AD,
        AE,
        AF,
        AG,
        AH,
        AI,
        AJ,
        AL,
        AM,
        AP,
        AT,
        AV,
        /// <summary>
        /// B4 starts with a letter, so it needs no XmlEnum though it contains a digit.
        /// </summary>
        B4,
        BA,
        BB,
        BC,
        BD,
        BE,
        BF,
        BG,
        BH,
        BI,
        BJ,
        BK,
        BL,
        BM,
        BN,
        BO,
        BP,
        BQ,
        BR,
        BS,
        BT,
        BU,
        BV,
        BW,
        BX,
        BY,
        BZ,
        CA,
        CB,
        CC,
        CD,
        CE,
        CF,
        CG,
        CH,
        CI,
        CJ,
        CK,
        CL,
        CM,
        CN,
        CO,
        CP,
        CQ,
        CR,
        CS,
        CT,
        CU,
        CV,
        CW,
        CX,
        CY,
        CZ,
        DA,
        DB,
        DC,
        DG,
        DH,
        DI,
        DJ,
        DK,
        DL,
        DM,
        DN,
        DP,
        DR,
        DS,
        DT,
        DU,
        DV,
        DW,
        DX,
        DY,
        EC,
        ED,
        EE,
        EF,
        EG,
        EH,
        EI,
        EN,
        FB,
        FC,
        FD,
        FE,
        FI,
        FL,
        FO,
        FP,
        FR,
        FT,
        FW,
        FX,
        GB,
        GI,
        GL,
        GR,
        GU,
        GY,
        GZ,
        HA,
        HB,
        HC,
        HG,
        HN,
        HR,
        IA,
        IB,
        IC,
        ID,
        IE,
        IF,
        IG,
        IH,
        IK,
        IL,
        IN,
        IZ,
        JB,
        JC,
        JG,
        JR,
        JT,
        JY,
        KG,
        KI,
        LE,
        LG,
        LT,
        LU,
        LV,
        LZ,
        MA,
        MB,
        MC,
        ME,
        MR,
        MS,
        MT,
        MW,
        MX,
        NA,
        NE,
        NF,
        NG,
        NS,
        NT,
        NU,
        NV,
        OA,
        OB,
        OC,
        OD,
        OE,
        OF,
        OK,
        OT,
        OU,
        P2,
        PA,
        PB,
        PC,
        PD,
        PE,
        PF,
        PG,
        PH,
        PI,
        PJ,
        PK,
        PL,
        PN,
        PO,
        PP,
        PR,
        PT,
        PU,
        PV,
        PX,
        PY,
        PZ,
        QA,
        QB,
        QC,
        QD,
        QF,
        QG,
        QH,
        QJ,
        QK,
        QL,
        QM,
        QN,
        QP,
        QQ,
        QR,
        QS,
        RD,
        RG,
        RJ,
        RK,
        RL,
        RO,
        RT,
        RZ,
        SA,
        SB,
        SC,
        SD,
        SE,
        SH,
        SI,
        SK,
        SL,
        SM,
        SO,
        SP,
        SS,
        ST,
        SU,
        SV,
        SW,
        SX,
        SY,
        SZ,
        T1,
        TB,
        TC,
        TD,
        TE,
        TG,
        TI,
        TK,
        TL,
        TN,
        TO,
        TR,
        TS,
        TT,
        TU,
        TV,
        TW,
        TY,
        TZ,
        UC,
        UN,
        VA,
        VG,
        VI,
        VK,
        VL,
        VN,
        VO,
        VP,
        VQ,
        VR,
        VS,
        VY,
        WA,
        WB,
        WC,
        WD,
        WF,
        WG,
        WH,
        WJ,
        WK,
        WL,
        WM,
        WN,
        WP,
        WQ,
        WR,
        WS,
        WT,
        WU,
        WV,
        WW,
        WX,
        WY,
        WZ,
        XA,
        XB,
        XC,
        XD,
        XF,
        XG,
        XH,
        XJ,
        XK,
        YA,
        YB,
        YC,
        YD,
        YF,
        YG,
        YH,
        YJ,
        YK,
        YL,
        YM,
        YN,
        YP,
        YQ,
        YR,
        YS,
        YT,
        YV,
        YW,
        YX,
        YY,
        YZ,
        ZA,
        ZB,
        ZC,
        ZD,
        ZF,
        ZG,
        ZH,
        ZJ,
        ZK,
        ZL,
        ZM,
        ZN,
        ZP,
        ZQ,
        ZR,
        ZS,
        ZT,
        ZU,
        ZV,
        ZW,
        ZX,
        ZY,
        ZZ,
    }

    [System.SerializableAttribute()]
    public enum EquipmentSizeTypeDescriptionCodeContentType
    {
        /// <summary>
        /// The only two members; the default is Item22G1, written "22G1".
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("22G1")]
        Item22G1,
        [System.Xml.Serialization.XmlEnumAttribute("42G1")]
        Item42G1,
    }

    [System.SerializableAttribute()]
    public enum TransportEquipmentCategoryCodeContentType
    {
        /// <summary>
        /// First member and default, so a new TransportEquipmentCategoryCodeType writes "CN".
        /// </summary>
        CN,
        TE,
    }

    [System.SerializableAttribute()]
    public enum LocationFunctionCodeContentType
    {
        /// <summary>
        /// Item5 is "5" and Item10 is "10"; their numeric values are 0 and 1, unrelated to the
        /// codes.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        Item5,
        [System.Xml.Serialization.XmlEnumAttribute("10")]
        Item10,
    }

    [System.SerializableAttribute()]
    public enum TransportModeCodeContentType
    {
        /// <summary>
        /// The only accepted transport mode code.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,
    }

    [System.SerializableAttribute()]
    public enum MeasurementUnitCommonCodeWeightContentType
    {
        /// <summary>
        /// The only weight unit the enum allows.
        /// </summary>
        KGM,
    }

    [System.SerializableAttribute()]
    public enum MeasurementUnitCommonCodeTemperatureContentType
    {
        /// <summary>
        /// Sole temperature unit, used by TemperatureUnitMeasureType.unitCode.
        /// </summary>
        CEL,
    }

    [System.SerializableAttribute()]
    public enum MeasurementUnitCommonCodeAreaContentType
    {
        /// <summary>
        /// Single area unit.
        /// </summary>
        MTK,
    }

    [System.SerializableAttribute()]
    public enum MeasurementUnitCommonCodeVolumeContentType
    {
        /// <summary>
        /// Single volume unit.
        /// </summary>
        MTQ,
    }

    [System.SerializableAttribute()]
    public enum GoodsTypeCodeContentType
    {
        /// <summary>
        /// Written as "1" through XmlEnum.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
    }

    [System.SerializableAttribute()]
    public enum ChargePayingPartyRoleCodeContentType
    {
        /// <summary>
        /// Two charge-paying codes written by name; CC, the first, is the default.
        /// </summary>
        CC,
        PP,
    }
}

# pragma warning restore 1591
