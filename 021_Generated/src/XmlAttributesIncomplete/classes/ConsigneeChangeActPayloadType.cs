namespace eCmrXml {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:act:ActPayload:1")]
    public class ConsigneeChangeActPayloadType {
        
        private ReferencedDocumentType[] previousAdministrativeReferencedDocumentField;
        
        private TradePartyType initiatorTradePartyField;
        
        private TradePartyType carrierTradePartyField;
        
        private TradePartyType customerTradePartyField;
        
        private TradePartyType consigneeTradePartyField;
        
        private LogisticsLocationType consigneeReceiptLogisticsLocationField;
        
        private TextType initiatorNotesField;
        
        private TextType carrierNotesField;
        
        private TextType customerNotesField;
        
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
        public LogisticsLocationType ConsigneeReceiptLogisticsLocation {
            get {
                return this.consigneeReceiptLogisticsLocationField;
            }
            set {
                this.consigneeReceiptLogisticsLocationField = value;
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
        public TextType CustomerNotes {
            get {
                return this.customerNotesField;
            }
            set {
                this.customerNotesField = value;
            }
        }
    }
}
