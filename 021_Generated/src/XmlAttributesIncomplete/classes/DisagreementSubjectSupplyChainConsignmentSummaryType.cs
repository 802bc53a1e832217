namespace eCmrXml {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:act:ActPayload:1")]
    public class DisagreementSubjectSupplyChainConsignmentSummaryType {
        
        private WeightUnitMeasureType originalGrossWeightMeasureField;
        
        private WeightUnitMeasureType deltaGrossWeightMeasureField;
        
        private AmountType originalInvoiceAmountField;
        
        private AmountType deltaInvoiceAmountField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public WeightUnitMeasureType OriginalGrossWeightMeasure {
            get {
                return this.originalGrossWeightMeasureField;
            }
            set {
                this.originalGrossWeightMeasureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public WeightUnitMeasureType DeltaGrossWeightMeasure {
            get {
                return this.deltaGrossWeightMeasureField;
            }
            set {
                this.deltaGrossWeightMeasureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType OriginalInvoiceAmount {
            get {
                return this.originalInvoiceAmountField;
            }
            set {
                this.originalInvoiceAmountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AmountType DeltaInvoiceAmount {
            get {
                return this.deltaInvoiceAmountField;
            }
            set {
                this.deltaInvoiceAmountField = value;
            }
        }
    }
}
