/*
 * Converts the string values of a Dictionary<string, string>, looked up by field name, into typed
 * values: raw strings, DateTime and decimal with default fallbacks, and several enum types from
 * the eCmrXml namespace. Every enum converter reads its text through Value and checks it against a
 * static lookup table from text to enum member. The table is built the first time that converter
 * runs and is reused on every later call. Three tables are keyed by member name; the others are
 * keyed by the serialized name that GetXmlEnumAttributeValueFromEnum finds in XmlEnum or
 * EnumMember attributes.
 */
using eCmrXml;
using System;
using System.Collections.Generic;
using System.Linq;

namespace eCmrXmlLibrary
{
    public static class DictionaryExtensions
    {

        #region Private Fields

        /// <summary>
        /// Lookup caches, one per enum type, each null until its converter first runs and then
        /// shared by all callers. The PartyRole, ISO country and TransportEquipmentCategory tables
        /// map member names; the remaining tables map serialized attribute names.
        /// </summary>
        private static Dictionary<string, PartyRoleCodeContentType> _dictionaryPartyRoleCodeContentType;
        private static Dictionary<string, ISOTwoletterCountryCodeContentType> _dictionaryISOTwoletterCountryCodeContentType;
        private static Dictionary<string, DocumentNameCodeContentType> _dictionaryDocumentNameCodeContentType;
        private static Dictionary<string, DangerousGoodsPackingCodeContentType> _dictionaryDangerousGoodsPackingCodeContentType;
        private static Dictionary<string, PackageTypeCodeContentType> _dictionaryPackageTypeCodeContentType;
        private static Dictionary<string, TransportEquipmentCategoryCodeContentType> _dictionaryTransportEquipmentCategoryCodeContentType;
        private static Dictionary<string, EquipmentSizeTypeDescriptionCodeContentType> _dictionaryEquipmentSizeTypeDescriptionCodeContentType;
        private static Dictionary<string, ActorRepresentativeRole> _dictionaryActorRepresentativeRole;
        private static Dictionary<string, TransportTypeEnum> _dictionaryTransportTypeEnum;
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns null for an absent key instead of throwing, so the enum converters can treat a
        /// missing field and a null value the same way and report both as an invalid enum value.
        /// </summary>
        public static string Value(this Dictionary<string, string> d, string name)
        {
            string value;
            if (d.TryGetValue(name, out value))
                return value;
            return null;
        }

