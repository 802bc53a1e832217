using System;

namespace CSPLibNET
{
	/// <summary>
	/// Extension Key Usage.
	/// Contains bit string defining the permitted uses for the associated
	/// public key.
	/// </summary>
	public class KeyUsageExt: Extension
	{
		/// <summary>
			/// Key usage bits.
			/// </summary>
		internal BitString par = new BitString();

		/// <summary>
		/// The constructor
		/// </summary>
		public KeyUsageExt()
		{
			// The key usage bits are the extension's content. Unlike the policy extensions,
			// criticality is left unset here.
			content = par;
		}

		/// <summary>
		/// Clone function to allow copy constructors for content inside the extension.
		/// </summary>
		/// <returns></returns>
		public override System.Object Clone()
		{
			return new KeyUsageExt();
		}

		/// <summary>
		/// Get the extension ID of this type of extension.
		/// </summary>
		/// <returns>The extension ID.</returns>
		public static string getoid()
		{
			return Codec.ExtOID((int)Extension.oids.keyUsage);
		}
		/// <summary>
			/// Static object used to define a basic instance of KeyUsageExt
			/// which is the only outside instance ever needed.
			/// </summary>
		public static KeyUsageExt factory = new KeyUsageExt();
	}
}
