namespace eCmrXml {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:act:ActPayload:1")]
    public class DisagreementActPayloadType {
        
        private ReferencedDocumentType[] previousAdministrativeReferencedDocumentField;
        
        private TradePartyType consigneeTradePartyField;
        
        private TradePartyType carrierTradePartyField;
        
        private TradePartyType consignorTradePartyField;
        
        private DisagreementSubjectSupplyChainConsignmentItemType[] disagreementSubjectSupplyChainConsignmentItemField;
        
        private DisagreementSubjectSupplyChainConsignmentSummaryType disagreementSubjectSupplyChainConsignmentSummaryField;
        
        private QualityCharacteristicsDisagreementType qualityCharacteristicsDisagreementField;
        
        private TextType consigneeNotesField;
        
        private TextType claimNotesField;
        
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
        public TradePartyType ConsignorTradeParty {
            get {
                return this.consignorTradePartyField;
            }
            set {
                this.consignorTradePartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DisagreementSubjectSupplyChainConsignmentItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DisagreementSubjectSupplyChainConsignmentItemType[] DisagreementSubjectSupplyChainConsignmentItem {
            get {
                return this.disagreementSubjectSupplyChainConsignmentItemField;
            }
            set {
                this.disagreementSubjectSupplyChainConsignmentItemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DisagreementSubjectSupplyChainConsignmentSummaryType DisagreementSubjectSupplyChainConsignmentSummary {
            get {
                return this.disagreementSubjectSupplyChainConsignmentSummaryField;
            }
            set {
                this.disagreementSubjectSupplyChainConsignmentSummaryField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QualityCharacteristicsDisagreementType QualityCharacteristicsDisagreement {
            get {
                return this.qualityCharacteristicsDisagreementField;
            }
            set {
                this.qualityCharacteristicsDisagreementField = value;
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
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType ClaimNotes {
            get {
                return this.claimNotesField;
            }
            set {
                this.claimNotesField = value;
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
}
