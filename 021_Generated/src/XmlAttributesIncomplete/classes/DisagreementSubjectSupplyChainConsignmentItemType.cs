namespace eCmrXml {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:act:ActPayload:1")]
    public class DisagreementSubjectSupplyChainConsignmentItemType {
        
        private NumericType sequenceNumericField;
        
        private TextType[] natureIdentificationTransportCargoField;
        
        private TextType transportLogisticsPackageTypeField;
        
        private DisagreementItemQuantityType disagreementItemQuantityField;
        
        private DisagreementGrossWeightMeasureType disagreementGrossWeightMeasureField;
        
        private DisagreementInvoiceAmountType disagreementInvoiceAmountField;
        
        private TextType disagreementOtherNotesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NumericType SequenceNumeric {
            get {
                return this.sequenceNumericField;
            }
            set {
                this.sequenceNumericField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Identification", Namespace="urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEnti" +
            "ty:103", IsNullable=false)]
        public TextType[] NatureIdentificationTransportCargo {
            get {
                return this.natureIdentificationTransportCargoField;
            }
            set {
                this.natureIdentificationTransportCargoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType TransportLogisticsPackageType {
            get {
                return this.transportLogisticsPackageTypeField;
            }
            set {
                this.transportLogisticsPackageTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DisagreementItemQuantityType DisagreementItemQuantity {
            get {
                return this.disagreementItemQuantityField;
            }
            set {
                this.disagreementItemQuantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DisagreementGrossWeightMeasureType DisagreementGrossWeightMeasure {
            get {
                return this.disagreementGrossWeightMeasureField;
            }
            set {
                this.disagreementGrossWeightMeasureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DisagreementInvoiceAmountType DisagreementInvoiceAmount {
            get {
                return this.disagreementInvoiceAmountField;
            }
            set {
                this.disagreementInvoiceAmountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType DisagreementOtherNotes {
            get {
                return this.disagreementOtherNotesField;
            }
            set {
                this.disagreementOtherNotesField = value;
            }
        }
    }
}
