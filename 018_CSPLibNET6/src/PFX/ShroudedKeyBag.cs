/*
 * A safe bag for an encrypted key that reads and writes a local public key identifier attribute.
 */
using System;

namespace CSPLibNET
{
    public class ShroudedKeyBag : SafeBag
    {

        public ShroudedKeyBag() : base(2, 0x10000) {}

        public static String getoid() {
            return "1.2.840.113549.1.12.10.1.2";
        }

        public override object Clone() {
            return new ShroudedKeyBag();
        }

        /// <summary>
        /// Returns null when the attribute is missing or is not a PublicKeyIdentifierAttribute.
        /// </summary>
        public byte[] getLocalPublicKeyId() {
            Codec attr = bagAttributes.get(PublicKeyIdentifierAttributeP9.getoid());
            if(attr is PublicKeyIdentifierAttribute){
                return ((PublicKeyIdentifierAttribute)attr).id.value;
            }
            return null;
        }

        /// <summary>
        /// Clears every bag attribute first, so only the new identifier remains. Then marks the
        /// attributes updated so they are encoded.
        /// </summary>
        public void setLocalPublicKeyId(byte[] id) {
            bagAttributes.clear();
            ((PublicKeyIdentifierAttributeP9)bagAttributes.put(PublicKeyIdentifierAttributeP9.getoid())).id.value = id;
            bagAttributes.updated();
        }
    }
}
