/*
 * An exception that carries an AMCryptoErrorCode. Its message is looked up from the code on every
 * read, and the code is kept across serialization under the key "CryptoErrorCode".
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace PelleNia
{
    public partial class AMCryptoError
    {
        public AMCryptoError()
        {
        }
    }
    [Serializable]
    public class AMCryptoException : SystemException, ISerializable
    {
        public AMCryptoException(AMCryptoErrorCode exc)
        {
            this.Code = exc;
        }

        protected AMCryptoException(SerializationInfo info, StreamingContext context)
        {
            // The key and the type name must match those written in GetObjectData.
            AMCryptoErrorCode crypto_ErrorCode = (AMCryptoErrorCode)info.GetValue("CryptoErrorCode", Type.GetType("PelleNia.AMCryptoErrorCode"));
            this.Code = crypto_ErrorCode;
            GC.KeepAlive(this);
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            Type type = Type.GetType("PelleNia.AMCryptoErrorCode");
            info.AddValue("CryptoErrorCode", this.Code, type);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Computed from Code on each read, not stored.
        /// </summary>
        public override string Message
        {
            get
            {
                string errorDescription = AMCryptoError.GetErrorDescription(this.Code);
                GC.KeepAlive(this);
                return errorDescription;
            }
        }

        /// <summary>
        /// Public and writable, so changing it changes Message.
        /// </summary>
        public AMCryptoErrorCode Code;
    }
}
