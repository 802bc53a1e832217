namespace eCmrXml {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:act:ActPayload:1")]
    public class DisagreementGrossWeightMeasureType {
        
        private WeightUnitMeasureType originalGrossWeightMeasureField;
        
        private WeightUnitMeasureType actualGrossWeightMeasureField;
        
        private DeltaGrossWeightMeasureType[] deltaGrossWeightMeasureField;
        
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
        public WeightUnitMeasureType ActualGrossWeightMeasure {
            get {
                return this.actualGrossWeightMeasureField;
            }
            set {
                this.actualGrossWeightMeasureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DeltaGrossWeightMeasure", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DeltaGrossWeightMeasureType[] DeltaGrossWeightMeasure {
            get {
                return this.deltaGrossWeightMeasureField;
            }
            set {
                this.deltaGrossWeightMeasureField = value;
            }
        }
    }
}
