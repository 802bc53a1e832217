using System;

namespace CSPLibNET
{
	/// <summary>
	/// An error of the library, with its code.
	/// </summary>
	public class CryptoLibException : Exception
	{
		public CryptoLibException(string message) : base(message) { }

		public CryptoLibException(int errorCode, string message) : base(message)
		{
			HResult = errorCode;
		}
	}
}
