using System;
namespace CSPLibNET
{

	/// <summary>
	/// A exception thrown when composing an ASN.1 object.
	/// </summary>
	public class EEncode : Exception
	{
		private const long serialVersionUID = -2001837148192857585L;

		/// <summary>
		/// Only prefixes the text; no position is recorded, unlike EDecode.
		/// </summary>
		public EEncode(string message) : base("EEncode: " + message)
		{
		}
	}
}
