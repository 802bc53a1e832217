namespace eCmrXml {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:act:ActPayload:1")]
    public class DisagreementItemQuantityType {
        
        private QuantityType originalItemQuantityField;
        
        private QuantityType actualItemQuantityField;
        
        private DeltaItemQuantityType[] deltaItemQuantityField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType OriginalItemQuantity {
            get {
                return this.originalItemQuantityField;
            }
            set {
                this.originalItemQuantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public QuantityType ActualItemQuantity {
            get {
                return this.actualItemQuantityField;
            }
            set {
                this.actualItemQuantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DeltaItemQuantity", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DeltaItemQuantityType[] DeltaItemQuantity {
            get {
                return this.deltaItemQuantityField;
            }
            set {
                this.deltaItemQuantityField = value;
            }
        }
    }
}