        public static DateTime ValueDateTime(this Dictionary<string, string> d, string name)
        {
            string value;
            if (d.TryGetValue(name, out value))
            {
                DateTime result;
                // The text must match one of the three patterns exactly: a space separator with
                // whole seconds, or a 'T' separator with or without three-digit milliseconds. A
                // value without seconds, or with a time-zone suffix, fails. The null provider
                // makes the current culture supply the formatting info.
                if (DateTime.TryParseExact(value, new string[] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss" }, null, System.Globalization.DateTimeStyles.None, out result))
                    return result;
            }
            // Returns DateTime.MinValue both for a missing key and for text that does not parse,
            // so callers cannot tell the two cases apart.
            return DateTime.MinValue;
        }

        public static decimal ValueDecimal(this Dictionary<string, string> d, string name)
        {
            string value;
            if (d.TryGetValue(name, out value))
            {
                decimal result;
                // The invariant culture fixes '.' as the decimal point and ',' as the group
                // separator. NumberStyles.Number also allows surrounding whitespace and a leading
                // sign, so " -1,234.5 " parses to -1234.5 whatever the machine's culture.
                if (decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out result))
                    return result;
            }
            // Returns zero for a missing key or unparseable text, which cannot be distinguished
            // from a real zero.
            return 0;
        }

        #region PartyRoleCodeContentType

        /// <summary>
        /// The overload that takes the raw text. It lets a caller convert a string that does not
        /// come from a dictionary while still sharing the same cache and error message. Matching is
        /// on the exact member identifier, case-sensitive under the dictionary's default comparer.
        /// </summary>
        public static PartyRoleCodeContentType PartyRoleCodeContentType(string value, string name)
        {
            // building the dictionary on first access
            if (_dictionaryPartyRoleCodeContentType == null)
            {
                _dictionaryPartyRoleCodeContentType = new Dictionary<string, PartyRoleCodeContentType>();
                // Uses indexer assignment rather than Add, so a key that comes up twice overwrites
                // the earlier entry instead of throwing during the build.
                foreach (PartyRoleCodeContentType v in Enum.GetValues(typeof(PartyRoleCodeContentType)))
                    _dictionaryPartyRoleCodeContentType[v.ToString()] = v;
            } 

            // The null check comes first because Dictionary throws ArgumentNullException on a null
            // key. Checking first means a missing field ends in the ArgumentException below, which
            // names the field.
            if (value != null && _dictionaryPartyRoleCodeContentType.ContainsKey(value))
                return _dictionaryPartyRoleCodeContentType[value];
            throw new ArgumentException("PartyRoleCodeContentType invalid enum value " + value, name);
        }

        public static PartyRoleCodeContentType PartyRoleCodeContentType(this Dictionary<string, string> d, string name)
        {
            var value = d.Value(name);
            // Fetches the text and hands it to the string overload, so both entry points share one
            // table and one failure path.
            return eCmrXmlLibrary.DictionaryExtensions.PartyRoleCodeContentType(value, name);
        }
        #endregion

        #region ISOTwoletterCountryCodeContentType

        /// <summary>
        /// Keyed by member name, so the input text must equal the enum identifier exactly.
        /// Differences in case do not match.
        /// </summary>
        public static ISOTwoletterCountryCodeContentType ISOTwoletterCountryCodeContentType(this Dictionary<string, string> d, string name)
        {
            // building the dictionary on first access
            if (_dictionaryISOTwoletterCountryCodeContentType == null)
            {
                _dictionaryISOTwoletterCountryCodeContentType = new Dictionary<string, ISOTwoletterCountryCodeContentType>();
                foreach (ISOTwoletterCountryCodeContentType v in Enum.GetValues(typeof(ISOTwoletterCountryCodeContentType)))
                    _dictionaryISOTwoletterCountryCodeContentType[v.ToString()] = v;
            } 
            string value = d.Value(name);
            if (value != null && _dictionaryISOTwoletterCountryCodeContentType.ContainsKey(value))
                return _dictionaryISOTwoletterCountryCodeContentType[value];
            throw new ArgumentException("ISOTwoletterCountryCodeContentType invalid enum value " + value, name);
        }
        #endregion

        #region PackageTypeCodeContentType

        /// <summary>
        /// Keyed by serialized name rather than identifier. For example, a member declared with
        /// [XmlEnum("1A")] is reached by the text "1A", not by its C# name.
        /// </summary>
        public static PackageTypeCodeContentType PackageTypeCodeContentType(this Dictionary<string, string> d, string name)
        {
            // building the dictionary on first access
            if (_dictionaryPackageTypeCodeContentType == null)
            {
                _dictionaryPackageTypeCodeContentType = new Dictionary<string, PackageTypeCodeContentType>();
                foreach (PackageTypeCodeContentType v in Enum.GetValues(typeof(PackageTypeCodeContentType)))
                {
                    // Resolves each member to its XmlEnum name, else its EnumMember value, else
                    // its plain name. Members without attributes are therefore still reachable by
                    // identifier.
                    var xmlAttributeValue = v.GetXmlEnumAttributeValueFromEnum<PackageTypeCodeContentType>();
                    if(xmlAttributeValue != null)
                        _dictionaryPackageTypeCodeContentType[xmlAttributeValue] = v;
                } 
            }

            // Lookup and failure work as in the other converters: a missing field or an unknown
            // text both throw ArgumentException with the field name as the parameter name.
            string value = d.Value(name);
            if (value != null && _dictionaryPackageTypeCodeContentType.ContainsKey(value))
                return _dictionaryPackageTypeCodeContentType[value];
            throw new ArgumentException("PackageTypeCodeContentType invalid enum value " + value, name);
        }
        #endregion

        #region EquipmentSizeTypeDescriptionCodeContentType

        /// <summary>
        /// Uses the same serialized-name keying as the package type converter, with its own cache.
        /// </summary>
        public static EquipmentSizeTypeDescriptionCodeContentType EquipmentSizeTypeDescriptionCodeContentType(this Dictionary<string, string> d, string name)
        {   
            // building the dictionary on first access
            if (_dictionaryEquipmentSizeTypeDescriptionCodeContentType == null)
            {
                _dictionaryEquipmentSizeTypeDescriptionCodeContentType = new Dictionary<string, EquipmentSizeTypeDescriptionCodeContentType>();
                foreach (EquipmentSizeTypeDescriptionCodeContentType v in Enum.GetValues(typeof(EquipmentSizeTypeDescriptionCodeContentType)))
                {
                    var xmlAttributeValue = v.GetXmlEnumAttributeValueFromEnum<EquipmentSizeTypeDescriptionCodeContentType>();
                    if (xmlAttributeValue != null)
                        _dictionaryEquipmentSizeTypeDescriptionCodeContentType[xmlAttributeValue] = v;
                } 
            }
            string value = d.Value(name);
            if (value != null && _dictionaryEquipmentSizeTypeDescriptionCodeContentType.ContainsKey(value))
                return _dictionaryEquipmentSizeTypeDescriptionCodeContentType[value];
            throw new ArgumentException("EquipmentSizeTypeDescriptionCodeContentType invalid enum value " + value, name);
        }
        #endregion

        #region TransportEquipmentCategoryCodeContentType

        /// <summary>
        /// Keyed by member name like the PartyRole and country converters, so attribute names on
        /// this enum are not recognized as input.
        /// </summary>
        public static TransportEquipmentCategoryCodeContentType TransportEquipmentCategoryCodeContentType(this Dictionary<string, string> d, string name)
        {
            // building the dictionary on first access
            if (_dictionaryTransportEquipmentCategoryCodeContentType == null)
            {
                _dictionaryTransportEquipmentCategoryCodeContentType = new Dictionary<string, TransportEquipmentCategoryCodeContentType>();
                foreach (TransportEquipmentCategoryCodeContentType v in Enum.GetValues(typeof(TransportEquipmentCategoryCodeContentType)))
                    _dictionaryTransportEquipmentCategoryCodeContentType[v.ToString()] = v;
            } 
            string value = d.Value(name);
            if (value != null && _dictionaryTransportEquipmentCategoryCodeContentType.ContainsKey(value))
                return _dictionaryTransportEquipmentCategoryCodeContentType[value];
            throw new ArgumentException("TransportEquipmentCategoryCodeContentType invalid enum value " + value, name);
        }
        #endregion

        #region DangerousGoodsPackingCodeContentType

        /// <summary>
        /// Keyed by serialized name. Text matching only the C# identifier of a member that carries
        /// an XmlEnum or EnumMember attribute is rejected.
        /// </summary>
        public static DangerousGoodsPackingCodeContentType DangerousGoodsPackingCodeContentType(this Dictionary<string, string> d, string name)
        {
            // building the dictionary on first access
            if (_dictionaryDangerousGoodsPackingCodeContentType == null)
            {
                _dictionaryDangerousGoodsPackingCodeContentType = new Dictionary<string, DangerousGoodsPackingCodeContentType>();
                foreach (DangerousGoodsPackingCodeContentType v in Enum.GetValues(typeof(DangerousGoodsPackingCodeContentType)))
                {
                    var xmlAttributeValue = v.GetXmlEnumAttributeValueFromEnum<DangerousGoodsPackingCodeContentType>();
                    if (xmlAttributeValue != null)
                        _dictionaryDangerousGoodsPackingCodeContentType[xmlAttributeValue] = v;
                } 
            }
            string value = d.Value(name);
            if (value != null && _dictionaryDangerousGoodsPackingCodeContentType.ContainsKey(value))
                return _dictionaryDangerousGoodsPackingCodeContentType[value];
            throw new ArgumentException("DangerousGoodsPackingCodeContentType invalid enum value " + value, name);
        }
        #endregion

        #region DocumentNameCodeContentType

        /// <summary>
        /// Keyed by serialized name, with the table built once from every value that Enum.GetValues
        /// returns for the type.
        /// </summary>
        public static DocumentNameCodeContentType DocumentNameCodeContentType(this Dictionary<string, string> d, string name)
        {
            // building the dictionary on first access
            if (_dictionaryDocumentNameCodeContentType == null)
            {
                _dictionaryDocumentNameCodeContentType = new Dictionary<string, DocumentNameCodeContentType>();
                foreach (DocumentNameCodeContentType v in Enum.GetValues(typeof(DocumentNameCodeContentType)))
                {
                    var xmlAttributeValue = v.GetXmlEnumAttributeValueFromEnum<DocumentNameCodeContentType>();
                    if(xmlAttributeValue != null)
                        _dictionaryDocumentNameCodeContentType[xmlAttributeValue] = v;
                } 
            }
            string value = d.Value(name);
            if (value != null && _dictionaryDocumentNameCodeContentType.ContainsKey(value))
                return _dictionaryDocumentNameCodeContentType[value];
            throw new ArgumentException("DocumentNameCodeContentType invalid enum value " + value, name);
        }
        #endregion

        #region ActorRepresentativeRole

        /// <summary>
        /// Keyed by serialized name. The table is filled on the first call and kept for all later
        /// calls, across every dictionary passed in.
        /// </summary>
        public static ActorRepresentativeRole ActorRepresentativeRole(this Dictionary<string, string> d, string name)
        {
            // building the dictionary on first access
            if(_dictionaryActorRepresentativeRole == null)
            {
                _dictionaryActorRepresentativeRole = new Dictionary<string, ActorRepresentativeRole>();
                foreach (ActorRepresentativeRole v in Enum.GetValues(typeof(ActorRepresentativeRole)))
                {
                    var xmlAttributeValue = v.GetXmlEnumAttributeValueFromEnum<ActorRepresentativeRole>();
                    if(xmlAttributeValue != null)
                        _dictionaryActorRepresentativeRole[xmlAttributeValue] = v;
                } 
            }
            string value = d.Value(name);
            if (value != null && _dictionaryActorRepresentativeRole.ContainsKey(value))
                return _dictionaryActorRepresentativeRole[value];
            throw new ArgumentException("ActorRepresentativeRole invalid enum value " + value, name);
        }
        #endregion

        #region TransportTypeEnum

        /// <summary>
        /// Keyed by serialized name. The text must match the XML form of the member exactly and
        /// case-sensitively.
        /// </summary>
        public static TransportTypeEnum TransportTypeEnum(this Dictionary<string, string> d, string name)
        {
            // building the dictionary on first access
            if (_dictionaryTransportTypeEnum == null)
            {
                _dictionaryTransportTypeEnum = new Dictionary<string, TransportTypeEnum>();
                foreach (TransportTypeEnum v in Enum.GetValues(typeof(TransportTypeEnum)))
                {
                    var xmlAttributeValue = v.GetXmlEnumAttributeValueFromEnum<TransportTypeEnum>();
                    if (xmlAttributeValue != null)
                        _dictionaryTransportTypeEnum[xmlAttributeValue] = v;
                }
            }
            string value = d.Value(name);
            if (value != null && _dictionaryTransportTypeEnum.ContainsKey(value))
                return _dictionaryTransportTypeEnum[value];
            throw new ArgumentException("TransportTypeEnum invalid enum value " + value, name);
        }
        #endregion

        /// <summary>
        /// Returns the text a member serializes as: XmlEnumAttribute.Name first, then
        /// EnumMemberAttribute.Value, then the member name. It returns null when TEnum is not an
        /// enum, or when ToString yields no declared member name. For example, casting 99 to an
        /// enum with no such member gives "99", GetMember finds nothing, and the result is null.
        /// </summary>
        public static string GetXmlEnumAttributeValueFromEnum<TEnum>(this TEnum value)
            where TEnum : struct, IConvertible
        {
            Type type = typeof(TEnum);

            if (!type.IsEnum)
                return null;

            // Finds the field whose name equals the value's text. Combined flag text such as "A,
            // B" matches no single member and takes the null path.
            var member = type.GetMember(value.ToString()).FirstOrDefault();
            if (member == null)
                return null;

            // Passing false skips inherited attributes. If several XmlEnum attributes were
            // present, only the first one returned would be used.
            var attribute = member
                .GetCustomAttributes(false)
                .OfType<System.Xml.Serialization.XmlEnumAttribute>()
                .FirstOrDefault();

            if (attribute == null)
            {
                // EnumMember is consulted only when no XmlEnum attribute exists, so XmlEnum wins
                // when a member carries both.
                var emAttribute = member
                .GetCustomAttributes(false)
                .OfType<System.Runtime.Serialization.EnumMemberAttribute>()
                .FirstOrDefault();
                if (emAttribute == null)
                {
                    // With neither attribute present, the member's own identifier becomes the
                    // serialized text.
                    return value.ToString();
                }
                return emAttribute.Value;
            }

            return attribute.Name;
        }
        #endregion
    }
}
