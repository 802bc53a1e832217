using System;

namespace CSPLibNET
{
	/// <summary>
	/// Extension FreshestCRL.
	/// This extension implementation is identically to CRLDistributionPointsExt.
	/// </summary>
	public class FreshestCRLExt:CRLDistributionPointsExt
	{

		/// <summary>
		/// Clone function
		/// </summary>
		/// <returns>the cloned instance</returns>
		public override System.Object Clone()
		{
			// Overridden so clones keep this type and not the base type.
			return new FreshestCRLExt();
		}

		/// <summary>
		/// Return the OID with which this extension is associated.
		/// </summary>
		/// <returns>the OID of this extension</returns>
		public static string getoid()
		{
			// Static, so it hides the base getoid rather than overriding it. Call it through
			// FreshestCRLExt.
			return Codec.ExtOID((int)Extension.oids.freshestCRL);
		}
		public FreshestCRLExt():base(){
		}
		/// <summary>
			/// Static instance member of the class allowing the complier to create
			/// and decode object directly from source.
			/// </summary>
		public static FreshestCRLExt factory = new FreshestCRLExt();
	}
}
