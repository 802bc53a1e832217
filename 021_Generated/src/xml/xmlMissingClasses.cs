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
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:UnqualifiedDataType:27")]
    public class IDType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string schemeAgencyID { get; set; }
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:UnqualifiedDataType:27")]
    public class CodeType
    {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:UnqualifiedDataType:27")]
    public class IndicatorType
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:UnqualifiedDataType:27")]
    public class DateTimeType
    {
        [System.Xml.Serialization.XmlElementAttribute("DateTime", typeof(System.DateTime))]
        public object Item { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class DocumentCodeType
    {
        [System.Xml.Serialization.XmlTextAttribute()]
        public DocumentNameCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class PartyRoleCodeType
    {
        [System.Xml.Serialization.XmlTextAttribute()]
        public PartyRoleCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class CountryIDType
    {
        [System.Xml.Serialization.XmlTextAttribute()]
        public ISOTwoletterCountryCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class LocationFunctionCodeType
    {
        [System.Xml.Serialization.XmlTextAttribute()]
        public LocationFunctionCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class PackageTypeCodeType
    {
        [System.Xml.Serialization.XmlTextAttribute()]
        public PackageTypeCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class TransportModeCodeType
    {
        [System.Xml.Serialization.XmlTextAttribute()]
        public TransportModeCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class DangerousGoodsPackagingLevelCodeType
    {
        [System.Xml.Serialization.XmlTextAttribute()]
        public DangerousGoodsPackingCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class DangerousGoodsRegulationCodeType
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class TransportEquipmentCategoryCodeType
    {
        [System.Xml.Serialization.XmlTextAttribute()]
        public TransportEquipmentCategoryCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class TransportEquipmentSizeTypeCodeType
    {
        [System.Xml.Serialization.XmlTextAttribute()]
        public EquipmentSizeTypeDescriptionCodeContentType Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class TemperatureUnitMeasureType
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MeasurementUnitCommonCodeTemperatureContentType unitCode { get; set; }
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class FormattedDateTimeType
    {
        public FormattedDateTimeTypeDateTimeString DateTimeString { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class FormattedDateTimeTypeDateTimeString
    {
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class ExchangedDocumentContextType
    {
        public IDType SpecifiedTransactionID { get; set; }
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
        [System.Xml.Serialization.XmlElementAttribute("RoleCode")]
        public PartyRoleCodeType[] RoleCode { get; set; }
        public TradeContactType DefinedTradeContact { get; set; }
        public TradeAddressType PostalTradeAddress { get; set; }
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
        public CodeType PostcodeCode { get; set; }
        public TextType StreetName { get; set; }
        public TextType CityName { get; set; }
        public CountryIDType CountryID { get; set; }
        public TextType CountrySubDivisionName { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class ReferencedDocumentType
    {
        public IDType ID { get; set; }
        public DocumentCodeType TypeCode { get; set; }
        public FormattedDateTimeType FormattedIssueDateTime { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Remarks")]
        public TextType[] Remarks { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("AttachedSpecifiedBinaryFile")]
        public SpecifiedBinaryFileType[] AttachedSpecifiedBinaryFile { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class SpecifiedBinaryFileType
    {
        public IDType ID { get; set; }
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
        public DateTimeType ActualOccurrenceDateTime { get; set; }
        public DateTimeType ScheduledOccurrenceDateTime { get; set; }
        public LogisticsLocationType OccurrenceLogisticsLocation { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("CertifyingTradeParty")]
        public TradePartyType[] CertifyingTradeParty { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("ApplicableNote")]
        public NoteType[] ApplicableNote { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class NoteType
    {
        public CodeType ContentCode { get; set; }
        public TextType Content { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class LogisticsTransportEquipmentType
    {
        public IDType ID { get; set; }
        public TransportEquipmentCategoryCodeType CategoryCode { get; set; }
        public TransportEquipmentSizeTypeCodeType CharacteristicCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("ApplicableNote")]
        public NoteType[] ApplicableNote { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("AffixedLogisticsSeal")]
        public LogisticsSealType[] AffixedLogisticsSeal { get; set; }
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
        public TemperatureUnitMeasureType MinimumValueMeasure { get; set; }
        public TemperatureUnitMeasureType MaximumValueMeasure { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class LogisticsTransportMovementType
    {
        public TransportModeCodeType ModeCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("SpecifiedTransportEvent")]
        public TransportEventType[] SpecifiedTransportEvent { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class DeliveryInstructionsType
    {
        public TextType Description { get; set; }
        public CodeType DescriptionCode { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class LogisticsPackageType
    {
        public QuantityType ItemQuantity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("TypeCode")]
        public PackageTypeCodeType[] TypeCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Type")]
        public TextType[] Type { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("PhysicalLogisticsShippingMarks")]
        public LogisticsShippingMarksType[] PhysicalLogisticsShippingMarks { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class LogisticsShippingMarksType
    {
        public TextType Marking { get; set; }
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
        public IDType ID { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class TransportInstructionsType
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class TradeCountryType
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class TradeDeliveryTermsType
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class LogisticsServiceChargeType
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class MeasurementType
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:signatures:SignaturesExtensions:1")]
    public class SignatureType
    {
        public PartyRoleCodeType SigningPartyRoleCode { get; set; }
        public TextType Name { get; set; }
        public TextType Position { get; set; }
        public TaxRegistrationType SpecifiedTaxRegistration { get; set; }
        public byte[] PartySignature { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:signatures:SignaturesExtensions:1")]
    public class UaSignatureStorageType
    {
        public ReferencedDocumentType VisualReferencedDocument { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("Signature")]
        public SignatureType[] Signature { get; set; }
    }

    [System.SerializableAttribute()]
    public enum PartyRoleCodeContentType
    {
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
    public enum ISOTwoletterCountryCodeContentType
    {
        UA,
    }

    [System.SerializableAttribute()]
    public enum DocumentNameCodeContentType
    {
        [System.Xml.Serialization.XmlEnumAttribute("290")]
        Item290,
        [System.Xml.Serialization.XmlEnumAttribute("730")]
        Item730,
        [System.Xml.Serialization.XmlEnumAttribute("916")]
        Item916,
    }

    [System.SerializableAttribute()]
    public enum DangerousGoodsPackingCodeContentType
    {
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,
    }

    [System.SerializableAttribute()]
    public enum PackageTypeCodeContentType
    {
        BX,
        CT,
        PX,
    }

    [System.SerializableAttribute()]
    public enum EquipmentSizeTypeDescriptionCodeContentType
    {
        [System.Xml.Serialization.XmlEnumAttribute("22G1")]
        Item22G1,
        [System.Xml.Serialization.XmlEnumAttribute("42G1")]
        Item42G1,
    }

    [System.SerializableAttribute()]
    public enum TransportEquipmentCategoryCodeContentType
    {
        CN,
        TE,
    }

    [System.SerializableAttribute()]
    public enum LocationFunctionCodeContentType
    {
        [System.Xml.Serialization.XmlEnumAttribute("5")]
        Item5,
        [System.Xml.Serialization.XmlEnumAttribute("10")]
        Item10,
    }

    [System.SerializableAttribute()]
    public enum TransportModeCodeContentType
    {
        [System.Xml.Serialization.XmlEnumAttribute("3")]
        Item3,
    }

    [System.SerializableAttribute()]
    public enum MeasurementUnitCommonCodeWeightContentType
    {
        KGM,
    }

    [System.SerializableAttribute()]
    public enum MeasurementUnitCommonCodeTemperatureContentType
    {
        CEL,
    }

    [System.SerializableAttribute()]
    public enum MeasurementUnitCommonCodeAreaContentType
    {
        MTK,
    }

    [System.SerializableAttribute()]
    public enum MeasurementUnitCommonCodeVolumeContentType
    {
        MTQ,
    }

    [System.SerializableAttribute()]
    public enum GoodsTypeCodeContentType
    {
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
    }

    [System.SerializableAttribute()]
    public enum ChargePayingPartyRoleCodeContentType
    {
        CC,
        PP,
    }
}

# pragma warning restore 1591
