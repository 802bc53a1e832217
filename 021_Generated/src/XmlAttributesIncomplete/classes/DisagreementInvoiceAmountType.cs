namespace eCmrXml {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:act:ActPayload:1")]
    public class DisagreementInvoiceAmountType {
        
        private AmountType originalInvoiceAmountField;
        
        private AmountType actualInvoiceAmountField;
        
        private DeltaInvoiceAmountType[] deltaInvoiceAmountField;
        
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
        public AmountType ActualInvoiceAmount {
            get {
                return this.actualInvoiceAmountField;
            }
            set {
                this.actualInvoiceAmountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DeltaInvoiceAmount", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DeltaInvoiceAmountType[] DeltaInvoiceAmount {
            get {
                return this.deltaInvoiceAmountField;
            }
            set {
                this.deltaInvoiceAmountField = value;
            }
        }
    }
}
