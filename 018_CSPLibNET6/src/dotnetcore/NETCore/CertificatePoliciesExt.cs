using System;

namespace CSPLibNET
{
	/// <summary>
	/// Extension CertificatePolicies.
	/// </summary>
	public class CertificatePoliciesExt: Extension
	{
		/// <summary>
		/// Sequence.
		/// </summary>
		public ObjectTokenList par = new ObjectTokenList();
		/// <summary>
		/// Constructor.
		/// </summary>
		public CertificatePoliciesExt()
		{
			// The policy list is the extension's content.
			content = par;
			// Marked critical by default. updated() is needed so the flag counts as set.
			critical.value = true;
			critical.updated();
		}

		/// <summary>
		/// Return a copy of the current instance.
		/// </summary>
		/// <returns>the copy</returns>
		public override System.Object Clone()
		{
			return new CertificatePoliciesExt();
		}
		/**
		 * Static method to return the OID of this extension.
		 *
		 * @return	A string with the OID value.
		 */
		public static string getoid()
		{
			return Codec.ExtOID((int)Extension.oids.certificatePolicies);
		}
		/// <summary>
			/// Static instance to be used for parsing
			/// </summary>
		public static CertificatePoliciesExt factory = new CertificatePoliciesExt();
	}
}
