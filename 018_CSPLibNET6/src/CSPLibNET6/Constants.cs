/*
 * Collects compile-time values that other classes use. These include ASN.1 universal tag numbers
 * and the class and constructed bits of an identifier octet, masks for tag matching, and small
 * integers naming certificate extensions and directory attribute types. It also holds OID strings
 * for the 1.2.804 arc, PKIX, key usage, policy, qualified statements, OCSP and PKCS#12, plus
 * cipher mode numbers, text prefixes, and ASNTagNames, a table of tag names indexed by tag number.
 * The class is static and keeps no state, so nothing has to be initialised first. The int groups
 * reuse the same small numbers, so a value means something only together with the group it comes
 * from.
 */
using System;

namespace CSPLibNET
{
    /**
     * Utility class with default string values and sets for ASN.1 and PDU constants.
     * Object identifiers in OID format and integer values for use in switch
     */
    public static class Constants
    {
        /* common ASN.1 tags */
        /// <summary>
        /// ASN.1 tag BOOLEAN
        /// </summary>
        public const int BOOLEAN = 1;
        /// <summary>
        /// ASN.1 tag INTEGER
        /// </summary>
        public const int INTEGER = 2;
        /// <summary>
        /// ASN.1 tag BIT_STRING
        /// </summary>
        public const int BIT_STRING = 3;
        /// <summary>
        /// ASN.1 tag OCTET_STRING
        /// </summary>
        public const int OCTET_STRING = 4;
        /// <summary>
        /// ASN.1 tag NULL
        /// </summary>
        public const int NULL = 5;
        /// <summary>
        /// ASN.1 tag OBJECT_IDENTIFIER
        /// </summary>
        public const int OBJECT_IDENTIFIER = 6;
        /// <summary>
        /// ASN.1 tag EXTERNAL
        /// </summary>
        public const int EXTERNAL = 8;
        /// <summary>
        /// ASN.1 tag ENUMERATED
        /// </summary>
        public const int ENUMERATED = 10;
        /// <summary>
        /// These are the low five bits of a universal-class identifier octet. SEQUENCE and SET are
        /// encoded as constructed, so their identifier octets are 16 | 0x20 = 0x30 and 17 | 0x20 =
        /// 0x31.
        /// </summary>
        public const int SEQUENCE = 16;
        public const int SET = 17;
        public const int NUMERIC_STRING = 18;
        public const int PRINTABLE_STRING = 19;
        public const int T61_STRING = 20;
        public const int VIDEOTEXT_STRING = 21;
        public const int IA5_STRING = 22;
        public const int UTC_TIME = 23;
        public const int GENERALIZED_TIME = 24;
        public const int GRAPHIC_STRING = 25;
        public const int VISIBLE_STRING = 26;
        /// <summary>
        /// ASN.1 tag GENERAL_STRING
        /// </summary>
        public const int GENERAL_STRING = 27;
        /// <summary>
        /// ASN.1 tag UNIVERSAL_STRING
        /// </summary>
        public const int UNIVERSAL_STRING = 28;
        /// <summary>
        /// ASN.1 tag BMP_STRING
        /// </summary>
        public const int BMP_STRING = 30;
        /// <summary>
        /// ASN.1 tag UTF8_STRING
        /// </summary>
        public const int UTF8_STRING = 12;
        /// <summary>
        /// These bits sit above the tag number in an identifier octet. CONSTRUCTED marks a
        /// constructed encoding, and the top two bits give the class, with universal being zero.
        /// Context tag [0] constructed is CONTEXT | CONSTRUCTED | 0 = 0xA0, the value CrlOcspRef
        /// passes for its [0] fields. PRIVATE equals APPLICATION | CONTEXT (0xC0), so it also masks
        /// out the class bits.
        /// </summary>
        public const int CONSTRUCTED = 0x20;
        public const int APPLICATION = 0x40;
        public const int CONTEXT = 0x80;
        public const int PRIVATE = 0xC0;

        /* tag match constants */
        public const int checkNONE = 0x10000;
        /// <summary>
        /// Every match constant has bit 0x10000 set, and checkNONE sets nothing else. The remaining
        /// bits are identifier-octet masks shifted left by 8. checkTAG's 0x1F00 is the five
        /// tag-number bits, checkCONSTRUCTED's 0x2000 is CONSTRUCTED &lt;&lt; 8, and
        /// checkSPECIFIC's 0xC000 is PRIVATE &lt;&lt; 8.
        /// </summary>
        public const int checkTAG = 0x11F00;
        public const int checkCONSTRUCTED = 0x12000;
        public const int checkSPECIFIC = 0x1C000;
        /// <summary>
        /// Unites the three masks: 0x1F00 | 0x2000 | 0xC000 = 0xFF00, which covers all eight bits
        /// of the identifier octet.
        /// </summary>
        public const int checkALL = 0x1FF00;

