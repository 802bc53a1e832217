/*
 * An OCSP nonce extension whose nonce bytes are the raw value of @params. setNonce marks that
 * value updated so it is encoded.
 */
using System;

namespace CSPLibNET
{
    public class OcspNonceExt : Extension
    {
        /// <summary>
        /// Marks the critical field updated as soon as the object is built.
        /// </summary>
        public OcspNonceExt() : base() {
            critical.updated();
        }

        public static String getoid() {
            return "1.3.6.1.5.5.7.48.1.2";
        }

        public override object Clone() {
            return new OcspNonceExt();
        }

        public byte[] getNonce() {
            return @params.value;
        }

        public void setNonce(byte[] nonce) {
            @params.value = nonce;
            @params.updated();
        }
    }
}
