using System;

namespace CSPLibNET
{
	/// <summary>
	///Type GeneralName.
	///                  
	///   GeneralName ::= CHOICE {
	///        otherName                       [0]     IMPLICIT OtherName,
	///        rfc822Name                      [1]     IMPLICIT IA5String,
	///        dNSName                         [2]     IMPLICIT IA5String,
	///        x400Address                     [3]     IMPLICIT ORAddress,
	///        directoryName                   [4]     IMPLICIT Name,
	///        ediPartyName                    [5]     IMPLICIT EDIPartyName,
	///        uniformResourceIdentifier       [6]     IMPLICIT IA5String,
	///        iPAddress                       [7]     IMPLICIT OCTET STRING,
	///        registeredID                    [8]     IMPLICIT OBJECT IDENTIFIER }
	/// </summary>
	public class GeneralName : AnyToken
	{
		/// <summary>
		/// Values are the context tag numbers of the CHOICE alternatives.
		/// </summary>
		public const int otherName = 0;
		public const int rfc822Name = 1;
		public const int dNSName = 2;
		public const int x400Address = 3;
		public const int directoryName = 4;
		public const int ediPartyName = 5;
		public const int uRI = 6;
		public const int iPAddress = 7;
		public const int registeredID = 8;
		/// <summary>
		/// Marks a value set through setString with an unsupported type.
		/// </summary>
		public const int incorrect = 9;

		/**
		 * Constructor.
		 */
		public GeneralName()
		{
			// Defaults to the URI alternative.
			settype(uRI);
		}
        /**
         * Constructor.
         */
        public GeneralName(int type)
        {
            this.settype(type);
        }
        /**
        * Set type.
        * @return This object.
        */
        public GeneralName settype(int type)
        {
			// 2 << 6 sets the context-specific class bits.
			@in((2 << 6) | type | (7 << 14));
            return this;
        }
        /**
        * Constructor for OtherName
        * @param otherOid The type id of the otherName.
        * @param encodedOtherName Body of the otherName (tagged with 0).
        *                         E.g. GeneralName.OTHERNAME, AttributeValue, VALUE_REQUIRED,EMPTY_AFTER)
        */
        public GeneralName(string otherOid, bytesink encodedOtherName)
        {
			// Context tag [0], constructed: the otherName alternative.
			@in((2 << 6) | (1 << 5));
            bytesink otherNameContent = new bytesink();
            try
            {
                // The type OID comes first in the otherName body, followed by the [0]-wrapped
                // value.
                new ObjectIdentifier(otherOid).Encode(otherNameContent);
            }
            catch (EEncode e)
            {
                throw new System.Exception("Invalid object identifier: " + otherOid);
            }
            new Token().@in((2 << 6) | (1 << 5)).putBody(otherNameContent, encodedOtherName);
            value = otherNameContent.getBytes();
        }

        /**
         * Get type.
         */
        public int gettype()
        {
            // The mask keeps only the tag number, so the class and constructed bits do not affect
            // the type.
            return hastag & 0x1F;
        }
        /**
        * Get internal value as String.
        * The type of the choice must be RFC822Name, DNSName or URI.
        * @return       String. 
        */
        public string getString()
        {
            switch (gettype())
            {
                case rfc822Name:
                case dNSName:
                case uRI:
                    return Codec.StrFromIA5(value);
            }
            // Only the IA5String alternatives can be read as text.
            throw new EDecode(new bytesource(), "GeneralName doesn't contain String");
        }
        /**
        * Set internal value from String and change type to necessary one.
        * @param type Internal value type.
        * @param str text.
        */
        public void setString(int type, string str)
        {
            switch (type)
            {
                case rfc822Name:
                case dNSName:
                case uRI:
                    {
                        AnyString output = new AnyString();
                        // The type is switched before the value is replaced, so tag and value stay
                        // in step.
                        this.settype(type);
                        output.value = str;
                        bytesink bs = new bytesink();
                        output.EncodeBody(bs);
                        this.value = bs.getBytes();
                    }
                    break;
                default:
                    // Unsupported types leave an "incorrect" tag and a null value.
                    this.settype(GeneralName.incorrect);
                    this.value = null;
                    break;
            }
        }
        /**
        * Get internal value as RDNSequence.
        * The type of the choice must be Name.
        * @return       RDNSequence. 
        */
        public RDNSequence getDirectoryName()
        {
            switch (this.gettype())
            {
                case directoryName:
                    {
                        RDNSequence newName = new RDNSequence();
                        newName.DecodeByteArray(value);
                        return (newName);
                    }
            }
            throw new EDecode(new bytesource(), "GeneralName doesn't contain directoryName");
        }
        /**
        * Set internal value as RDNSequence.
        * Set type choice to Name.
        * @param          RDNSequence. 
        */

        public void setDirectoryName(RDNSequence name)
        {
            // Also sets the constructed bit. gettype still reports directoryName.
            settype(directoryName | (1 << 5));
            value = name.EncodeByteArray();
        }
        /**
        * Get internal value.
        * The type of the choice must be OtherName.
        * @param		OID.
        * @return       The body of the otherName, or null. 
        */
        public bytesource getOtherName(string oid)
        {
            // Only the exact constructed [0] tag matches. Any other alternative returns null.
            if (this.hastag == ((2 << 6) | (1 << 5)))
            {
                ObjectIdentifier type = new ObjectIdentifier();
                // Decode the wrapping sequence
                bytesource bs = new bytesource(this.getValue());
                type.Decode(bs);
                // A different type OID returns null, not an error.
                if (Utils.Equals(type.value, oid))
                {
                    // Decode and return the rest of the bit
                    return new Token().@in((2 << 6) | (1 << 5)).getBody(bs);
                }
            }
            return null;
        }

        public override System.Object Clone()
        {
            // Only the type is reapplied. The value is not copied.
            return new GeneralName(this.gettype());
        }
        /**
		 * Static instance, to be used for parsing.
		 */
        public static GeneralName factory = new GeneralName();
    }
}