        /* Certificate OIDs */
        public const int IDsubjectDirectoryAttributes = 9;
        public const int IDsubjectKeyIdentifier = 14;
        public const int IDkeyUsage = 15;
        public const int IDprivateKeyUsagePeriod = 16;
        public const int IDsubjectAltName = 17;
        public const int IDissuerAltName = 18;
        public const int IDbasicConstraints = 19;
        public const int IDcRLNumber = 20;
        public const int IDcRLReason = 21;
        /// <summary>
        /// The _Deprecated entries carry their own arc numbers, e.g. 25 against
        /// IDcRLDistributionPoints 31, so the two forms can be told apart.
        /// </summary>
        public const int IDexpirationDate_Deprecated = 22;
        public const int IDinstructionCode = 23;
        public const int IDinvalidityDate = 24;
        public const int IDcRLDistributionPoints_Deprecated = 25;
        public const int IDissuingDistributionPoint_Deprecated = 26;
        public const int IDdeltaCRLIndicator = 27;
        public const int IDissuingDistributionPoint = 28;
        public const int IDcertificateIssuer = 29;
        public const int IDnameConstraints = 30;
        public const int IDcRLDistributionPoints = 31;
        public const int IDcertificatePolicies = 32;
        public const int IDpolicyMappings = 33;
        public const int IDpolicyConstraints_Deprecated = 34;
        public const int IDauthorityKeyIdentifier = 35;
        public const int IDpolicyConstraints = 36;
        /// <summary>
        /// KeyUsageAny extends this arc: "2.5.29" + "." + 37 + ".0" gives "2.5.29.37.0".
        /// </summary>
        public const int IDextKeyUsage = 37;
        public const int IDfreshestCRL = 46;

        /* Attribute types */
        public const int IDobjectClass = 0;
        /// <summary>
        /// Attribute type numbers run from 0 to 53 without gaps and overlap the extension numbers.
        /// For example, 9 is both IDsubjectDirectoryAttributes and IDstreetAddress, so a switch
        /// over them must know which group the number came from.
        /// </summary>
        public const int IDaliasedEntryName = 1;
        public const int IDknowledgeInformation = 2;
        public const int IDcommonName = 3;
        public const int IDsurname = 4;
        public const int IDserialNumber = 5;
        public const int IDcountryName = 6;
        public const int IDlocalityName = 7;
        public const int IDstateOrProvinceName = 8;
        public const int IDstreetAddress = 9;
        public const int IDorganizationName = 10;
        public const int IDorganizationalUnitName = 11;
        public const int IDtitle = 12;
        public const int IDdescription = 13;
        public const int IDsearchGuide = 14;
        public const int IDbusinessCategory = 15;
        public const int IDpostalAddress = 16;
        public const int IDpostalCode = 17;
        public const int IDpostOfficeBox = 18;
        public const int IDphysicalDeliveryOfficeName = 19;
        public const int IDtelephoneNumber = 20;
        public const int IDtelexNumber = 21;
        public const int IDteletexTerminalIdentifier = 22;
        public const int IDfacsimileTelephoneNumber = 23;
        public const int IDx121Address = 24;
        public const int IDinternationalISDNNumber = 25;
        public const int IDregisteredAddress = 26;
        public const int IDdestinationIndicator = 27;
        public const int IDpreferredDeliveryMethod = 28;
        public const int IDpresentationAddress = 29;
        public const int IDsupportedApplicationContext = 30;
        public const int IDmember = 31;
        public const int IDowner = 32;
        public const int IDroleOccupant = 33;
        public const int IDseeAlso = 34;
        public const int IDuserPassword = 35;
        public const int IDuserCertificate = 36;
        public const int IDcaCertificate = 37;
        public const int IDauthorityRevocationList = 38;
        public const int IDcertificateRevocationList = 39;
        public const int IDcrossCertificatePair = 40;
        public const int IDname = 41;
        public const int IDgivenName = 42;
        public const int IDinitials = 43;
        public const int IDgenerationQualifier = 44;
        public const int IDuniqueIdentifier = 45;
        public const int IDdnQualifier = 46;
        public const int IDenhancedSearchGuide = 47;
        public const int IDprotocolInformation = 48;
        public const int IDdistinguishedName = 49;
        public const int IDuniqueMember = 50;
        public const int IDhouseIdentifier = 51;
        public const int IDsupportedAlgorithms = 52;
        public const int IDdeltaRevocationList = 53;

