using System.Xml.Serialization;

#pragma warning disable 1591

namespace eCmrXml
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class TransportDangerousGoodsType {
        
        private CodeType uNDGIdentificationCodeField;
        
        private DangerousGoodsRegulationCodeType regulationCodeField;
        
        private TextType technicalNameField;
        
        private IDType upperPartOrangeHazardPlacardIDField;
        
        private IDType lowerPartOrangeHazardPlacardIDField;
        
        private DangerousGoodsPackagingLevelCodeType packagingDangerLevelCodeField;
        
        private TextType properShippingNameField;
        
        private TradeContactType transportExpertTradeContactField;
        
        private TradeContactType emergencyTradeContactField;
        
        private MeasurementType flashpointTemperatureMeasurementField;
        
        /// <remarks/>
        public CodeType UNDGIdentificationCode {
            get {
                return this.uNDGIdentificationCodeField;
            }
            set {
                this.uNDGIdentificationCodeField = value;
            }
        }
        
        /// <remarks/>
        public DangerousGoodsRegulationCodeType RegulationCode {
            get {
                return this.regulationCodeField;
            }
            set {
                this.regulationCodeField = value;
            }
        }
        
        /// <remarks/>
        public TextType TechnicalName {
            get {
                return this.technicalNameField;
            }
            set {
                this.technicalNameField = value;
            }
        }
        
        /// <remarks/>
        public IDType UpperPartOrangeHazardPlacardID {
            get {
                return this.upperPartOrangeHazardPlacardIDField;
            }
            set {
                this.upperPartOrangeHazardPlacardIDField = value;
            }
        }
        
        /// <remarks/>
        public IDType LowerPartOrangeHazardPlacardID {
            get {
                return this.lowerPartOrangeHazardPlacardIDField;
            }
            set {
                this.lowerPartOrangeHazardPlacardIDField = value;
            }
        }
        
        /// <remarks/>
        public DangerousGoodsPackagingLevelCodeType PackagingDangerLevelCode {
            get {
                return this.packagingDangerLevelCodeField;
            }
            set {
                this.packagingDangerLevelCodeField = value;
            }
        }
        
        /// <remarks/>
        public TextType ProperShippingName {
            get {
                return this.properShippingNameField;
            }
            set {
                this.properShippingNameField = value;
            }
        }
        
        /// <remarks/>
        public TradeContactType TransportExpertTradeContact {
            get {
                return this.transportExpertTradeContactField;
            }
            set {
                this.transportExpertTradeContactField = value;
            }
        }
        
        /// <remarks/>
        public TradeContactType EmergencyTradeContact {
            get {
                return this.emergencyTradeContactField;
            }
            set {
                this.emergencyTradeContactField = value;
            }
        }
        
        /// <remarks/>
        public MeasurementType FlashpointTemperatureMeasurement {
            get {
                return this.flashpointTemperatureMeasurementField;
            }
            set {
                this.flashpointTemperatureMeasurementField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class SupplyChainConsignmentItemType {
        
        private NumericType sequenceNumericField;
        
        private GoodsTypeCodeType typeCodeField;
        
        private AmountType invoiceAmountField;
        
        private WeightUnitMeasureType grossWeightMeasureField;
        
        private VolumeUnitMeasureType grossVolumeMeasureField;
        
        private QuantityType tariffQuantityField;
        
        private IDType globalIDField;
        
        private TextType[] natureIdentificationTransportCargoField;
        
        private TransportDangerousGoodsType[] applicableTransportDangerousGoodsField;
        
        private HandlingInstructionsType[] handlingInstructionsField;
        
        private TradeCountryType originTradeCountryField;
        
        private TradeCountryType destinationTradeCountryField;
        
        private ReferencedLogisticsTransportEquipmentType[] associatedReferencedLogisticsTransportEquipmentField;
        
        private ReferencedDocumentType[] associatedReferencedDocumentField;
        
        private LogisticsPackageType[] transportLogisticsPackageField;
        
        private ReferencedDocumentType[] previousAdministrativeReferencedDocumentField;
        
        private NoteType[] applicableNoteField;
        
        /// <remarks/>
        public NumericType SequenceNumeric {
            get {
                return this.sequenceNumericField;
            }
            set {
                this.sequenceNumericField = value;
            }
        }
        
        /// <remarks/>
        public GoodsTypeCodeType TypeCode {
            get {
                return this.typeCodeField;
            }
            set {
                this.typeCodeField = value;
            }
        }
        
        /// <remarks/>
        public AmountType InvoiceAmount {
            get {
                return this.invoiceAmountField;
            }
            set {
                this.invoiceAmountField = value;
            }
        }
        
        /// <remarks/>
        public WeightUnitMeasureType GrossWeightMeasure {
            get {
                return this.grossWeightMeasureField;
            }
            set {
                this.grossWeightMeasureField = value;
            }
        }
        
        /// <remarks/>
        public VolumeUnitMeasureType GrossVolumeMeasure {
            get {
                return this.grossVolumeMeasureField;
            }
            set {
                this.grossVolumeMeasureField = value;
            }
        }
        
        /// <remarks/>
        public QuantityType TariffQuantity {
            get {
                return this.tariffQuantityField;
            }
            set {
                this.tariffQuantityField = value;
            }
        }
        
        /// <remarks/>
        public IDType GlobalID {
            get {
                return this.globalIDField;
            }
            set {
                this.globalIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Identification", IsNullable=false)]
        public TextType[] NatureIdentificationTransportCargo {
            get {
                return this.natureIdentificationTransportCargoField;
            }
            set {
                this.natureIdentificationTransportCargoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ApplicableTransportDangerousGoods")]
        public TransportDangerousGoodsType[] ApplicableTransportDangerousGoods {
            get {
                return this.applicableTransportDangerousGoodsField;
            }
            set {
                this.applicableTransportDangerousGoodsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("HandlingInstructions")]
        public HandlingInstructionsType[] HandlingInstructions {
            get {
                return this.handlingInstructionsField;
            }
            set {
                this.handlingInstructionsField = value;
            }
        }
        
        /// <remarks/>
        public TradeCountryType OriginTradeCountry {
            get {
                return this.originTradeCountryField;
            }
            set {
                this.originTradeCountryField = value;
            }
        }
        
        /// <remarks/>
        public TradeCountryType DestinationTradeCountry {
            get {
                return this.destinationTradeCountryField;
            }
            set {
                this.destinationTradeCountryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AssociatedReferencedLogisticsTransportEquipment")]
        public ReferencedLogisticsTransportEquipmentType[] AssociatedReferencedLogisticsTransportEquipment {
            get {
                return this.associatedReferencedLogisticsTransportEquipmentField;
            }
            set {
                this.associatedReferencedLogisticsTransportEquipmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AssociatedReferencedDocument")]
        public ReferencedDocumentType[] AssociatedReferencedDocument {
            get {
                return this.associatedReferencedDocumentField;
            }
            set {
                this.associatedReferencedDocumentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TransportLogisticsPackage")]
        public LogisticsPackageType[] TransportLogisticsPackage {
            get {
                return this.transportLogisticsPackageField;
            }
            set {
                this.transportLogisticsPackageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PreviousAdministrativeReferencedDocument")]
        public ReferencedDocumentType[] PreviousAdministrativeReferencedDocument {
            get {
                return this.previousAdministrativeReferencedDocumentField;
            }
            set {
                this.previousAdministrativeReferencedDocumentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ApplicableNote")]
        public NoteType[] ApplicableNote {
            get {
                return this.applicableNoteField;
            }
            set {
                this.applicableNoteField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class HandlingInstructionsType {
        
        private TextType descriptionField;
        
        private CodeType descriptionCodeField;
        
        private TransportSettingTemperatureType applicableTransportSettingTemperatureField;
        
        /// <remarks/>
        public TextType Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public CodeType DescriptionCode {
            get {
                return this.descriptionCodeField;
            }
            set {
                this.descriptionCodeField = value;
            }
        }
        
        /// <remarks/>
        public TransportSettingTemperatureType ApplicableTransportSettingTemperature {
            get {
                return this.applicableTransportSettingTemperatureField;
            }
            set {
                this.applicableTransportSettingTemperatureField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class SupplyChainConsignmentType {
        
        private WeightUnitMeasureType grossWeightMeasureField;
        
        private VolumeUnitMeasureType grossVolumeMeasureField;
        
        private AmountType associatedInvoiceAmountField;
        
        private AmountType cODAmountField;
        
        private QuantityType consignmentItemQuantityField;
        
        private TextType cargoInsuranceInstructionsInformationField;
        
        private IndicatorType transshipmentPermissionIndicatorField;
        
        private TradePartyType consignorTradePartyField;
        
        private TradePartyType consigneeTradePartyField;
        
        private TradePartyType carrierTradePartyField;
        
        private TradePartyType[] notifiedTradePartyField;
        
        private TradePartyType[] connectingCarrierTradePartyField;
        
        private LogisticsLocationType carrierAcceptanceLogisticsLocationField;
        
        private LogisticsLocationType consigneeReceiptLogisticsLocationField;
        
        private ReferencedDocumentType[] associatedReferencedDocumentField;
        
        private HandlingInstructionsType[] handlingInstructionsField;
        
        private TransportInstructionsType[] loadingTransportInstructionsField;
        
        private TransportEventType deliveryTransportEventField;
        
        private TransportEventType[] examinationTransportEventField;
        
        private TransportEventType pickUpTransportEventField;
        
        private SupplyChainConsignmentItemType[] includedSupplyChainConsignmentItemField;
        
        private LogisticsTransportEquipmentType[] utilizedLogisticsTransportEquipmentField;
        
        private LogisticsTransportMovementType[] mainCarriageLogisticsTransportMovementField;
        
        private TradeDeliveryTermsType specifiedTradeDeliveryTermsField;
        
        private LogisticsServiceChargeType[] applicableLogisticsServiceChargeField;
        
        private LogisticsPackageType[] transportLogisticsPackageField;
        
        private TransportInstructionsType[] consignorProvidedBorderClearanceTransportInstructionsField;
        
        private DeliveryInstructionsType[] deliveryInstructionsField;
        
        private ReferencedDocumentType[] previousAdministrativeReferencedDocumentField;
        
        private TradePartyType transportServicesBuyerTradePartyField;
        
        /// <remarks/>
        public WeightUnitMeasureType GrossWeightMeasure {
            get {
                return this.grossWeightMeasureField;
            }
            set {
                this.grossWeightMeasureField = value;
            }
        }
        
        /// <remarks/>
        public VolumeUnitMeasureType GrossVolumeMeasure {
            get {
                return this.grossVolumeMeasureField;
            }
            set {
                this.grossVolumeMeasureField = value;
            }
        }
        
        /// <remarks/>
        public AmountType AssociatedInvoiceAmount {
            get {
                return this.associatedInvoiceAmountField;
            }
            set {
                this.associatedInvoiceAmountField = value;
            }
        }
        
        /// <remarks/>
        public AmountType CODAmount {
            get {
                return this.cODAmountField;
            }
            set {
                this.cODAmountField = value;
            }
        }
        
        /// <remarks/>
        public QuantityType ConsignmentItemQuantity {
            get {
                return this.consignmentItemQuantityField;
            }
            set {
                this.consignmentItemQuantityField = value;
            }
        }
        
        /// <remarks/>
        public TextType CargoInsuranceInstructionsInformation {
            get {
                return this.cargoInsuranceInstructionsInformationField;
            }
            set {
                this.cargoInsuranceInstructionsInformationField = value;
            }
        }
        
        /// <remarks/>
        public IndicatorType TransshipmentPermissionIndicator {
            get {
                return this.transshipmentPermissionIndicatorField;
            }
            set {
                this.transshipmentPermissionIndicatorField = value;
            }
        }
        
        /// <remarks/>
        public TradePartyType ConsignorTradeParty {
            get {
                return this.consignorTradePartyField;
            }
            set {
                this.consignorTradePartyField = value;
            }
        }
        
        /// <remarks/>
        public TradePartyType ConsigneeTradeParty {
            get {
                return this.consigneeTradePartyField;
            }
            set {
                this.consigneeTradePartyField = value;
            }
        }
        
        /// <remarks/>
        public TradePartyType CarrierTradeParty {
            get {
                return this.carrierTradePartyField;
            }
            set {
                this.carrierTradePartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("NotifiedTradeParty")]
        public TradePartyType[] NotifiedTradeParty {
            get {
                return this.notifiedTradePartyField;
            }
            set {
                this.notifiedTradePartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ConnectingCarrierTradeParty")]
        public TradePartyType[] ConnectingCarrierTradeParty {
            get {
                return this.connectingCarrierTradePartyField;
            }
            set {
                this.connectingCarrierTradePartyField = value;
            }
        }
        
        /// <remarks/>
        public LogisticsLocationType CarrierAcceptanceLogisticsLocation {
            get {
                return this.carrierAcceptanceLogisticsLocationField;
            }
            set {
                this.carrierAcceptanceLogisticsLocationField = value;
            }
        }
        
        /// <remarks/>
        public LogisticsLocationType ConsigneeReceiptLogisticsLocation {
            get {
                return this.consigneeReceiptLogisticsLocationField;
            }
            set {
                this.consigneeReceiptLogisticsLocationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AssociatedReferencedDocument")]
        public ReferencedDocumentType[] AssociatedReferencedDocument {
            get {
                return this.associatedReferencedDocumentField;
            }
            set {
                this.associatedReferencedDocumentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("HandlingInstructions")]
        public HandlingInstructionsType[] HandlingInstructions {
            get {
                return this.handlingInstructionsField;
            }
            set {
                this.handlingInstructionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LoadingTransportInstructions")]
        public TransportInstructionsType[] LoadingTransportInstructions {
            get {
                return this.loadingTransportInstructionsField;
            }
            set {
                this.loadingTransportInstructionsField = value;
            }
        }
        
        /// <remarks/>
        public TransportEventType DeliveryTransportEvent {
            get {
                return this.deliveryTransportEventField;
            }
            set {
                this.deliveryTransportEventField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ExaminationTransportEvent")]
        public TransportEventType[] ExaminationTransportEvent {
            get {
                return this.examinationTransportEventField;
            }
            set {
                this.examinationTransportEventField = value;
            }
        }
        
        /// <remarks/>
        public TransportEventType PickUpTransportEvent {
            get {
                return this.pickUpTransportEventField;
            }
            set {
                this.pickUpTransportEventField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IncludedSupplyChainConsignmentItem")]
        public SupplyChainConsignmentItemType[] IncludedSupplyChainConsignmentItem {
            get {
                return this.includedSupplyChainConsignmentItemField;
            }
            set {
                this.includedSupplyChainConsignmentItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UtilizedLogisticsTransportEquipment")]
        public LogisticsTransportEquipmentType[] UtilizedLogisticsTransportEquipment {
            get {
                return this.utilizedLogisticsTransportEquipmentField;
            }
            set {
                this.utilizedLogisticsTransportEquipmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MainCarriageLogisticsTransportMovement")]
        public LogisticsTransportMovementType[] MainCarriageLogisticsTransportMovement {
            get {
                return this.mainCarriageLogisticsTransportMovementField;
            }
            set {
                this.mainCarriageLogisticsTransportMovementField = value;
            }
        }
        
        /// <remarks/>
        public TradeDeliveryTermsType SpecifiedTradeDeliveryTerms {
            get {
                return this.specifiedTradeDeliveryTermsField;
            }
            set {
                this.specifiedTradeDeliveryTermsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ApplicableLogisticsServiceCharge")]
        public LogisticsServiceChargeType[] ApplicableLogisticsServiceCharge {
            get {
                return this.applicableLogisticsServiceChargeField;
            }
            set {
                this.applicableLogisticsServiceChargeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TransportLogisticsPackage")]
        public LogisticsPackageType[] TransportLogisticsPackage {
            get {
                return this.transportLogisticsPackageField;
            }
            set {
                this.transportLogisticsPackageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ConsignorProvidedBorderClearanceTransportInstructions")]
        public TransportInstructionsType[] ConsignorProvidedBorderClearanceTransportInstructions {
            get {
                return this.consignorProvidedBorderClearanceTransportInstructionsField;
            }
            set {
                this.consignorProvidedBorderClearanceTransportInstructionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DeliveryInstructions")]
        public DeliveryInstructionsType[] DeliveryInstructions {
            get {
                return this.deliveryInstructionsField;
            }
            set {
                this.deliveryInstructionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PreviousAdministrativeReferencedDocument")]
        public ReferencedDocumentType[] PreviousAdministrativeReferencedDocument {
            get {
                return this.previousAdministrativeReferencedDocumentField;
            }
            set {
                this.previousAdministrativeReferencedDocumentField = value;
            }
        }
        
        /// <remarks/>
        public TradePartyType TransportServicesBuyerTradeParty {
            get {
                return this.transportServicesBuyerTradePartyField;
            }
            set {
                this.transportServicesBuyerTradePartyField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:act:ActPayload:1")]
    public class AdjustmentActPayloadType {
        
        private ReferencedDocumentType[] previousAdministrativeReferencedDocumentField;
        
        private TradePartyType initiatorTradePartyField;
        
        private TradePartyType customerTradePartyField;
        
        private TradePartyType consignorTradePartyField;
        
        private TradePartyType carrierTradePartyField;
        
        private TradePartyType consigneeTradePartyField;
        
        private SupplyChainConsignmentType adjustedSupplyChainConsignmentField;
        
        private TextType initiatorNotesField;
        
        private TextType consignorNotesField;
        
        private TextType carrierNotesField;
        
        private TextType consigneeNotesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PreviousAdministrativeReferencedDocument", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReferencedDocumentType[] PreviousAdministrativeReferencedDocument {
            get {
                return this.previousAdministrativeReferencedDocumentField;
            }
            set {
                this.previousAdministrativeReferencedDocumentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TradePartyType InitiatorTradeParty {
            get {
                return this.initiatorTradePartyField;
            }
            set {
                this.initiatorTradePartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TradePartyType CustomerTradeParty {
            get {
                return this.customerTradePartyField;
            }
            set {
                this.customerTradePartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TradePartyType ConsignorTradeParty {
            get {
                return this.consignorTradePartyField;
            }
            set {
                this.consignorTradePartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TradePartyType CarrierTradeParty {
            get {
                return this.carrierTradePartyField;
            }
            set {
                this.carrierTradePartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TradePartyType ConsigneeTradeParty {
            get {
                return this.consigneeTradePartyField;
            }
            set {
                this.consigneeTradePartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SupplyChainConsignmentType AdjustedSupplyChainConsignment {
            get {
                return this.adjustedSupplyChainConsignmentField;
            }
            set {
                this.adjustedSupplyChainConsignmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType InitiatorNotes {
            get {
                return this.initiatorNotesField;
            }
            set {
                this.initiatorNotesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType ConsignorNotes {
            get {
                return this.consignorNotesField;
            }
            set {
                this.consignorNotesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType CarrierNotes {
            get {
                return this.carrierNotesField;
            }
            set {
                this.carrierNotesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType ConsigneeNotes {
            get {
                return this.consigneeNotesField;
            }
            set {
                this.consigneeNotesField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:act:ActPayload:1")]
    public class RejectActPayloadType {
        
        private ReferencedDocumentType[] previousAdministrativeReferencedDocumentField;
        
        private TradePartyType consignorTradePartyField;
        
        private TradePartyType carrierTradePartyField;
        
        private LogisticsTransportEquipmentType[] utilizedLogisticsTransportEquipmentField;
        
        private TextType consignorNotesField;
        
        private TextType carrierNotesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PreviousAdministrativeReferencedDocument", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReferencedDocumentType[] PreviousAdministrativeReferencedDocument {
            get {
                return this.previousAdministrativeReferencedDocumentField;
            }
            set {
                this.previousAdministrativeReferencedDocumentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TradePartyType ConsignorTradeParty {
            get {
                return this.consignorTradePartyField;
            }
            set {
                this.consignorTradePartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TradePartyType CarrierTradeParty {
            get {
                return this.carrierTradePartyField;
            }
            set {
                this.carrierTradePartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UtilizedLogisticsTransportEquipment", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LogisticsTransportEquipmentType[] UtilizedLogisticsTransportEquipment {
            get {
                return this.utilizedLogisticsTransportEquipmentField;
            }
            set {
                this.utilizedLogisticsTransportEquipmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType ConsignorNotes {
            get {
                return this.consignorNotesField;
            }
            set {
                this.consignorNotesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType CarrierNotes {
            get {
                return this.carrierNotesField;
            }
            set {
                this.carrierNotesField = value;
            }
        }
    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class UAECMR {
        
        private UAECMRECMR eCMRField;
        
        private UaSignatureStorageType uaSignatureStorageField;
        
        /// <remarks/>
        public UAECMRECMR eCMR {
            get {
                return this.eCMRField;
            }
            set {
                this.eCMRField = value;
            }
        }
        
        /// <remarks/>
        public UaSignatureStorageType UaSignatureStorage {
            get {
                return this.uaSignatureStorageField;
            }
            set {
                this.uaSignatureStorageField = value;
            }
        }
    }
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class UAECMRECMR {
        
        private ExchangedDocumentContextType exchangedDocumentContextField;
        
        private ExchangedDocumentType exchangedDocumentField;
        
        private SupplyChainConsignmentType specifiedSupplyChainConsignmentField;
        
        /// <remarks/>
        public ExchangedDocumentContextType ExchangedDocumentContext {
            get {
                return this.exchangedDocumentContextField;
            }
            set {
                this.exchangedDocumentContextField = value;
            }
        }
        
        /// <remarks/>
        public ExchangedDocumentType ExchangedDocument {
            get {
                return this.exchangedDocumentField;
            }
            set {
                this.exchangedDocumentField = value;
            }
        }
        
        /// <remarks/>
        public SupplyChainConsignmentType SpecifiedSupplyChainConsignment {
            get {
                return this.specifiedSupplyChainConsignmentField;
            }
            set {
                this.specifiedSupplyChainConsignmentField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class ExchangedDocumentType {
        
        private IDType idField;
        
        private DocumentCodeType typeCodeField;
        
        private DateTimeType issueDateTimeField;
        
        private TextType[] remarksField;
        
        private NoteType[] includedNoteField;
        
        private LogisticsLocationType issueLogisticsLocationField;
        
        private TradePartyType issuerTradePartyField;
        
        private TradePartyType[] recipientTradePartyField;
        
        /// <remarks/>
        public IDType ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public DocumentCodeType TypeCode {
            get {
                return this.typeCodeField;
            }
            set {
                this.typeCodeField = value;
            }
        }
        
        /// <remarks/>
        public DateTimeType IssueDateTime {
            get {
                return this.issueDateTimeField;
            }
            set {
                this.issueDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Remarks")]
        public TextType[] Remarks {
            get {
                return this.remarksField;
            }
            set {
                this.remarksField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IncludedNote")]
        public NoteType[] IncludedNote {
            get {
                return this.includedNoteField;
            }
            set {
                this.includedNoteField = value;
            }
        }
        
        /// <remarks/>
        public LogisticsLocationType IssueLogisticsLocation {
            get {
                return this.issueLogisticsLocationField;
            }
            set {
                this.issueLogisticsLocationField = value;
            }
        }
        
        /// <remarks/>
        public TradePartyType IssuerTradeParty {
            get {
                return this.issuerTradePartyField;
            }
            set {
                this.issuerTradePartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RecipientTradeParty")]
        public TradePartyType[] RecipientTradeParty {
            get {
                return this.recipientTradePartyField;
            }
            set {
                this.recipientTradePartyField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:103")]
    public class DocumentContextParameterType {
        
        private IDType idField;
        
        /// <remarks/>
        public IDType ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }

}

# pragma warning restore 1591
