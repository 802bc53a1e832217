using System;
using System.Xml.Serialization;

namespace eCmrXml.xsdaz
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DBody
    {
        private string dOC_VERSIONField;

        private string dOC_CODEField;

        private string dOC_TYPEField;

        private string dOC_INTERNALURLField;

        private string nUMField;

        private string dOCDATEField;

        private string pLACEField;

        private decimal gROSSMASSField;

        private decimal sUMField;

        private decimal sEATSNUMField;

        private string cONSIGNORIDField;

        private string cONSIGNORNAMEField;

        private string cONSIGNORROLEField;

        private string cONSIGNORINDEXField;

        private string cONSIGNORSTREETField;

        private string cONSIGNORCITYField;

        private string cONSIGNORCOUNTRYField;

        private string cONSIGNORCOUNTRYIDField;

        private string cONSIGNORAREAField;

        private string cONSIGNORPERSONNAMEField;

        private string cONSIGNORTELField;

        private string cONSIGNORMOBTELField;

        private string cONSIGNOREMAILField;

        private string cONSIGNORREPRESENTATIVEROLEField;

        private System.Nullable<int> cONSIGNORSIGNREQUIREDField;

        private bool cONSIGNORSIGNREQUIREDFieldSpecified;

        private DGHTINColumn[] t22RXXXXCONSIGNORRNTRCField;

        private DateTimeTTNColumn[] t22RXXXXEXPIRESField;

        private string cONSIGNEEIDField;

        private string cONSIGNEENAMEField;

        private string cONSIGNEEROLEField;

        private string cONSIGNEEINDEXField;

        private string cONSIGNEESTREETField;

        private string cONSIGNEECITYField;

        private string cONSIGNEECOUNTRYField;

        private string cONSIGNEECOUNTRYIDField;

        private string cONSIGNEEAREAField;

        private string cONSIGNEEPERSONNAMEField;

        private string cONSIGNEETELField;

        private string cONSIGNEEMOBTELField;

        private string cONSIGNEEEMAILField;

        private string cONSIGNEEREPRESENTATIVEROLEField;

        private System.Nullable<int> cONSIGNEESIGNREQUIREDField;

        private bool cONSIGNEESIGNREQUIREDFieldSpecified;

        private DGHTINColumn[] t23RXXXXCONSIGNEERNTRCField;

        private DateTimeTTNColumn[] t23RXXXXEXPIRESField;

        private string cARRIERIDField;

        private string cARRIERNAMEField;

        private string cARRIERROLEField;

        private string cARRIERINDEXField;

        private string cARRIERSTREETField;

        private string cARRIERCITYField;

        private string cARRIERCOUNTRYField;

        private string cARRIERCOUNTRYIDField;

        private string cARRIERAREAField;

        private string cARRIERREPRESENTATIVEROLEField;

        private System.Nullable<int> cARRIERSIGNREQUIREDField;

        private bool cARRIERSIGNREQUIREDFieldSpecified;

        private string dRIVERNAMEField;

        private string dRIVERTELField;

        private string dRIVERMOBTELField;

        private string dRIVEREMAILField;

        private string dRIVERIDField;

        private string dRIVERNUMCERTField;

        private string dRIVERCERTEXPIRESField;

        private string fORWARDERIDField;

        private string fORWARDERNAMEField;

        private string fORWARDERROLEField;

        private string fORWARDERINDEXField;

        private string fORWARDERSTREETField;

        private string fORWARDERCITYField;

        private string fORWARDERCOUNTRYField;

        private string fORWARDERCOUNTRYIDField;

        private string fORWARDERAREAField;

        private string fORWARDERPERSONNAMEField;

        private string fORWARDERTELField;

        private string fORWARDERMOBTELField;

        private string fORWARDEREMAILField;

        private string fORWARDERREPRESENTATIVEROLEField;

        private System.Nullable<int> fORWARDERSIGNREQUIREDField;

        private bool fORWARDERSIGNREQUIREDFieldSpecified;

        private DGHTINColumn[] t24RXXXXFORWARDERRNTRCField;

        private DateTimeTTNColumn[] t24RXXXXEXPIRESField;

        private string cUSTOMERIDField;

        private string cUSTOMERNAMEField;

        private string cUSTOMERROLEField;

        private string cUSTOMERINDEXField;

        private string cUSTOMERSTREETField;

        private string cUSTOMERCITYField;

        private string cUSTOMERCOUNTRYField;

        private string cUSTOMERCOUNTRYIDField;

        private string cUSTOMERAREAField;

        private string cUSTOMERPERSONNAMEField;

        private string cUSTOMERTELField;

        private string cUSTOMERMOBTELField;

        private string cUSTOMEREMAILField;

        private string cUSTOMERREPRESENTATIVEROLEField;

        private System.Nullable<int> cUSTOMERSIGNREQUIREDField;

        private bool cUSTOMERSIGNREQUIREDFieldSpecified;

        private DGHTINColumn[] t25RXXXXCUSTOMERRNTRCField;

        private DateTimeTTNColumn[] t25RXXXXEXPIRESField;

        private StrColumn[] t2RXXXXROLEField;

        private StrColumn[] t2RXXXXIDField;

        private StrColumn[] t2RXXXXNAMEField;

        private StrColumn[] t2RXXXXINDEXField;

        private StrColumn[] t2RXXXXSTREETField;

        private StrColumn[] t2RXXXXCITYField;

        private StrColumn[] t2RXXXXCOUNTRYField;

        private StrColumn[] t2RXXXXCOUNTRYIDField;

        private StrColumn[] t2RXXXXAREAField;

        private StrColumn[] t2RXXXXPERSONNAMEField;

        private StrColumn[] t2RXXXXTELField;

        private StrColumn[] t2RXXXXMOBTELField;

        private StrColumn[] t2RXXXXEMAILField;

        private IntNegativeColumn[] t2RXXXXREPRESENTATIVEROLEField;

        private IntNegativeColumn[] t21RXXXXIDField;

        private TinColumn[] t21RXXXXRNTRCField;

        private DateTimeTTNColumn[] t21RXXXXEXPIRESField;

        private string sECURITYCOMPANYIDField;

        private string sECURITYCOMPANYNAMEField;

        private string sECURITYCOMPANYROLEField;

        private string sECURITYCOMPANYPERSONNAMEField;

        private string lOADPOINTKATOTTGField;

        private string lOADPOINTNAMEField;

        private string lOADPOINTADDRESSField;

        private string lOADPOINTLATITUDEField;

        private string lOADPOINTLONGITUDEField;

        private string uNLOADPOINTKATOTTGField;

        private string uNLOADPOINTNAMEField;

        private string uNLOADPOINTADDRESSField;

        private string uNLOADPOINTLATITUDEField;

        private string uNLOADPOINTLONGITUDEField;

        private StrColumn[] t723RXXXXREFERENCEDDOCSTYPEField;

        private StrColumn[] t723RXXXXREFERENCEDDOCSIDField;

        private StrColumn[] t723RXXXXREFERENCEDDOCSNAMEField;

        private StrColumn[] t723RXXXXREFERENCEDDOCSDATEField;

        private StrColumn[] t723RXXXXREFERENCEDDOCSURLField;

        private StrColumn[] t723RXXXXREFERENCEDDOCSINTERNALURLField;

        private StrColumn[] t723RXXXXREFERENCEDDOCSTYPEVALUEField;

        private StrColumn[] t723RXXXXREFERENCEDDOCSSUBTYPEDICTField;

        private string[] t723RXXXXREFERENCEDDOCSSUBTYPEVALUEField;

        private StrColumn[] t290RXXXXREFERENCEDDOCSTYPEField;

        private StrColumn[] t290RXXXXREFERENCEDDOCSIDField;

        private StrColumn[] t290RXXXXREFERENCEDDOCSNAMEField;

        private StrColumn[] t290RXXXXREFERENCEDDOCSDATEField;

        private StrColumn[] t290RXXXXREFERENCEDDOCSURLField;

        private StrColumn[] t290RXXXXREFERENCEDDOCSINTERNALURLField;

        private StrColumn[] t290RXXXXREFERENCEDDOCSTYPEVALUEField;

        private StrColumn[] t290RXXXXREFERENCEDDOCSSUBTYPEDICTField;

        private string[] t290RXXXXREFERENCEDDOCSSUBTYPEVALUEField;

        private StrColumn[] t916RXXXXREFERENCEDDOCSTYPEField;

        private StrColumn[] t916RXXXXREFERENCEDDOCSIDField;

        private StrColumn[] t916RXXXXREFERENCEDDOCSNAMEField;

        private StrColumn[] t916RXXXXREFERENCEDDOCSDATEField;

        private StrColumn[] t916RXXXXREFERENCEDDOCSURLField;

        private StrColumn[] t916RXXXXREFERENCEDDOCSINTERNALURLField;

        private StrColumn[] t916RXXXXREFERENCEDDOCSTYPEVALUEField;

        private StrColumn[] t916RXXXXREFERENCEDDOCSSUBTYPEDICTField;

        private string[] t916RXXXXREFERENCEDDOCSSUBTYPEVALUEField;

        private StrColumn[] t3RXXXXREFERENCEDDOCSTYPEField;

        private StrColumn[] t3RXXXXREFERENCEDDOCSIDField;

        private StrColumn[] t3RXXXXREFERENCEDDOCSNAMEField;

        private StrColumn[] t3RXXXXREFERENCEDDOCSDATEField;

        private StrColumn[] t3RXXXXREFERENCEDDOCSURLField;

        private StrColumn[] t3RXXXXREFERENCEDDOCSINTERNALURLField;

        private StrColumn[] t3RXXXXREFERENCEDDOCSTYPEVALUEField;

        private StrColumn[] t3RXXXXREFERENCEDDOCSSUBTYPEDICTField;

        private string[] t3RXXXXREFERENCEDDOCSSUBTYPEVALUEField;

        private StrColumn[] t4RXXXXTYPEField;

        private Decimal2Column[] t4RXXXXMASSField;

        private DateTimeTTNColumn[] t4RXXXXCOMEField;

        private DateTimeTTNColumn[] t4RXXXXLEAVEField;

        private StrColumn[] t4RXXXXSTOPField;

        private StrColumn[] t4RXXXXCONSIGNEEPOSTField;

        private StrColumn[] t4RXXXXCONSIGNEEROLECODEField;

        private StrColumn[] t4RXXXXCONSIGNEENAMEField;

        private TinColumn[] t4RXXXXCONSIGNEERNTRCField;

        private DateTimeTTNColumn[] t4RXXXXCONSIGNEEEXPIRESField;

        private IntNegativeColumn[] t4RXXXXCONSIGNEEEREPRESENTATIVEROLEField;

        private StrColumn[] t4RXXXXDRIVERPOSTField;

        private StrColumn[] t4RXXXXDRIVERROLECODEField;

        private StrColumn[] t4RXXXXDRIVERNAMEField;

        private TinColumn[] t4RXXXXDRIVERRNTRCField;

        private DateTimeTTNColumn[] t4RXXXXDRIVEREXPIRESField;

        private IntNegativeColumn[] t4RXXXXDRIVERREPRESENTATIVEROLEField;

        private StrColumn[] t4RXXXXCARRIERPOSTField;

        private StrColumn[] t4RXXXXCARRIERROLECODEField;

        private StrColumn[] t4RXXXXCARRIERNAMEField;

        private TinColumn[] t4RXXXXCARRIERRNTRCField;

        private DateTimeTTNColumn[] t4RXXXXCARRIEREXPIRESField;

        private IntNegativeColumn[] t4RXXXXCARRIERREPRESENTATIVEROLEField;

        private StrColumn[] t4RXXXXFORWARDERPOSTField;

        private StrColumn[] t4RXXXXFORWARDERROLECODEField;

        private StrColumn[] t4RXXXXFORWARDERNAMEField;

        private TinColumn[] t4RXXXXFORWARDERRNTRCField;

        private DateTimeTTNColumn[] t4RXXXXFORWARDEREXPIRESField;

        private IntNegativeColumn[] t4RXXXXFORWARDERREPRESENTATIVEROLEField;

        private StrColumn[] t5RXXXXG1Field;

        private StrColumn[] t5RXXXXG2Field;

        private StrColumn[] t5RXXXXG3Field;

        private Decimal0Column[] t5RXXXXG4Field;

        private Decimal2Column[] t5RXXXXG5Field;

        private Decimal2Column[] t5RXXXXG6Field;

        private StrColumn[] t5RXXXXG7Field;

        private Decimal1Column[] t5RXXXXG9Field;

        private StrColumn[] t5RXXXXGCONCATField;

        private StrColumn[] t50RXXXXIDField;

        private StrColumn[] t50RXXXXUKTZEDField;

        private StrColumn[] t50RXXXXGDANGEROUSCODEField;

        private StrColumn[] t50RXXXXGDANGEROUSLEVELCODEField;

        private StrColumn[] t50RXXXXCONTEINERNUMField;

        private StrColumn[] t50RXXXXVENDOR_CODEField;

        private StrColumn[] t50RXXXXQUANTITYField;

        private StrColumn[] t50RXXXXURLField;

        private StrColumn[] t50RXXXXBASE_UOMField;

        private StrColumn[] t50RXXXXBUYER_CODEField;

        private StrColumn[] t50RXXXXPRICE_WITH_VATField;

        private StrColumn[] t50RXXXXSUM_WITHOUT_VATField;

        private StrColumn[] t50RXXXXRETURN_TAREField;

        private StrColumn[] t50RXXXXNET_WEIGHTField;

        private StrColumn[] t50RXXXXRTP_TYPEField;

        private StrColumn[] t50RXXXXRTP_NAMEField;

        private StrColumn[] t50RXXXXRTP_QUANTITYField;

        private StrColumn[] t50RXXXXSHIPPING_MARKSCONCATField;

        private StrColumn[] t50RXXXXCARGO_DOCSCONCATField;

        private StrColumn[] t51RXXXXIDField;

        private StrColumn[] t51RXXXXMARKINGField;

        private StrColumn[] t51RXXXXBARCODECONCATField;

        private StrColumn[] t511RXXXXIDField;

        private StrColumn[] t511RXXXXBARCODEField;

        private StrColumn[] t52RXXXXIDField;

        private StrColumn[] t52RXXXXG8Field;

        private StrColumn[] t52RXXXXG8DESCRIPTIONField;

        private string aUTOBRANDField;

        private string aUTOMODELField;

        private string aUTOCOLORField;

        private string aUTOIDField;

        private string aUTOTYPEField;

        private string aUTOTYPECODEField;

        private string aUTOMINTField;

        private string aUTOMAXTField;

        private string aUTOCOUNTRYField;

        private StrColumn[] t61RXXXXAUTOSEALField;

        private StrColumn[] t7RXXXXTRAILERTYPEField;

        private StrColumn[] t7RXXXXTRAILERTYPECODEXMLField;

        private StrColumn[] t7RXXXXTRAILERTYPECODEAPIField;

        private StrColumn[] t7RXXXXTRAILERTYPE2Field;

        private StrColumn[] t7RXXXXTRAILERBRANDField;

        private StrColumn[] t7RXXXXTRAILERMODELField;

        private StrColumn[] t7RXXXXTRAILERIDField;

        private StrColumn[] t7RXXXXTRAILERMINTField;

        private StrColumn[] t7RXXXXTRAILERMAXTField;

        private StrColumn[] t7RXXXXTRAILERCOUNTRYField;

        private StrColumn[] t7RXXXXTRAILERCONCATField;

        private StrColumn[] t71RXXXXIDField;

        private StrColumn[] t71RXXXXTRAILERSEALField;

        private StrColumn[] t8RXXXXCONTAINERTYPEField;

        private StrColumn[] t8RXXXXCONTAINERTYPECODEXMLField;

        private StrColumn[] t8RXXXXCONTAINERIDField;

        private StrColumn[] t8RXXXXCONTAINERMINTField;

        private StrColumn[] t8RXXXXCONTAINERMAXTField;

        private StrColumn[] t8RXXXXCONTAINERCONCATField;

        private StrColumn[] t81RXXXXIDField;

        private StrColumn[] t81RXXXXCONTAINERSEALField;

        private StrColumn[] t9RXXXXTEMPORARYOPERATIONNUMField;

        private StrColumn[] t9RXXXXTEMPORARYOPERATIONDESCRIPTIONField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSEKATOTTGField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSENAMEField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSEDESCRIPTIONField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSEIDField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSEORGNAMEField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSEINDEXField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSESTREETField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSECITYField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSECOUNTRYField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSECOUNTRYIDField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSEAREAField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSEPERSONNAMEField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSETELField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSEMOBTELField;

        private StrColumn[] t9RXXXXTEMPORARYWAREHOUSEEMAILField;

        private IntNegativeColumn[] t9RXXXXREPRESENTATIVEROLEField;

        private ChkColumn[] t9RXXXXTEMPORARYWAREHOUSESIGNREQUIREDField;

        private IntNegativeColumn[] t91RXXXXIDField;

        private TinColumn[] t91RXXXXTEMPORARYWAREHOUSERNTRCField;

        private DateTimeTTNColumn[] t91RXXXXTEMPORARYWAREHOUSEEXPIRESField;

        private string tRAFFICTYPEDESCRIPTIONField;

        private string tRAFFICTYPECODEField;

        private StrColumn[] t11RXXXXTYPECODEField;

        private StrColumn[] t11RXXXXIDField;

        private Base64Column[] t11RXXXXREMARKSField;

        private StrColumn[] t11RXXXXFILEIDField;

        private StrColumn[] t11RXXXXFILEURIIDField;

        private StrColumn[] t11RXXXXFILESIZEMEASUREField;

        private string sIGNTYPECODEField;

        private byte[] sIGNREMARKSField;

        private StrColumn[] t10RXXXXSIGNROLECODEField;

        private Base64Column[] t10RXXXXSIGNField;

        private StrColumn[] t10RXXXXSIGNNAMEField;

        private StrColumn[] t10RXXXXSIGNPOSITIONField;

        private StrColumn[] t10RXXXXSIGNRNTRCField;

        private DateTimeTTNColumn[] t10RXXXXSIGNRNTRCEXPIRESField;

        private IntNegativeColumn[] t10RXXXXSIGNREPRESENTATIVEROLEField;

        /// <remarks/>
        public DBody()
        {
            this.cONSIGNORROLEField = "CZ";
            this.cONSIGNEEROLEField = "CN";
            this.cARRIERROLEField = "CA";
            this.fORWARDERROLEField = "FW";
            this.cUSTOMERROLEField = "OB";
            this.sECURITYCOMPANYROLEField = "COP";
            this.tRAFFICTYPECODEField = "TRANSPORTATION_TYPE";
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string DOC_VERSION
        {
            get
            {
                return this.dOC_VERSIONField;
            }
            set
            {
                this.dOC_VERSIONField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string DOC_CODE
        {
            get
            {
                return this.dOC_CODEField;
            }
            set
            {
                this.dOC_CODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string DOC_TYPE
        {
            get
            {
                return this.dOC_TYPEField;
            }
            set
            {
                this.dOC_TYPEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string DOC_INTERNALURL
        {
            get
            {
                return this.dOC_INTERNALURLField;
            }
            set
            {
                this.dOC_INTERNALURLField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NUM
        {
            get
            {
                return this.nUMField;
            }
            set
            {
                this.nUMField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DOCDATE
        {
            get
            {
                return this.dOCDATEField;
            }
            set
            {
                this.dOCDATEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PLACE
        {
            get
            {
                return this.pLACEField;
            }
            set
            {
                this.pLACEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal GROSSMASS
        {
            get
            {
                return this.gROSSMASSField;
            }
            set
            {
                this.gROSSMASSField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal SUM
        {
            get
            {
                return this.sUMField;
            }
            set
            {
                this.sUMField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public decimal SEATSNUM
        {
            get
            {
                return this.sEATSNUMField;
            }
            set
            {
                this.sEATSNUMField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNORID
        {
            get
            {
                return this.cONSIGNORIDField;
            }
            set
            {
                this.cONSIGNORIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNORNAME
        {
            get
            {
                return this.cONSIGNORNAMEField;
            }
            set
            {
                this.cONSIGNORNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNORROLE
        {
            get
            {
                return this.cONSIGNORROLEField;
            }
            set
            {
                this.cONSIGNORROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CONSIGNORINDEX
        {
            get
            {
                return this.cONSIGNORINDEXField;
            }
            set
            {
                this.cONSIGNORINDEXField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNORSTREET
        {
            get
            {
                return this.cONSIGNORSTREETField;
            }
            set
            {
                this.cONSIGNORSTREETField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNORCITY
        {
            get
            {
                return this.cONSIGNORCITYField;
            }
            set
            {
                this.cONSIGNORCITYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNORCOUNTRY
        {
            get
            {
                return this.cONSIGNORCOUNTRYField;
            }
            set
            {
                this.cONSIGNORCOUNTRYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNORCOUNTRYID
        {
            get
            {
                return this.cONSIGNORCOUNTRYIDField;
            }
            set
            {
                this.cONSIGNORCOUNTRYIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CONSIGNORAREA
        {
            get
            {
                return this.cONSIGNORAREAField;
            }
            set
            {
                this.cONSIGNORAREAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CONSIGNORPERSONNAME
        {
            get
            {
                return this.cONSIGNORPERSONNAMEField;
            }
            set
            {
                this.cONSIGNORPERSONNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CONSIGNORTEL
        {
            get
            {
                return this.cONSIGNORTELField;
            }
            set
            {
                this.cONSIGNORTELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CONSIGNORMOBTEL
        {
            get
            {
                return this.cONSIGNORMOBTELField;
            }
            set
            {
                this.cONSIGNORMOBTELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CONSIGNOREMAIL
        {
            get
            {
                return this.cONSIGNOREMAILField;
            }
            set
            {
                this.cONSIGNOREMAILField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "nonNegativeInteger", IsNullable = true)]
        public string CONSIGNORREPRESENTATIVEROLE
        {
            get
            {
                return this.cONSIGNORREPRESENTATIVEROLEField;
            }
            set
            {
                this.cONSIGNORREPRESENTATIVEROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public System.Nullable<int> CONSIGNORSIGNREQUIRED
        {
            get
            {
                return this.cONSIGNORSIGNREQUIREDField;
            }
            set
            {
                this.cONSIGNORSIGNREQUIREDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CONSIGNORSIGNREQUIREDSpecified
        {
            get
            {
                return this.cONSIGNORSIGNREQUIREDFieldSpecified;
            }
            set
            {
                this.cONSIGNORSIGNREQUIREDFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T22RXXXXCONSIGNORRNTRC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DGHTINColumn[] T22RXXXXCONSIGNORRNTRC
        {
            get
            {
                return this.t22RXXXXCONSIGNORRNTRCField;
            }
            set
            {
                this.t22RXXXXCONSIGNORRNTRCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T22RXXXXEXPIRES", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTimeTTNColumn[] T22RXXXXEXPIRES
        {
            get
            {
                return this.t22RXXXXEXPIRESField;
            }
            set
            {
                this.t22RXXXXEXPIRESField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNEEID
        {
            get
            {
                return this.cONSIGNEEIDField;
            }
            set
            {
                this.cONSIGNEEIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNEENAME
        {
            get
            {
                return this.cONSIGNEENAMEField;
            }
            set
            {
                this.cONSIGNEENAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNEEROLE
        {
            get
            {
                return this.cONSIGNEEROLEField;
            }
            set
            {
                this.cONSIGNEEROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CONSIGNEEINDEX
        {
            get
            {
                return this.cONSIGNEEINDEXField;
            }
            set
            {
                this.cONSIGNEEINDEXField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNEESTREET
        {
            get
            {
                return this.cONSIGNEESTREETField;
            }
            set
            {
                this.cONSIGNEESTREETField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNEECITY
        {
            get
            {
                return this.cONSIGNEECITYField;
            }
            set
            {
                this.cONSIGNEECITYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNEECOUNTRY
        {
            get
            {
                return this.cONSIGNEECOUNTRYField;
            }
            set
            {
                this.cONSIGNEECOUNTRYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONSIGNEECOUNTRYID
        {
            get
            {
                return this.cONSIGNEECOUNTRYIDField;
            }
            set
            {
                this.cONSIGNEECOUNTRYIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CONSIGNEEAREA
        {
            get
            {
                return this.cONSIGNEEAREAField;
            }
            set
            {
                this.cONSIGNEEAREAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CONSIGNEEPERSONNAME
        {
            get
            {
                return this.cONSIGNEEPERSONNAMEField;
            }
            set
            {
                this.cONSIGNEEPERSONNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CONSIGNEETEL
        {
            get
            {
                return this.cONSIGNEETELField;
            }
            set
            {
                this.cONSIGNEETELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CONSIGNEEMOBTEL
        {
            get
            {
                return this.cONSIGNEEMOBTELField;
            }
            set
            {
                this.cONSIGNEEMOBTELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CONSIGNEEEMAIL
        {
            get
            {
                return this.cONSIGNEEEMAILField;
            }
            set
            {
                this.cONSIGNEEEMAILField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "nonNegativeInteger", IsNullable = true)]
        public string CONSIGNEEREPRESENTATIVEROLE
        {
            get
            {
                return this.cONSIGNEEREPRESENTATIVEROLEField;
            }
            set
            {
                this.cONSIGNEEREPRESENTATIVEROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public System.Nullable<int> CONSIGNEESIGNREQUIRED
        {
            get
            {
                return this.cONSIGNEESIGNREQUIREDField;
            }
            set
            {
                this.cONSIGNEESIGNREQUIREDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CONSIGNEESIGNREQUIREDSpecified
        {
            get
            {
                return this.cONSIGNEESIGNREQUIREDFieldSpecified;
            }
            set
            {
                this.cONSIGNEESIGNREQUIREDFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T23RXXXXCONSIGNEERNTRC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DGHTINColumn[] T23RXXXXCONSIGNEERNTRC
        {
            get
            {
                return this.t23RXXXXCONSIGNEERNTRCField;
            }
            set
            {
                this.t23RXXXXCONSIGNEERNTRCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T23RXXXXEXPIRES", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTimeTTNColumn[] T23RXXXXEXPIRES
        {
            get
            {
                return this.t23RXXXXEXPIRESField;
            }
            set
            {
                this.t23RXXXXEXPIRESField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERID
        {
            get
            {
                return this.cARRIERIDField;
            }
            set
            {
                this.cARRIERIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERNAME
        {
            get
            {
                return this.cARRIERNAMEField;
            }
            set
            {
                this.cARRIERNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERROLE
        {
            get
            {
                return this.cARRIERROLEField;
            }
            set
            {
                this.cARRIERROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CARRIERINDEX
        {
            get
            {
                return this.cARRIERINDEXField;
            }
            set
            {
                this.cARRIERINDEXField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERSTREET
        {
            get
            {
                return this.cARRIERSTREETField;
            }
            set
            {
                this.cARRIERSTREETField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERCITY
        {
            get
            {
                return this.cARRIERCITYField;
            }
            set
            {
                this.cARRIERCITYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERCOUNTRY
        {
            get
            {
                return this.cARRIERCOUNTRYField;
            }
            set
            {
                this.cARRIERCOUNTRYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CARRIERCOUNTRYID
        {
            get
            {
                return this.cARRIERCOUNTRYIDField;
            }
            set
            {
                this.cARRIERCOUNTRYIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CARRIERAREA
        {
            get
            {
                return this.cARRIERAREAField;
            }
            set
            {
                this.cARRIERAREAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "nonNegativeInteger", IsNullable = true)]
        public string CARRIERREPRESENTATIVEROLE
        {
            get
            {
                return this.cARRIERREPRESENTATIVEROLEField;
            }
            set
            {
                this.cARRIERREPRESENTATIVEROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public System.Nullable<int> CARRIERSIGNREQUIRED
        {
            get
            {
                return this.cARRIERSIGNREQUIREDField;
            }
            set
            {
                this.cARRIERSIGNREQUIREDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CARRIERSIGNREQUIREDSpecified
        {
            get
            {
                return this.cARRIERSIGNREQUIREDFieldSpecified;
            }
            set
            {
                this.cARRIERSIGNREQUIREDFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DRIVERNAME
        {
            get
            {
                return this.dRIVERNAMEField;
            }
            set
            {
                this.dRIVERNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string DRIVERTEL
        {
            get
            {
                return this.dRIVERTELField;
            }
            set
            {
                this.dRIVERTELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string DRIVERMOBTEL
        {
            get
            {
                return this.dRIVERMOBTELField;
            }
            set
            {
                this.dRIVERMOBTELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string DRIVEREMAIL
        {
            get
            {
                return this.dRIVEREMAILField;
            }
            set
            {
                this.dRIVEREMAILField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DRIVERID
        {
            get
            {
                return this.dRIVERIDField;
            }
            set
            {
                this.dRIVERIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DRIVERNUMCERT
        {
            get
            {
                return this.dRIVERNUMCERTField;
            }
            set
            {
                this.dRIVERNUMCERTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string DRIVERCERTEXPIRES
        {
            get
            {
                return this.dRIVERCERTEXPIRESField;
            }
            set
            {
                this.dRIVERCERTEXPIRESField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string FORWARDERID
        {
            get
            {
                return this.fORWARDERIDField;
            }
            set
            {
                this.fORWARDERIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string FORWARDERNAME
        {
            get
            {
                return this.fORWARDERNAMEField;
            }
            set
            {
                this.fORWARDERNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string FORWARDERROLE
        {
            get
            {
                return this.fORWARDERROLEField;
            }
            set
            {
                this.fORWARDERROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string FORWARDERINDEX
        {
            get
            {
                return this.fORWARDERINDEXField;
            }
            set
            {
                this.fORWARDERINDEXField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string FORWARDERSTREET
        {
            get
            {
                return this.fORWARDERSTREETField;
            }
            set
            {
                this.fORWARDERSTREETField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string FORWARDERCITY
        {
            get
            {
                return this.fORWARDERCITYField;
            }
            set
            {
                this.fORWARDERCITYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string FORWARDERCOUNTRY
        {
            get
            {
                return this.fORWARDERCOUNTRYField;
            }
            set
            {
                this.fORWARDERCOUNTRYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string FORWARDERCOUNTRYID
        {
            get
            {
                return this.fORWARDERCOUNTRYIDField;
            }
            set
            {
                this.fORWARDERCOUNTRYIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string FORWARDERAREA
        {
            get
            {
                return this.fORWARDERAREAField;
            }
            set
            {
                this.fORWARDERAREAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string FORWARDERPERSONNAME
        {
            get
            {
                return this.fORWARDERPERSONNAMEField;
            }
            set
            {
                this.fORWARDERPERSONNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string FORWARDERTEL
        {
            get
            {
                return this.fORWARDERTELField;
            }
            set
            {
                this.fORWARDERTELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string FORWARDERMOBTEL
        {
            get
            {
                return this.fORWARDERMOBTELField;
            }
            set
            {
                this.fORWARDERMOBTELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string FORWARDEREMAIL
        {
            get
            {
                return this.fORWARDEREMAILField;
            }
            set
            {
                this.fORWARDEREMAILField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "nonNegativeInteger", IsNullable = true)]
        public string FORWARDERREPRESENTATIVEROLE
        {
            get
            {
                return this.fORWARDERREPRESENTATIVEROLEField;
            }
            set
            {
                this.fORWARDERREPRESENTATIVEROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public System.Nullable<int> FORWARDERSIGNREQUIRED
        {
            get
            {
                return this.fORWARDERSIGNREQUIREDField;
            }
            set
            {
                this.fORWARDERSIGNREQUIREDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FORWARDERSIGNREQUIREDSpecified
        {
            get
            {
                return this.fORWARDERSIGNREQUIREDFieldSpecified;
            }
            set
            {
                this.fORWARDERSIGNREQUIREDFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T24RXXXXFORWARDERRNTRC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DGHTINColumn[] T24RXXXXFORWARDERRNTRC
        {
            get
            {
                return this.t24RXXXXFORWARDERRNTRCField;
            }
            set
            {
                this.t24RXXXXFORWARDERRNTRCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T24RXXXXEXPIRES", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTimeTTNColumn[] T24RXXXXEXPIRES
        {
            get
            {
                return this.t24RXXXXEXPIRESField;
            }
            set
            {
                this.t24RXXXXEXPIRESField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUSTOMERID
        {
            get
            {
                return this.cUSTOMERIDField;
            }
            set
            {
                this.cUSTOMERIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUSTOMERNAME
        {
            get
            {
                return this.cUSTOMERNAMEField;
            }
            set
            {
                this.cUSTOMERNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUSTOMERROLE
        {
            get
            {
                return this.cUSTOMERROLEField;
            }
            set
            {
                this.cUSTOMERROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CUSTOMERINDEX
        {
            get
            {
                return this.cUSTOMERINDEXField;
            }
            set
            {
                this.cUSTOMERINDEXField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUSTOMERSTREET
        {
            get
            {
                return this.cUSTOMERSTREETField;
            }
            set
            {
                this.cUSTOMERSTREETField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUSTOMERCITY
        {
            get
            {
                return this.cUSTOMERCITYField;
            }
            set
            {
                this.cUSTOMERCITYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUSTOMERCOUNTRY
        {
            get
            {
                return this.cUSTOMERCOUNTRYField;
            }
            set
            {
                this.cUSTOMERCOUNTRYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUSTOMERCOUNTRYID
        {
            get
            {
                return this.cUSTOMERCOUNTRYIDField;
            }
            set
            {
                this.cUSTOMERCOUNTRYIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CUSTOMERAREA
        {
            get
            {
                return this.cUSTOMERAREAField;
            }
            set
            {
                this.cUSTOMERAREAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CUSTOMERPERSONNAME
        {
            get
            {
                return this.cUSTOMERPERSONNAMEField;
            }
            set
            {
                this.cUSTOMERPERSONNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CUSTOMERTEL
        {
            get
            {
                return this.cUSTOMERTELField;
            }
            set
            {
                this.cUSTOMERTELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CUSTOMERMOBTEL
        {
            get
            {
                return this.cUSTOMERMOBTELField;
            }
            set
            {
                this.cUSTOMERMOBTELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string CUSTOMEREMAIL
        {
            get
            {
                return this.cUSTOMEREMAILField;
            }
            set
            {
                this.cUSTOMEREMAILField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "nonNegativeInteger", IsNullable = true)]
        public string CUSTOMERREPRESENTATIVEROLE
        {
            get
            {
                return this.cUSTOMERREPRESENTATIVEROLEField;
            }
            set
            {
                this.cUSTOMERREPRESENTATIVEROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public System.Nullable<int> CUSTOMERSIGNREQUIRED
        {
            get
            {
                return this.cUSTOMERSIGNREQUIREDField;
            }
            set
            {
                this.cUSTOMERSIGNREQUIREDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CUSTOMERSIGNREQUIREDSpecified
        {
            get
            {
                return this.cUSTOMERSIGNREQUIREDFieldSpecified;
            }
            set
            {
                this.cUSTOMERSIGNREQUIREDFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T25RXXXXCUSTOMERRNTRC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DGHTINColumn[] T25RXXXXCUSTOMERRNTRC
        {
            get
            {
                return this.t25RXXXXCUSTOMERRNTRCField;
            }
            set
            {
                this.t25RXXXXCUSTOMERRNTRCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T25RXXXXEXPIRES", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTimeTTNColumn[] T25RXXXXEXPIRES
        {
            get
            {
                return this.t25RXXXXEXPIRESField;
            }
            set
            {
                this.t25RXXXXEXPIRESField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXROLE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T2RXXXXROLE
        {
            get
            {
                return this.t2RXXXXROLEField;
            }
            set
            {
                this.t2RXXXXROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T2RXXXXID
        {
            get
            {
                return this.t2RXXXXIDField;
            }
            set
            {
                this.t2RXXXXIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T2RXXXXNAME
        {
            get
            {
                return this.t2RXXXXNAMEField;
            }
            set
            {
                this.t2RXXXXNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXINDEX", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T2RXXXXINDEX
        {
            get
            {
                return this.t2RXXXXINDEXField;
            }
            set
            {
                this.t2RXXXXINDEXField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXSTREET", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T2RXXXXSTREET
        {
            get
            {
                return this.t2RXXXXSTREETField;
            }
            set
            {
                this.t2RXXXXSTREETField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXCITY", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T2RXXXXCITY
        {
            get
            {
                return this.t2RXXXXCITYField;
            }
            set
            {
                this.t2RXXXXCITYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXCOUNTRY", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T2RXXXXCOUNTRY
        {
            get
            {
                return this.t2RXXXXCOUNTRYField;
            }
            set
            {
                this.t2RXXXXCOUNTRYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXCOUNTRYID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T2RXXXXCOUNTRYID
        {
            get
            {
                return this.t2RXXXXCOUNTRYIDField;
            }
            set
            {
                this.t2RXXXXCOUNTRYIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXAREA", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T2RXXXXAREA
        {
            get
            {
                return this.t2RXXXXAREAField;
            }
            set
            {
                this.t2RXXXXAREAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXPERSONNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T2RXXXXPERSONNAME
        {
            get
            {
                return this.t2RXXXXPERSONNAMEField;
            }
            set
            {
                this.t2RXXXXPERSONNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXTEL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T2RXXXXTEL
        {
            get
            {
                return this.t2RXXXXTELField;
            }
            set
            {
                this.t2RXXXXTELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXMOBTEL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T2RXXXXMOBTEL
        {
            get
            {
                return this.t2RXXXXMOBTELField;
            }
            set
            {
                this.t2RXXXXMOBTELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXEMAIL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T2RXXXXEMAIL
        {
            get
            {
                return this.t2RXXXXEMAILField;
            }
            set
            {
                this.t2RXXXXEMAILField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T2RXXXXREPRESENTATIVEROLE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public IntNegativeColumn[] T2RXXXXREPRESENTATIVEROLE
        {
            get
            {
                return this.t2RXXXXREPRESENTATIVEROLEField;
            }
            set
            {
                this.t2RXXXXREPRESENTATIVEROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T21RXXXXID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public IntNegativeColumn[] T21RXXXXID
        {
            get
            {
                return this.t21RXXXXIDField;
            }
            set
            {
                this.t21RXXXXIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T21RXXXXRNTRC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public TinColumn[] T21RXXXXRNTRC
        {
            get
            {
                return this.t21RXXXXRNTRCField;
            }
            set
            {
                this.t21RXXXXRNTRCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T21RXXXXEXPIRES", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTimeTTNColumn[] T21RXXXXEXPIRES
        {
            get
            {
                return this.t21RXXXXEXPIRESField;
            }
            set
            {
                this.t21RXXXXEXPIRESField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string SECURITYCOMPANYID
        {
            get
            {
                return this.sECURITYCOMPANYIDField;
            }
            set
            {
                this.sECURITYCOMPANYIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string SECURITYCOMPANYNAME
        {
            get
            {
                return this.sECURITYCOMPANYNAMEField;
            }
            set
            {
                this.sECURITYCOMPANYNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string SECURITYCOMPANYROLE
        {
            get
            {
                return this.sECURITYCOMPANYROLEField;
            }
            set
            {
                this.sECURITYCOMPANYROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string SECURITYCOMPANYPERSONNAME
        {
            get
            {
                return this.sECURITYCOMPANYPERSONNAMEField;
            }
            set
            {
                this.sECURITYCOMPANYPERSONNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOADPOINTKATOTTG
        {
            get
            {
                return this.lOADPOINTKATOTTGField;
            }
            set
            {
                this.lOADPOINTKATOTTGField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOADPOINTNAME
        {
            get
            {
                return this.lOADPOINTNAMEField;
            }
            set
            {
                this.lOADPOINTNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LOADPOINTADDRESS
        {
            get
            {
                return this.lOADPOINTADDRESSField;
            }
            set
            {
                this.lOADPOINTADDRESSField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string LOADPOINTLATITUDE
        {
            get
            {
                return this.lOADPOINTLATITUDEField;
            }
            set
            {
                this.lOADPOINTLATITUDEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string LOADPOINTLONGITUDE
        {
            get
            {
                return this.lOADPOINTLONGITUDEField;
            }
            set
            {
                this.lOADPOINTLONGITUDEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UNLOADPOINTKATOTTG
        {
            get
            {
                return this.uNLOADPOINTKATOTTGField;
            }
            set
            {
                this.uNLOADPOINTKATOTTGField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UNLOADPOINTNAME
        {
            get
            {
                return this.uNLOADPOINTNAMEField;
            }
            set
            {
                this.uNLOADPOINTNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string UNLOADPOINTADDRESS
        {
            get
            {
                return this.uNLOADPOINTADDRESSField;
            }
            set
            {
                this.uNLOADPOINTADDRESSField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string UNLOADPOINTLATITUDE
        {
            get
            {
                return this.uNLOADPOINTLATITUDEField;
            }
            set
            {
                this.uNLOADPOINTLATITUDEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string UNLOADPOINTLONGITUDE
        {
            get
            {
                return this.uNLOADPOINTLONGITUDEField;
            }
            set
            {
                this.uNLOADPOINTLONGITUDEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T723RXXXXREFERENCEDDOCSTYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T723RXXXXREFERENCEDDOCSTYPE
        {
            get
            {
                return this.t723RXXXXREFERENCEDDOCSTYPEField;
            }
            set
            {
                this.t723RXXXXREFERENCEDDOCSTYPEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T723RXXXXREFERENCEDDOCSID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T723RXXXXREFERENCEDDOCSID
        {
            get
            {
                return this.t723RXXXXREFERENCEDDOCSIDField;
            }
            set
            {
                this.t723RXXXXREFERENCEDDOCSIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T723RXXXXREFERENCEDDOCSNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T723RXXXXREFERENCEDDOCSNAME
        {
            get
            {
                return this.t723RXXXXREFERENCEDDOCSNAMEField;
            }
            set
            {
                this.t723RXXXXREFERENCEDDOCSNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T723RXXXXREFERENCEDDOCSDATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T723RXXXXREFERENCEDDOCSDATE
        {
            get
            {
                return this.t723RXXXXREFERENCEDDOCSDATEField;
            }
            set
            {
                this.t723RXXXXREFERENCEDDOCSDATEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T723RXXXXREFERENCEDDOCSURL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T723RXXXXREFERENCEDDOCSURL
        {
            get
            {
                return this.t723RXXXXREFERENCEDDOCSURLField;
            }
            set
            {
                this.t723RXXXXREFERENCEDDOCSURLField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T723RXXXXREFERENCEDDOCSINTERNALURL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T723RXXXXREFERENCEDDOCSINTERNALURL
        {
            get
            {
                return this.t723RXXXXREFERENCEDDOCSINTERNALURLField;
            }
            set
            {
                this.t723RXXXXREFERENCEDDOCSINTERNALURLField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T723RXXXXREFERENCEDDOCSTYPEVALUE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T723RXXXXREFERENCEDDOCSTYPEVALUE
        {
            get
            {
                return this.t723RXXXXREFERENCEDDOCSTYPEVALUEField;
            }
            set
            {
                this.t723RXXXXREFERENCEDDOCSTYPEVALUEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T723RXXXXREFERENCEDDOCSSUBTYPEDICT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T723RXXXXREFERENCEDDOCSSUBTYPEDICT
        {
            get
            {
                return this.t723RXXXXREFERENCEDDOCSSUBTYPEDICTField;
            }
            set
            {
                this.t723RXXXXREFERENCEDDOCSSUBTYPEDICTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T723RXXXXREFERENCEDDOCSSUBTYPEVALUE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "nonNegativeInteger", IsNullable = true)]
        public string[] T723RXXXXREFERENCEDDOCSSUBTYPEVALUE
        {
            get
            {
                return this.t723RXXXXREFERENCEDDOCSSUBTYPEVALUEField;
            }
            set
            {
                this.t723RXXXXREFERENCEDDOCSSUBTYPEVALUEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T290RXXXXREFERENCEDDOCSTYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T290RXXXXREFERENCEDDOCSTYPE
        {
            get
            {
                return this.t290RXXXXREFERENCEDDOCSTYPEField;
            }
            set
            {
                this.t290RXXXXREFERENCEDDOCSTYPEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T290RXXXXREFERENCEDDOCSID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T290RXXXXREFERENCEDDOCSID
        {
            get
            {
                return this.t290RXXXXREFERENCEDDOCSIDField;
            }
            set
            {
                this.t290RXXXXREFERENCEDDOCSIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T290RXXXXREFERENCEDDOCSNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T290RXXXXREFERENCEDDOCSNAME
        {
            get
            {
                return this.t290RXXXXREFERENCEDDOCSNAMEField;
            }
            set
            {
                this.t290RXXXXREFERENCEDDOCSNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T290RXXXXREFERENCEDDOCSDATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T290RXXXXREFERENCEDDOCSDATE
        {
            get
            {
                return this.t290RXXXXREFERENCEDDOCSDATEField;
            }
            set
            {
                this.t290RXXXXREFERENCEDDOCSDATEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T290RXXXXREFERENCEDDOCSURL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T290RXXXXREFERENCEDDOCSURL
        {
            get
            {
                return this.t290RXXXXREFERENCEDDOCSURLField;
            }
            set
            {
                this.t290RXXXXREFERENCEDDOCSURLField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T290RXXXXREFERENCEDDOCSINTERNALURL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T290RXXXXREFERENCEDDOCSINTERNALURL
        {
            get
            {
                return this.t290RXXXXREFERENCEDDOCSINTERNALURLField;
            }
            set
            {
                this.t290RXXXXREFERENCEDDOCSINTERNALURLField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T290RXXXXREFERENCEDDOCSTYPEVALUE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T290RXXXXREFERENCEDDOCSTYPEVALUE
        {
            get
            {
                return this.t290RXXXXREFERENCEDDOCSTYPEVALUEField;
            }
            set
            {
                this.t290RXXXXREFERENCEDDOCSTYPEVALUEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T290RXXXXREFERENCEDDOCSSUBTYPEDICT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T290RXXXXREFERENCEDDOCSSUBTYPEDICT
        {
            get
            {
                return this.t290RXXXXREFERENCEDDOCSSUBTYPEDICTField;
            }
            set
            {
                this.t290RXXXXREFERENCEDDOCSSUBTYPEDICTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T290RXXXXREFERENCEDDOCSSUBTYPEVALUE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "nonNegativeInteger", IsNullable = true)]
        public string[] T290RXXXXREFERENCEDDOCSSUBTYPEVALUE
        {
            get
            {
                return this.t290RXXXXREFERENCEDDOCSSUBTYPEVALUEField;
            }
            set
            {
                this.t290RXXXXREFERENCEDDOCSSUBTYPEVALUEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T916RXXXXREFERENCEDDOCSTYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T916RXXXXREFERENCEDDOCSTYPE
        {
            get
            {
                return this.t916RXXXXREFERENCEDDOCSTYPEField;
            }
            set
            {
                this.t916RXXXXREFERENCEDDOCSTYPEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T916RXXXXREFERENCEDDOCSID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T916RXXXXREFERENCEDDOCSID
        {
            get
            {
                return this.t916RXXXXREFERENCEDDOCSIDField;
            }
            set
            {
                this.t916RXXXXREFERENCEDDOCSIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T916RXXXXREFERENCEDDOCSNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T916RXXXXREFERENCEDDOCSNAME
        {
            get
            {
                return this.t916RXXXXREFERENCEDDOCSNAMEField;
            }
            set
            {
                this.t916RXXXXREFERENCEDDOCSNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T916RXXXXREFERENCEDDOCSDATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T916RXXXXREFERENCEDDOCSDATE
        {
            get
            {
                return this.t916RXXXXREFERENCEDDOCSDATEField;
            }
            set
            {
                this.t916RXXXXREFERENCEDDOCSDATEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T916RXXXXREFERENCEDDOCSURL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T916RXXXXREFERENCEDDOCSURL
        {
            get
            {
                return this.t916RXXXXREFERENCEDDOCSURLField;
            }
            set
            {
                this.t916RXXXXREFERENCEDDOCSURLField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T916RXXXXREFERENCEDDOCSINTERNALURL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T916RXXXXREFERENCEDDOCSINTERNALURL
        {
            get
            {
                return this.t916RXXXXREFERENCEDDOCSINTERNALURLField;
            }
            set
            {
                this.t916RXXXXREFERENCEDDOCSINTERNALURLField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T916RXXXXREFERENCEDDOCSTYPEVALUE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T916RXXXXREFERENCEDDOCSTYPEVALUE
        {
            get
            {
                return this.t916RXXXXREFERENCEDDOCSTYPEVALUEField;
            }
            set
            {
                this.t916RXXXXREFERENCEDDOCSTYPEVALUEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T916RXXXXREFERENCEDDOCSSUBTYPEDICT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T916RXXXXREFERENCEDDOCSSUBTYPEDICT
        {
            get
            {
                return this.t916RXXXXREFERENCEDDOCSSUBTYPEDICTField;
            }
            set
            {
                this.t916RXXXXREFERENCEDDOCSSUBTYPEDICTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T916RXXXXREFERENCEDDOCSSUBTYPEVALUE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "nonNegativeInteger", IsNullable = true)]
        public string[] T916RXXXXREFERENCEDDOCSSUBTYPEVALUE
        {
            get
            {
                return this.t916RXXXXREFERENCEDDOCSSUBTYPEVALUEField;
            }
            set
            {
                this.t916RXXXXREFERENCEDDOCSSUBTYPEVALUEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T3RXXXXREFERENCEDDOCSTYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T3RXXXXREFERENCEDDOCSTYPE
        {
            get
            {
                return this.t3RXXXXREFERENCEDDOCSTYPEField;
            }
            set
            {
                this.t3RXXXXREFERENCEDDOCSTYPEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T3RXXXXREFERENCEDDOCSID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T3RXXXXREFERENCEDDOCSID
        {
            get
            {
                return this.t3RXXXXREFERENCEDDOCSIDField;
            }
            set
            {
                this.t3RXXXXREFERENCEDDOCSIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T3RXXXXREFERENCEDDOCSNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T3RXXXXREFERENCEDDOCSNAME
        {
            get
            {
                return this.t3RXXXXREFERENCEDDOCSNAMEField;
            }
            set
            {
                this.t3RXXXXREFERENCEDDOCSNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T3RXXXXREFERENCEDDOCSDATE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T3RXXXXREFERENCEDDOCSDATE
        {
            get
            {
                return this.t3RXXXXREFERENCEDDOCSDATEField;
            }
            set
            {
                this.t3RXXXXREFERENCEDDOCSDATEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T3RXXXXREFERENCEDDOCSURL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T3RXXXXREFERENCEDDOCSURL
        {
            get
            {
                return this.t3RXXXXREFERENCEDDOCSURLField;
            }
            set
            {
                this.t3RXXXXREFERENCEDDOCSURLField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T3RXXXXREFERENCEDDOCSINTERNALURL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T3RXXXXREFERENCEDDOCSINTERNALURL
        {
            get
            {
                return this.t3RXXXXREFERENCEDDOCSINTERNALURLField;
            }
            set
            {
                this.t3RXXXXREFERENCEDDOCSINTERNALURLField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T3RXXXXREFERENCEDDOCSTYPEVALUE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T3RXXXXREFERENCEDDOCSTYPEVALUE
        {
            get
            {
                return this.t3RXXXXREFERENCEDDOCSTYPEVALUEField;
            }
            set
            {
                this.t3RXXXXREFERENCEDDOCSTYPEVALUEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T3RXXXXREFERENCEDDOCSSUBTYPEDICT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T3RXXXXREFERENCEDDOCSSUBTYPEDICT
        {
            get
            {
                return this.t3RXXXXREFERENCEDDOCSSUBTYPEDICTField;
            }
            set
            {
                this.t3RXXXXREFERENCEDDOCSSUBTYPEDICTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T3RXXXXREFERENCEDDOCSSUBTYPEVALUE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "nonNegativeInteger", IsNullable = true)]
        public string[] T3RXXXXREFERENCEDDOCSSUBTYPEVALUE
        {
            get
            {
                return this.t3RXXXXREFERENCEDDOCSSUBTYPEVALUEField;
            }
            set
            {
                this.t3RXXXXREFERENCEDDOCSSUBTYPEVALUEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXTYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXTYPE
        {
            get
            {
                return this.t4RXXXXTYPEField;
            }
            set
            {
                this.t4RXXXXTYPEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXMASS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public Decimal2Column[] T4RXXXXMASS
        {
            get
            {
                return this.t4RXXXXMASSField;
            }
            set
            {
                this.t4RXXXXMASSField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXCOME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTimeTTNColumn[] T4RXXXXCOME
        {
            get
            {
                return this.t4RXXXXCOMEField;
            }
            set
            {
                this.t4RXXXXCOMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXLEAVE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTimeTTNColumn[] T4RXXXXLEAVE
        {
            get
            {
                return this.t4RXXXXLEAVEField;
            }
            set
            {
                this.t4RXXXXLEAVEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXSTOP", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXSTOP
        {
            get
            {
                return this.t4RXXXXSTOPField;
            }
            set
            {
                this.t4RXXXXSTOPField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXCONSIGNEEPOST", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXCONSIGNEEPOST
        {
            get
            {
                return this.t4RXXXXCONSIGNEEPOSTField;
            }
            set
            {
                this.t4RXXXXCONSIGNEEPOSTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXCONSIGNEEROLECODE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXCONSIGNEEROLECODE
        {
            get
            {
                return this.t4RXXXXCONSIGNEEROLECODEField;
            }
            set
            {
                this.t4RXXXXCONSIGNEEROLECODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXCONSIGNEENAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXCONSIGNEENAME
        {
            get
            {
                return this.t4RXXXXCONSIGNEENAMEField;
            }
            set
            {
                this.t4RXXXXCONSIGNEENAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXCONSIGNEERNTRC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public TinColumn[] T4RXXXXCONSIGNEERNTRC
        {
            get
            {
                return this.t4RXXXXCONSIGNEERNTRCField;
            }
            set
            {
                this.t4RXXXXCONSIGNEERNTRCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXCONSIGNEEEXPIRES", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTimeTTNColumn[] T4RXXXXCONSIGNEEEXPIRES
        {
            get
            {
                return this.t4RXXXXCONSIGNEEEXPIRESField;
            }
            set
            {
                this.t4RXXXXCONSIGNEEEXPIRESField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXCONSIGNEEEREPRESENTATIVEROLE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public IntNegativeColumn[] T4RXXXXCONSIGNEEEREPRESENTATIVEROLE
        {
            get
            {
                return this.t4RXXXXCONSIGNEEEREPRESENTATIVEROLEField;
            }
            set
            {
                this.t4RXXXXCONSIGNEEEREPRESENTATIVEROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXDRIVERPOST", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXDRIVERPOST
        {
            get
            {
                return this.t4RXXXXDRIVERPOSTField;
            }
            set
            {
                this.t4RXXXXDRIVERPOSTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXDRIVERROLECODE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXDRIVERROLECODE
        {
            get
            {
                return this.t4RXXXXDRIVERROLECODEField;
            }
            set
            {
                this.t4RXXXXDRIVERROLECODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXDRIVERNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXDRIVERNAME
        {
            get
            {
                return this.t4RXXXXDRIVERNAMEField;
            }
            set
            {
                this.t4RXXXXDRIVERNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXDRIVERRNTRC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public TinColumn[] T4RXXXXDRIVERRNTRC
        {
            get
            {
                return this.t4RXXXXDRIVERRNTRCField;
            }
            set
            {
                this.t4RXXXXDRIVERRNTRCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXDRIVEREXPIRES", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTimeTTNColumn[] T4RXXXXDRIVEREXPIRES
        {
            get
            {
                return this.t4RXXXXDRIVEREXPIRESField;
            }
            set
            {
                this.t4RXXXXDRIVEREXPIRESField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXDRIVERREPRESENTATIVEROLE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public IntNegativeColumn[] T4RXXXXDRIVERREPRESENTATIVEROLE
        {
            get
            {
                return this.t4RXXXXDRIVERREPRESENTATIVEROLEField;
            }
            set
            {
                this.t4RXXXXDRIVERREPRESENTATIVEROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXCARRIERPOST", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXCARRIERPOST
        {
            get
            {
                return this.t4RXXXXCARRIERPOSTField;
            }
            set
            {
                this.t4RXXXXCARRIERPOSTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXCARRIERROLECODE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXCARRIERROLECODE
        {
            get
            {
                return this.t4RXXXXCARRIERROLECODEField;
            }
            set
            {
                this.t4RXXXXCARRIERROLECODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXCARRIERNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXCARRIERNAME
        {
            get
            {
                return this.t4RXXXXCARRIERNAMEField;
            }
            set
            {
                this.t4RXXXXCARRIERNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXCARRIERRNTRC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public TinColumn[] T4RXXXXCARRIERRNTRC
        {
            get
            {
                return this.t4RXXXXCARRIERRNTRCField;
            }
            set
            {
                this.t4RXXXXCARRIERRNTRCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXCARRIEREXPIRES", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTimeTTNColumn[] T4RXXXXCARRIEREXPIRES
        {
            get
            {
                return this.t4RXXXXCARRIEREXPIRESField;
            }
            set
            {
                this.t4RXXXXCARRIEREXPIRESField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXCARRIERREPRESENTATIVEROLE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public IntNegativeColumn[] T4RXXXXCARRIERREPRESENTATIVEROLE
        {
            get
            {
                return this.t4RXXXXCARRIERREPRESENTATIVEROLEField;
            }
            set
            {
                this.t4RXXXXCARRIERREPRESENTATIVEROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXFORWARDERPOST", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXFORWARDERPOST
        {
            get
            {
                return this.t4RXXXXFORWARDERPOSTField;
            }
            set
            {
                this.t4RXXXXFORWARDERPOSTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXFORWARDERROLECODE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXFORWARDERROLECODE
        {
            get
            {
                return this.t4RXXXXFORWARDERROLECODEField;
            }
            set
            {
                this.t4RXXXXFORWARDERROLECODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXFORWARDERNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T4RXXXXFORWARDERNAME
        {
            get
            {
                return this.t4RXXXXFORWARDERNAMEField;
            }
            set
            {
                this.t4RXXXXFORWARDERNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXFORWARDERRNTRC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public TinColumn[] T4RXXXXFORWARDERRNTRC
        {
            get
            {
                return this.t4RXXXXFORWARDERRNTRCField;
            }
            set
            {
                this.t4RXXXXFORWARDERRNTRCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXFORWARDEREXPIRES", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTimeTTNColumn[] T4RXXXXFORWARDEREXPIRES
        {
            get
            {
                return this.t4RXXXXFORWARDEREXPIRESField;
            }
            set
            {
                this.t4RXXXXFORWARDEREXPIRESField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T4RXXXXFORWARDERREPRESENTATIVEROLE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public IntNegativeColumn[] T4RXXXXFORWARDERREPRESENTATIVEROLE
        {
            get
            {
                return this.t4RXXXXFORWARDERREPRESENTATIVEROLEField;
            }
            set
            {
                this.t4RXXXXFORWARDERREPRESENTATIVEROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T5RXXXXG1", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public StrColumn[] T5RXXXXG1
        {
            get
            {
                return this.t5RXXXXG1Field;
            }
            set
            {
                this.t5RXXXXG1Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T5RXXXXG2", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T5RXXXXG2
        {
            get
            {
                return this.t5RXXXXG2Field;
            }
            set
            {
                this.t5RXXXXG2Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T5RXXXXG3", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T5RXXXXG3
        {
            get
            {
                return this.t5RXXXXG3Field;
            }
            set
            {
                this.t5RXXXXG3Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T5RXXXXG4", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public Decimal0Column[] T5RXXXXG4
        {
            get
            {
                return this.t5RXXXXG4Field;
            }
            set
            {
                this.t5RXXXXG4Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T5RXXXXG5", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public Decimal2Column[] T5RXXXXG5
        {
            get
            {
                return this.t5RXXXXG5Field;
            }
            set
            {
                this.t5RXXXXG5Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T5RXXXXG6", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Decimal2Column[] T5RXXXXG6
        {
            get
            {
                return this.t5RXXXXG6Field;
            }
            set
            {
                this.t5RXXXXG6Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T5RXXXXG7", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T5RXXXXG7
        {
            get
            {
                return this.t5RXXXXG7Field;
            }
            set
            {
                this.t5RXXXXG7Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T5RXXXXG9", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Decimal1Column[] T5RXXXXG9
        {
            get
            {
                return this.t5RXXXXG9Field;
            }
            set
            {
                this.t5RXXXXG9Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T5RXXXXGCONCAT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public StrColumn[] T5RXXXXGCONCAT
        {
            get
            {
                return this.t5RXXXXGCONCATField;
            }
            set
            {
                this.t5RXXXXGCONCATField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXID
        {
            get
            {
                return this.t50RXXXXIDField;
            }
            set
            {
                this.t50RXXXXIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXUKTZED", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXUKTZED
        {
            get
            {
                return this.t50RXXXXUKTZEDField;
            }
            set
            {
                this.t50RXXXXUKTZEDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXGDANGEROUSCODE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXGDANGEROUSCODE
        {
            get
            {
                return this.t50RXXXXGDANGEROUSCODEField;
            }
            set
            {
                this.t50RXXXXGDANGEROUSCODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXGDANGEROUSLEVELCODE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXGDANGEROUSLEVELCODE
        {
            get
            {
                return this.t50RXXXXGDANGEROUSLEVELCODEField;
            }
            set
            {
                this.t50RXXXXGDANGEROUSLEVELCODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXCONTEINERNUM", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXCONTEINERNUM
        {
            get
            {
                return this.t50RXXXXCONTEINERNUMField;
            }
            set
            {
                this.t50RXXXXCONTEINERNUMField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXVENDOR_CODE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXVENDOR_CODE
        {
            get
            {
                return this.t50RXXXXVENDOR_CODEField;
            }
            set
            {
                this.t50RXXXXVENDOR_CODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXQUANTITY", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXQUANTITY
        {
            get
            {
                return this.t50RXXXXQUANTITYField;
            }
            set
            {
                this.t50RXXXXQUANTITYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXURL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXURL
        {
            get
            {
                return this.t50RXXXXURLField;
            }
            set
            {
                this.t50RXXXXURLField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXBASE_UOM", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXBASE_UOM
        {
            get
            {
                return this.t50RXXXXBASE_UOMField;
            }
            set
            {
                this.t50RXXXXBASE_UOMField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXBUYER_CODE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXBUYER_CODE
        {
            get
            {
                return this.t50RXXXXBUYER_CODEField;
            }
            set
            {
                this.t50RXXXXBUYER_CODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXPRICE_WITH_VAT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXPRICE_WITH_VAT
        {
            get
            {
                return this.t50RXXXXPRICE_WITH_VATField;
            }
            set
            {
                this.t50RXXXXPRICE_WITH_VATField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXSUM_WITHOUT_VAT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXSUM_WITHOUT_VAT
        {
            get
            {
                return this.t50RXXXXSUM_WITHOUT_VATField;
            }
            set
            {
                this.t50RXXXXSUM_WITHOUT_VATField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXRETURN_TARE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXRETURN_TARE
        {
            get
            {
                return this.t50RXXXXRETURN_TAREField;
            }
            set
            {
                this.t50RXXXXRETURN_TAREField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXNET_WEIGHT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXNET_WEIGHT
        {
            get
            {
                return this.t50RXXXXNET_WEIGHTField;
            }
            set
            {
                this.t50RXXXXNET_WEIGHTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXRTP_TYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXRTP_TYPE
        {
            get
            {
                return this.t50RXXXXRTP_TYPEField;
            }
            set
            {
                this.t50RXXXXRTP_TYPEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXRTP_NAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXRTP_NAME
        {
            get
            {
                return this.t50RXXXXRTP_NAMEField;
            }
            set
            {
                this.t50RXXXXRTP_NAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXRTP_QUANTITY", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXRTP_QUANTITY
        {
            get
            {
                return this.t50RXXXXRTP_QUANTITYField;
            }
            set
            {
                this.t50RXXXXRTP_QUANTITYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXSHIPPING_MARKSCONCAT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXSHIPPING_MARKSCONCAT
        {
            get
            {
                return this.t50RXXXXSHIPPING_MARKSCONCATField;
            }
            set
            {
                this.t50RXXXXSHIPPING_MARKSCONCATField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T50RXXXXCARGO_DOCSCONCAT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T50RXXXXCARGO_DOCSCONCAT
        {
            get
            {
                return this.t50RXXXXCARGO_DOCSCONCATField;
            }
            set
            {
                this.t50RXXXXCARGO_DOCSCONCATField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T51RXXXXID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T51RXXXXID
        {
            get
            {
                return this.t51RXXXXIDField;
            }
            set
            {
                this.t51RXXXXIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T51RXXXXMARKING", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T51RXXXXMARKING
        {
            get
            {
                return this.t51RXXXXMARKINGField;
            }
            set
            {
                this.t51RXXXXMARKINGField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T51RXXXXBARCODECONCAT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T51RXXXXBARCODECONCAT
        {
            get
            {
                return this.t51RXXXXBARCODECONCATField;
            }
            set
            {
                this.t51RXXXXBARCODECONCATField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T511RXXXXID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T511RXXXXID
        {
            get
            {
                return this.t511RXXXXIDField;
            }
            set
            {
                this.t511RXXXXIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T511RXXXXBARCODE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T511RXXXXBARCODE
        {
            get
            {
                return this.t511RXXXXBARCODEField;
            }
            set
            {
                this.t511RXXXXBARCODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T52RXXXXID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T52RXXXXID
        {
            get
            {
                return this.t52RXXXXIDField;
            }
            set
            {
                this.t52RXXXXIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T52RXXXXG8", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T52RXXXXG8
        {
            get
            {
                return this.t52RXXXXG8Field;
            }
            set
            {
                this.t52RXXXXG8Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T52RXXXXG8DESCRIPTION", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T52RXXXXG8DESCRIPTION
        {
            get
            {
                return this.t52RXXXXG8DESCRIPTIONField;
            }
            set
            {
                this.t52RXXXXG8DESCRIPTIONField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AUTOBRAND
        {
            get
            {
                return this.aUTOBRANDField;
            }
            set
            {
                this.aUTOBRANDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AUTOMODEL
        {
            get
            {
                return this.aUTOMODELField;
            }
            set
            {
                this.aUTOMODELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string AUTOCOLOR
        {
            get
            {
                return this.aUTOCOLORField;
            }
            set
            {
                this.aUTOCOLORField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AUTOID
        {
            get
            {
                return this.aUTOIDField;
            }
            set
            {
                this.aUTOIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string AUTOTYPE
        {
            get
            {
                return this.aUTOTYPEField;
            }
            set
            {
                this.aUTOTYPEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string AUTOTYPECODE
        {
            get
            {
                return this.aUTOTYPECODEField;
            }
            set
            {
                this.aUTOTYPECODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string AUTOMINT
        {
            get
            {
                return this.aUTOMINTField;
            }
            set
            {
                this.aUTOMINTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string AUTOMAXT
        {
            get
            {
                return this.aUTOMAXTField;
            }
            set
            {
                this.aUTOMAXTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string AUTOCOUNTRY
        {
            get
            {
                return this.aUTOCOUNTRYField;
            }
            set
            {
                this.aUTOCOUNTRYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T61RXXXXAUTOSEAL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T61RXXXXAUTOSEAL
        {
            get
            {
                return this.t61RXXXXAUTOSEALField;
            }
            set
            {
                this.t61RXXXXAUTOSEALField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T7RXXXXTRAILERTYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T7RXXXXTRAILERTYPE
        {
            get
            {
                return this.t7RXXXXTRAILERTYPEField;
            }
            set
            {
                this.t7RXXXXTRAILERTYPEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T7RXXXXTRAILERTYPECODEXML", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T7RXXXXTRAILERTYPECODEXML
        {
            get
            {
                return this.t7RXXXXTRAILERTYPECODEXMLField;
            }
            set
            {
                this.t7RXXXXTRAILERTYPECODEXMLField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T7RXXXXTRAILERTYPECODEAPI", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T7RXXXXTRAILERTYPECODEAPI
        {
            get
            {
                return this.t7RXXXXTRAILERTYPECODEAPIField;
            }
            set
            {
                this.t7RXXXXTRAILERTYPECODEAPIField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T7RXXXXTRAILERTYPE2", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T7RXXXXTRAILERTYPE2
        {
            get
            {
                return this.t7RXXXXTRAILERTYPE2Field;
            }
            set
            {
                this.t7RXXXXTRAILERTYPE2Field = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T7RXXXXTRAILERBRAND", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T7RXXXXTRAILERBRAND
        {
            get
            {
                return this.t7RXXXXTRAILERBRANDField;
            }
            set
            {
                this.t7RXXXXTRAILERBRANDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T7RXXXXTRAILERMODEL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T7RXXXXTRAILERMODEL
        {
            get
            {
                return this.t7RXXXXTRAILERMODELField;
            }
            set
            {
                this.t7RXXXXTRAILERMODELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T7RXXXXTRAILERID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T7RXXXXTRAILERID
        {
            get
            {
                return this.t7RXXXXTRAILERIDField;
            }
            set
            {
                this.t7RXXXXTRAILERIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T7RXXXXTRAILERMINT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T7RXXXXTRAILERMINT
        {
            get
            {
                return this.t7RXXXXTRAILERMINTField;
            }
            set
            {
                this.t7RXXXXTRAILERMINTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T7RXXXXTRAILERMAXT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T7RXXXXTRAILERMAXT
        {
            get
            {
                return this.t7RXXXXTRAILERMAXTField;
            }
            set
            {
                this.t7RXXXXTRAILERMAXTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T7RXXXXTRAILERCOUNTRY", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T7RXXXXTRAILERCOUNTRY
        {
            get
            {
                return this.t7RXXXXTRAILERCOUNTRYField;
            }
            set
            {
                this.t7RXXXXTRAILERCOUNTRYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T7RXXXXTRAILERCONCAT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T7RXXXXTRAILERCONCAT
        {
            get
            {
                return this.t7RXXXXTRAILERCONCATField;
            }
            set
            {
                this.t7RXXXXTRAILERCONCATField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T71RXXXXID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T71RXXXXID
        {
            get
            {
                return this.t71RXXXXIDField;
            }
            set
            {
                this.t71RXXXXIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T71RXXXXTRAILERSEAL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T71RXXXXTRAILERSEAL
        {
            get
            {
                return this.t71RXXXXTRAILERSEALField;
            }
            set
            {
                this.t71RXXXXTRAILERSEALField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T8RXXXXCONTAINERTYPE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T8RXXXXCONTAINERTYPE
        {
            get
            {
                return this.t8RXXXXCONTAINERTYPEField;
            }
            set
            {
                this.t8RXXXXCONTAINERTYPEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T8RXXXXCONTAINERTYPECODEXML", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T8RXXXXCONTAINERTYPECODEXML
        {
            get
            {
                return this.t8RXXXXCONTAINERTYPECODEXMLField;
            }
            set
            {
                this.t8RXXXXCONTAINERTYPECODEXMLField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T8RXXXXCONTAINERID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T8RXXXXCONTAINERID
        {
            get
            {
                return this.t8RXXXXCONTAINERIDField;
            }
            set
            {
                this.t8RXXXXCONTAINERIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T8RXXXXCONTAINERMINT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T8RXXXXCONTAINERMINT
        {
            get
            {
                return this.t8RXXXXCONTAINERMINTField;
            }
            set
            {
                this.t8RXXXXCONTAINERMINTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T8RXXXXCONTAINERMAXT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T8RXXXXCONTAINERMAXT
        {
            get
            {
                return this.t8RXXXXCONTAINERMAXTField;
            }
            set
            {
                this.t8RXXXXCONTAINERMAXTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T8RXXXXCONTAINERCONCAT", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T8RXXXXCONTAINERCONCAT
        {
            get
            {
                return this.t8RXXXXCONTAINERCONCATField;
            }
            set
            {
                this.t8RXXXXCONTAINERCONCATField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T81RXXXXID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T81RXXXXID
        {
            get
            {
                return this.t81RXXXXIDField;
            }
            set
            {
                this.t81RXXXXIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T81RXXXXCONTAINERSEAL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T81RXXXXCONTAINERSEAL
        {
            get
            {
                return this.t81RXXXXCONTAINERSEALField;
            }
            set
            {
                this.t81RXXXXCONTAINERSEALField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYOPERATIONNUM", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYOPERATIONNUM
        {
            get
            {
                return this.t9RXXXXTEMPORARYOPERATIONNUMField;
            }
            set
            {
                this.t9RXXXXTEMPORARYOPERATIONNUMField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYOPERATIONDESCRIPTION", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYOPERATIONDESCRIPTION
        {
            get
            {
                return this.t9RXXXXTEMPORARYOPERATIONDESCRIPTIONField;
            }
            set
            {
                this.t9RXXXXTEMPORARYOPERATIONDESCRIPTIONField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSEKATOTTG", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSEKATOTTG
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSEKATOTTGField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSEKATOTTGField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSENAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSENAME
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSENAMEField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSENAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSEDESCRIPTION", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSEDESCRIPTION
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSEDESCRIPTIONField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSEDESCRIPTIONField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSEID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSEID
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSEIDField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSEIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSEORGNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSEORGNAME
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSEORGNAMEField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSEORGNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSEINDEX", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSEINDEX
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSEINDEXField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSEINDEXField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSESTREET", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSESTREET
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSESTREETField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSESTREETField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSECITY", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSECITY
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSECITYField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSECITYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSECOUNTRY", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSECOUNTRY
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSECOUNTRYField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSECOUNTRYField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSECOUNTRYID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSECOUNTRYID
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSECOUNTRYIDField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSECOUNTRYIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSEAREA", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSEAREA
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSEAREAField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSEAREAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSEPERSONNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSEPERSONNAME
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSEPERSONNAMEField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSEPERSONNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSETEL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSETEL
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSETELField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSETELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSEMOBTEL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSEMOBTEL
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSEMOBTELField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSEMOBTELField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSEEMAIL", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T9RXXXXTEMPORARYWAREHOUSEEMAIL
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSEEMAILField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSEEMAILField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXREPRESENTATIVEROLE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public IntNegativeColumn[] T9RXXXXREPRESENTATIVEROLE
        {
            get
            {
                return this.t9RXXXXREPRESENTATIVEROLEField;
            }
            set
            {
                this.t9RXXXXREPRESENTATIVEROLEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T9RXXXXTEMPORARYWAREHOUSESIGNREQUIRED", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public ChkColumn[] T9RXXXXTEMPORARYWAREHOUSESIGNREQUIRED
        {
            get
            {
                return this.t9RXXXXTEMPORARYWAREHOUSESIGNREQUIREDField;
            }
            set
            {
                this.t9RXXXXTEMPORARYWAREHOUSESIGNREQUIREDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T91RXXXXID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public IntNegativeColumn[] T91RXXXXID
        {
            get
            {
                return this.t91RXXXXIDField;
            }
            set
            {
                this.t91RXXXXIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T91RXXXXTEMPORARYWAREHOUSERNTRC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public TinColumn[] T91RXXXXTEMPORARYWAREHOUSERNTRC
        {
            get
            {
                return this.t91RXXXXTEMPORARYWAREHOUSERNTRCField;
            }
            set
            {
                this.t91RXXXXTEMPORARYWAREHOUSERNTRCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T91RXXXXTEMPORARYWAREHOUSEEXPIRES", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTimeTTNColumn[] T91RXXXXTEMPORARYWAREHOUSEEXPIRES
        {
            get
            {
                return this.t91RXXXXTEMPORARYWAREHOUSEEXPIRESField;
            }
            set
            {
                this.t91RXXXXTEMPORARYWAREHOUSEEXPIRESField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string TRAFFICTYPEDESCRIPTION
        {
            get
            {
                return this.tRAFFICTYPEDESCRIPTIONField;
            }
            set
            {
                this.tRAFFICTYPEDESCRIPTIONField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string TRAFFICTYPECODE
        {
            get
            {
                return this.tRAFFICTYPECODEField;
            }
            set
            {
                this.tRAFFICTYPECODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T11RXXXXTYPECODE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T11RXXXXTYPECODE
        {
            get
            {
                return this.t11RXXXXTYPECODEField;
            }
            set
            {
                this.t11RXXXXTYPECODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T11RXXXXID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T11RXXXXID
        {
            get
            {
                return this.t11RXXXXIDField;
            }
            set
            {
                this.t11RXXXXIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T11RXXXXREMARKS", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public Base64Column[] T11RXXXXREMARKS
        {
            get
            {
                return this.t11RXXXXREMARKSField;
            }
            set
            {
                this.t11RXXXXREMARKSField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T11RXXXXFILEID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T11RXXXXFILEID
        {
            get
            {
                return this.t11RXXXXFILEIDField;
            }
            set
            {
                this.t11RXXXXFILEIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T11RXXXXFILEURIID", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T11RXXXXFILEURIID
        {
            get
            {
                return this.t11RXXXXFILEURIIDField;
            }
            set
            {
                this.t11RXXXXFILEURIIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T11RXXXXFILESIZEMEASURE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T11RXXXXFILESIZEMEASURE
        {
            get
            {
                return this.t11RXXXXFILESIZEMEASUREField;
            }
            set
            {
                this.t11RXXXXFILESIZEMEASUREField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public string SIGNTYPECODE
        {
            get
            {
                return this.sIGNTYPECODEField;
            }
            set
            {
                this.sIGNTYPECODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, DataType = "base64Binary", IsNullable = true)]
        public byte[] SIGNREMARKS
        {
            get
            {
                return this.sIGNREMARKSField;
            }
            set
            {
                this.sIGNREMARKSField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T10RXXXXSIGNROLECODE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T10RXXXXSIGNROLECODE
        {
            get
            {
                return this.t10RXXXXSIGNROLECODEField;
            }
            set
            {
                this.t10RXXXXSIGNROLECODEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T10RXXXXSIGN", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public Base64Column[] T10RXXXXSIGN
        {
            get
            {
                return this.t10RXXXXSIGNField;
            }
            set
            {
                this.t10RXXXXSIGNField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T10RXXXXSIGNNAME", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T10RXXXXSIGNNAME
        {
            get
            {
                return this.t10RXXXXSIGNNAMEField;
            }
            set
            {
                this.t10RXXXXSIGNNAMEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T10RXXXXSIGNPOSITION", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T10RXXXXSIGNPOSITION
        {
            get
            {
                return this.t10RXXXXSIGNPOSITIONField;
            }
            set
            {
                this.t10RXXXXSIGNPOSITIONField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T10RXXXXSIGNRNTRC", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public StrColumn[] T10RXXXXSIGNRNTRC
        {
            get
            {
                return this.t10RXXXXSIGNRNTRCField;
            }
            set
            {
                this.t10RXXXXSIGNRNTRCField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T10RXXXXSIGNRNTRCEXPIRES", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTimeTTNColumn[] T10RXXXXSIGNRNTRCEXPIRES
        {
            get
            {
                return this.t10RXXXXSIGNRNTRCEXPIRESField;
            }
            set
            {
                this.t10RXXXXSIGNRNTRCEXPIRESField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("T10RXXXXSIGNREPRESENTATIVEROLE", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true)]
        public IntNegativeColumn[] T10RXXXXSIGNREPRESENTATIVEROLE
        {
            get
            {
                return this.t10RXXXXSIGNREPRESENTATIVEROLEField;
            }
            set
            {
                this.t10RXXXXSIGNREPRESENTATIVEROLEField = value;
            }
        }
    }
}
