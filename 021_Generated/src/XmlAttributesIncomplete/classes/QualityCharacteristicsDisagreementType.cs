namespace eCmrXml {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ua:act:ActPayload:1")]
    public class QualityCharacteristicsDisagreementType {
        
        private LogisticsSealType[] affixedLogisticsSealField;
        
        private TextType affixedLogisticsSealNotesField;
        
        private TransportSettingTemperatureType applicableTransportSettingTemperatureField;
        
        private TextType applicableTransportSettingTemperatureNotesField;
        
        private TextType packagingDamageDisagreementNotesField;
        
        private TextType otherDisagreementNotesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AffixedLogisticsSeal", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public LogisticsSealType[] AffixedLogisticsSeal {
            get {
                return this.affixedLogisticsSealField;
            }
            set {
                this.affixedLogisticsSealField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType AffixedLogisticsSealNotes {
            get {
                return this.affixedLogisticsSealNotesField;
            }
            set {
                this.affixedLogisticsSealNotesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TransportSettingTemperatureType ApplicableTransportSettingTemperature {
            get {
                return this.applicableTransportSettingTemperatureField;
            }
            set {
                this.applicableTransportSettingTemperatureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType ApplicableTransportSettingTemperatureNotes {
            get {
                return this.applicableTransportSettingTemperatureNotesField;
            }
            set {
                this.applicableTransportSettingTemperatureNotesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType PackagingDamageDisagreementNotes {
            get {
                return this.packagingDamageDisagreementNotesField;
            }
            set {
                this.packagingDamageDisagreementNotesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TextType OtherDisagreementNotes {
            get {
                return this.otherDisagreementNotesField;
            }
            set {
                this.otherDisagreementNotesField = value;
            }
        }
    }
}
