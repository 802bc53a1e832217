using System;

namespace CSPLibNET
{
	/**
	 * Extension Extended Key Usage.
	 * Defines a list of purposes that may be specified rather than, or
	 * in addition to, the cert_sign bit in the key usage extension.
	 */
	public class ExtKeyUsageExt: Extension
	{
		/**
		 * Purposes.
		 */
		public Sequence par = new Sequence();
		/**
		 * Constructor.
		 */
		public ExtKeyUsageExt()
		{
			// Decoded purposes are built from the ObjectIdentifier prototype.
			content = par;
			par.of(ObjectIdentifier.factory);
		}

		/**
		 * Clone.
		 * @return	The clone.
		 */
		public override System.Object Clone()
		{
			return new ExtKeyUsageExt();
		}
		/**
		 * Get OID.
		 */
		public static string getoid()
		{
			return Codec.ExtOID((int)Extension.oids.extKeyUsage);
		}
		/**
		 * Get element.
		 * @return		the element.
		 */
		public ObjectIdentifier get(int i)
		{
			// Returns null for an index past the end or for an element that is not an OID.
			if (i >= par.count() || !(par.at(i) as ObjectIdentifier != null))
			{
				return null;
			}
			return (ObjectIdentifier)par.at(i);
		}
		/**
		 * Put element.
		 * @param		string with the OID to be put in the sequence.
		 */
		public void put(string _oid)
		{
			// The string is not checked here. A malformed OID only fails, with EEncode, when
			// encoded.
			par.add(new ObjectIdentifier(_oid));
		}
		/**
		 * Static instance.
		 */
		public static ExtKeyUsageExt factory = new ExtKeyUsageExt();
	}
}
