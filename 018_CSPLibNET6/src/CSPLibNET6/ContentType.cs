/*
 * Wraps one object identifier as an attribute value under OID 1.2.840.113549.1.9.3. The string
 * constructor stores the given dotted OID in type.value, while the default constructor sets none.
 */
using System;

namespace CSPLibNET
{
    // Type of message content (content-type)
    /// <summary>
    /// Type of message content (content-type)
    /// </summary>
    public class ContentType : AttributeValues
    {
        public ObjectIdentifier type = new ObjectIdentifier();

        public ContentType() : base()
        {
            add(type);
        }

        public ContentType(string _value) : base()
        {
            add(type);
            type.value = _value;
        }

        public static new string getoid()
        {
            return "1.2.840.113549.1.9.3";
        }

        /// <summary>
        /// Builds a new ContentType, so the stored OID is not carried over.
        /// </summary>
        public override object Clone()
        {
            ContentType copy = new ContentType();
            return copy;
        }
    }
}