        /// <summary>
        /// Has no trailing dot, so callers must add "." before an extension number; bagTypeOID, by
        /// contrast, already ends in a dot.
        /// </summary>
        public const string CertificateExtensionOID = "2.5.29";

        /* MITVestnika OID */
        public const string subjectDirectoryAttributesOID = "1.2.804.2.1.1.1.11.1.4";
        /// <summary>
        /// Built by string concatenation at compile time, giving "1.2.804.2.1.1.1.11.1.4.2.1" here
        /// and "1.2.804.2.1.1.1.11.1.4.1.1" for DRFO. Changing subjectDirectoryAttributesOID moves
        /// all three attribute OIDs.
        /// </summary>
        public const string EDRPOUAttributeOID = subjectDirectoryAttributesOID + "." + "2.1";
        public const string DRFOAttributeOID = subjectDirectoryAttributesOID + "." + "1.1";

        public const string EDDRUAttributeOID = subjectDirectoryAttributesOID + "." + "11.1";

        /* PKIX OID */
        public const string AuthorityInfoAccessOID = "1.3.6.1.5.5.7.1.1";
        /// <summary>
        /// Shares the prefix 1.3.6.1.5.5.7.1 with AuthorityInfoAccessOID (last arc 1) and
        /// QCStatementsOID (last arc 3).
        /// </summary>
        public const string SubjectInfoAccessOID = "1.3.6.1.5.5.7.1.11";
        // PKIX/MITVestnika AIA/SIA access oid values
        public const string ad_ocspOID = "1.3.6.1.5.5.7.48.1";
        /// <summary>
        /// The access methods differ only in the last arc after 1.3.6.1.5.5.7.48 (1, 2, 3, 5).
        /// ocspNonceOID is ad_ocspOID followed by ".2".
        /// </summary>
        public const string ad_caIssuersOID = "1.3.6.1.5.5.7.48.2";
        public const string ad_timestampingOID = "1.3.6.1.5.5.7.48.3";
        public const string ad_caRepositoryOID = "1.3.6.1.5.5.7.48.5";

        /* EKU OIDs */
        public const string KeyUsageCA = "1.2.804.2.1.1.1.3.9";
        /// <summary>
        /// KeyUsageCA holds the same string as KeyUsageCertTypeStamp, so comparing values cannot
        /// tell them apart, and C# rejects both as case labels in one switch.
        /// </summary>
        public const string KeyUsageOCSP = "1.3.6.1.5.5.7.3.9";
        public const string KeyUsageTSP = "1.3.6.1.5.5.7.3.8";
        /// <summary>
        /// KeyUsageOCSP, KeyUsageTSP and the four KeyUsageA* values share the prefix
        /// 1.3.6.1.5.5.7.3 and differ only in the final arc: 9, 8, 1, 2, 3, 4.
        /// </summary>
        public const string KeyUsageASr = "1.3.6.1.5.5.7.3.1";
        public const string KeyUsageACl = "1.3.6.1.5.5.7.3.2";
        public const string KeyUsageACd = "1.3.6.1.5.5.7.3.3";
        public const string KeyUsageAEm = "1.3.6.1.5.5.7.3.4";
        public const string KeyUsageAny = "2.5.29.37.0";

        public const string KeyUsageCertTypeStamp = "1.2.804.2.1.1.1.3.9";

        /// <summary>
        /// The eleven KeyUsageCertType values share one prefix and differ only in the final arc,
        /// numbered 1 to 11 in declaration order.
        /// </summary>
        public const string KeyUsageCertTypeDir = "1.2.804.2.1.1.1.11.36865753.1";
        public const string KeyUsageCertTypeBuhg = "1.2.804.2.1.1.1.11.36865753.2";
        public const string KeyUsageCertTypeSgNlNk = "1.2.804.2.1.1.1.11.36865753.3";
        public const string KeyUsageCertTypeAdmReg = "1.2.804.2.1.1.1.11.36865753.4";
        public const string KeyUsageCertTypePhys = "1.2.804.2.1.1.1.11.36865753.5";
        public const string KeyUsageCertTypeAdmCert = "1.2.804.2.1.1.1.11.36865753.6";
        public const string KeyUsageCertType7 = "1.2.804.2.1.1.1.11.36865753.7";
        public const string KeyUsageCertType8 = "1.2.804.2.1.1.1.11.36865753.8";
        public const string KeyUsageCertType9 = "1.2.804.2.1.1.1.11.36865753.9";
        public const string KeyUsageCertType10 = "1.2.804.2.1.1.1.11.36865753.10";
        public const string KeyUsageCertType11 = "1.2.804.2.1.1.1.11.36865753.11";


        /* Policy OIDs */
        public const string QCPolicy = "1.2.804.2.1.1.1.2.2";

