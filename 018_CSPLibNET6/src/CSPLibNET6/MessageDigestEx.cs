/*
 * Holds one octet string, the digest, as an attribute value under OID 1.2.840.113549.1.9.4.
 */
namespace CSPLibNET
{
    // Digest Value (message-digest)
    /// <summary>
    /// Digest Value (message-digest)
    /// </summary>
    public class MessageDigestEx : AttributeValues
    {
        public OctetString digest = new OctetString();

        public MessageDigestEx() : base()
        {
            add(digest);
        }

        public MessageDigestEx(byte[] digestValue) : base()
        {
            add(digest);
            digest.value = Utils.clone(digestValue);
        }

        public static new string getoid()
        {
            return "1.2.840.113549.1.9.4";
        }

        /// <summary>
        /// Returns a fresh instance with an empty digest, without copying the value held by this
        /// one.
        /// </summary>
        public override object Clone()
        {
            MessageDigestEx copy = new MessageDigestEx();
            return copy;
        }
    }
}
