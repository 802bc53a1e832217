using System;

namespace CSPLibNET
{
	/// <summary>
	/// An error of the library, with its code.
	/// </summary>
	public class CryptoLibException : Exception
	{
		public CryptoLibException(string message) : base(message) { }

		public CryptoLibException(CryptoLibErrorCode errorCode) : this((int)errorCode, errorCode.ToString()) { }

		public CryptoLibException(int errorCode, string message) : base(message)
		{
			HResult = errorCode;
		}
	}
}
