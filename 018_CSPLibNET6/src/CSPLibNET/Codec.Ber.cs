namespace CSPLibNET
{
	public abstract partial class Codec
	{
		// BER tag classes, the constructed bit and the universal tags
		public const int BER_UNIVERSAL = 0x00;
		public const int BER_CONSTRUCTED = 0x20;
		public const int BER_BIT_STRING = 3;
		public const int BER_OCTET_STRING = 4;
		public const int BER_NULL = 5;
		public const int BER_UTF8_STRING = 12;
		public const int BER_SEQUENCE = 16;
		public const int BER_UTC_TIME = 23;
		public const int BER_GENERAL_TIME = 24;

		/// <summary>
		/// Certificate extensions: the last number of their OID (2.5.29.n)
		/// </summary>
		public enum oids
		{
			cRLDistributionPoints = 31,
			certificatePolicies = 32,
			extKeyUsage = 37,
			keyUsage = 15,
			freshestCRL = 46
		}
	}
}
