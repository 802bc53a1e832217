namespace eCmrXml {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:act:ActPayload:1")]
    public class ResealingActPayloadType {
        
        private ReferencedDocumentType[] previousAdministrativeReferencedDocumentField;
        
        private TradePartyType customerTradePartyField;
        
        private TradePartyType carrierTradePartyField;
        
        private LogisticsTransportEquipmentType[] originalUtilizedLogisticsTransportEquipmentField;
        
        private LogisticsTransportEquipmentType[] resealedUtilizedLogisticsTransportEquipmentField;
        
        private TextType customerNotesField;
        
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
        public TradePartyType CarrierTradeParty {
            get {
                return this.carrierTradePartyField;
            }
            set {
                this.carrierTradePartyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OriginalUtilizedLogisticsTransportEquipment", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LogisticsTransportEquipmentType[] OriginalUtilizedLogisticsTransportEquipment {
            get {
                return this.originalUtilizedLogisticsTransportEquipmentField;
            }
            set {
                this.originalUtilizedLogisticsTransportEquipmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ResealedUtilizedLogisticsTransportEquipment", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LogisticsTransportEquipmentType[] ResealedUtilizedLogisticsTransportEquipment {
            get {
                return this.resealedUtilizedLogisticsTransportEquipmentField;
            }
            set {
                this.resealedUtilizedLogisticsTransportEquipmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType CustomerNotes {
            get {
                return this.customerNotesField;
            }
            set {
                this.customerNotesField = value;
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
