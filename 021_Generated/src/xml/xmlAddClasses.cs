using System.Xml.Serialization;

#pragma warning disable 1591

namespace eCmrXml
{
    /*
     Adding extra classes to complete some 
     elements which we need in addition 
     to the generated ones 
     */

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class GoodsTypeCodeType
    {
        public GoodsTypeCodeType()
        {
            listAgencyID = "6";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public GoodsTypeCodeContentType Value { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttribute(DataType="token")]
        public string listAgencyID { get; set; }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public partial class MeasureType
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MeasurementUnitCommonCodeAreaContentType unitCode { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }
    }


#if false // AmountType stands in XmlAttributesIncomplete/classes/AmountType.cs
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public partial class AmountType
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ValuationCurrencyCodeContentType currencyID { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string currencyCodeListVersionID { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }
    }
#endif


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public partial class ChargePayingPartyRoleCodeType
    {

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ChargePayingPartyRoleCodeListAgencyIDContentType listAgencyID { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public ChargePayingPartyRoleCodeContentType Value { get; set; }
    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public enum ChargePayingPartyRoleCodeListAgencyIDContentType {

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("6")]
        Item6,
    }


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:un:unece:uncefact:data:standard:QualifiedDataType:103")]
    public class VolumeUnitMeasureType
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlAttribute()]
        public MeasurementUnitCommonCodeVolumeContentType unitCode { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }
    }

}

# pragma warning restore 1591
