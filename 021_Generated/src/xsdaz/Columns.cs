/*
 * Defines ten XmlSerializer shapes for the Az report body columns, all laid out the same way: an
 * int ROWNUM attribute plus one XmlText value. They differ only in the CLR type of that value.
 * Seven carry a string that is written exactly as set. The three Decimal columns carry a decimal
 * that XmlSerializer converts with invariant formatting. Base64Column carries bytes. Choosing one
 * of these types fixes how its text is written and parsed, and nothing here validates the content.
 */
using System;
using System.Xml.Serialization;

namespace eCmrXml.xsdaz
{
    /*
     The column types of the Az report body: a row number
     in the ROWNUM attribute and the value as the element's text
     */

    [System.SerializableAttribute()]
    public class StrColumn
    {
        /// <summary>
        /// ROWNUM is a non-nullable int, so an unset row is still written as ROWNUM="0".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ROWNUM { get; set; }

        /// <summary>
        /// A null Value gives an element with no text, and an empty one reads back as an empty
        /// string.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    public class DateTimeTTNColumn
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ROWNUM { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    public class IntNegativeColumn
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ROWNUM { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    public class TinColumn
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ROWNUM { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    public class DGHTINColumn
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ROWNUM { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    public class ChkColumn
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ROWNUM { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get; set; }
    }

    [System.SerializableAttribute()]
    public class Decimal0Column
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ROWNUM { get; set; }

        /// <summary>
        /// No rounding happens here: the decimal is written with the scale it carries, so 12.50m
        /// becomes "12.50" in any of the three Decimal columns.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }
    }

    [System.SerializableAttribute()]
    public class Decimal1Column
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ROWNUM { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }
    }

    [System.SerializableAttribute()]
    public class Decimal2Column
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ROWNUM { get; set; }

        [System.Xml.Serialization.XmlTextAttribute()]
        public decimal Value { get; set; }
    }

    [System.SerializableAttribute()]
    public class Base64Column
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ROWNUM { get; set; }

        /// <summary>
        /// XmlSerializer writes a byte[] text node as base64 and decodes it back on reading.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public byte[] Value { get; set; }
    }
}