        /* Statements */
        public const string QCStatementsOID = "1.3.6.1.5.5.7.1.3";
        /// <summary>
        /// QcEuLimitValueOID and QcSSCDOID share the prefix 0.4.0.1862.1. OldQcSSCDOID is a
        /// separate, shorter string that never compares equal to QcSSCDOID.
        /// </summary>
        public const string QcEuLimitValueOID = "0.4.0.1862.1.2";
        public const string QcSSCDOID = "0.4.0.1862.1.4";
        public const string OldQcSSCDOID = "0.4.0.4";
        public const string QcComplianceOID = "1.2.804.2.1.1.1.2.1";

        /* cipher mode */
        public const int MODE_ECB = 0;
        /// <summary>
        /// These are consecutive values, not flags: MODE_CBC | MODE_OFB = 3 = MODE_CFB, so OR-ing
        /// two modes yields a third mode.
        /// </summary>
        public const int MODE_CBC = 1;
        public const int MODE_OFB = 2;
        public const int MODE_CFB = 3;
        public const int MODE_CTR = 4;

        /// <summary>
        /// OCSP nonce oid
        /// </summary>
        public const string ocspNonceOID = "1.3.6.1.5.5.7.48.1.2";

        /* PKCS12 */
        /// <summary>
        /// PKCS12 BagType OID Prefix
        /// </summary>
        public const string bagTypeOID = "1.2.840.113549.1.12.10.1.";

        /// <summary>
        /// keyBag OID
        /// </summary>
        public const string keyBagOID = bagTypeOID + "1";
        /// <summary>
        /// pkcs8ShroudedKeyBag OID
        /// </summary>
        public const string pkcs8ShroudedKeyBagOID = bagTypeOID + "2";
        /// <summary>
        /// certBag OID
        /// </summary>
        public const string certBagOID = bagTypeOID + "3";
        /// <summary>
        /// crlBag OID
        /// </summary>
        public const string crlBagOID = bagTypeOID + "4";
        /// <summary>
        /// secretBag OID
        /// </summary>
        public const string secretBagOID = bagTypeOID + "5";
        /// <summary>
        /// safeContentsBag OID
        /// </summary>
        public const string safeContentsBagOID = bagTypeOID + "6";

        /// <summary>
        /// PKCS10 is Unstructured name attribute, phone and e-mail attribute
        /// </summary>
        public const string altNameAddressOID = "1.3.6.1.4.1.19398.1.1.4.2";

        /// <summary>
        /// PKCS10 is Unstructured name attribute for phone number.
        /// </summary>
        public const string altNamePhoneOID = "1.3.6.1.4.1.19398.1.1.4.1";

        /// <summary>
        /// is subject name organization for QC profile
        /// </summary>
        public const string SubjectNameOrganizationOID = "2.5.4.97";

        /// <summary>
        /// Each is a six-character text prefix ending in a hyphen. Two different prefixes, KeyDRFO1
        /// and KeyDRFO2, both carry the DRFO name.
        /// </summary>
        public const string KeyEDRPOU = "NTRUA-";
        public const string KeyDRFO1 = "TINUA-";
        public const string KeyDRFO2 = "TAXUA-";
        public const string KeyEDDRU = "PNOUA-";

        // Tag's names for ASN.1
        #region TagNames
        public static readonly string[] ASNTagNames = {
            "EOC", //      0   /* End-of-Contents or Error */
            "BOOLEAN", //      1   /* -- Datatypes -- */
            "INTEGER", //      2
            "BIT_STRING", //      3
            "OCTET_STRING", //      4
            "NULL", //      5
            "OBJECT_IDENTIFIER", //      6
            "OBJECT_DESCRIPTOR", //      7
            "EXTERNA_INSTANCE", //      8
            "REAL", //      9   /* Real - float */
            "ENUMERATED", //     10
            "EMBEDDED_PDV", //     11
            "UTF8String", //     12
            "",               //     13  reserved
            "",               //     14  reserved
            "",               //     15  reserved
            "SEQUENCE", //     16
            "SET", //     17
            "NumericString", //     18  /* String - char * */
            "PrintableString", //     19  /* T.61 is not subset of ASCII, but we label it so */
            "T61String", //     20
            "VideotexString", //     21
            "IA5String", //     22  /* ASCII */
            "UTCTime", //     23
            "GeneralizedTime", //     24
            "GraphicString", //     25
            "ISO64String", //     26  /* T.51 - incompete subset of ASCII */
            "GeneralString", //     27
            "UniversalString", //     28
            "BMPString", //     29
            "", //     30 reserved
            "", //     31 reserved
		};
        #endregion
    }
}
