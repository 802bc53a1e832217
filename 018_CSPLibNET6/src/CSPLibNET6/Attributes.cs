namespace CSPLibNET
{
	/// <summary>PKCS #9 extensionRequest: SET { Extensions }.</summary>
	public class ExtensionReq : AttributeValues
	{
		public ExtensionReq() : base()
		{
			of(new ObjectTokenList().of(Certificate.ExtensionToken));
		}

		public static string getoid() { return "1.2.840.113549.1.9.14"; }
		public override object Clone() { return new ExtensionReq(); }
		public static new ExtensionReq factory = new ExtensionReq();
	}

	/// <summary>CAdES certificate-values: SET { SEQUENCE OF Certificate }.</summary>
	public class CertificateValues : AttributeValues
	{
		public Sequence certificates = new Sequence();

		public CertificateValues() : base()
		{
			add(certificates.of(Certificate.factory));
		}

		public static string getoid() { return "1.2.840.113549.1.9.16.2.23"; }
		public override object Clone() { return new CertificateValues(); }
	}

	/// <summary>CRL entry extension reasonCode (2.5.29.21): ENUMERATED.</summary>
	public class CrlReasonsExt : Extension
	{
		public Enumerated reason = new Enumerated();

		public CrlReasonsExt() : base() { content = reason; }
		public override object Clone() { return new CrlReasonsExt(); }
		public static string getoid() { return ExtOID(Constants.IDcRLReason); }
		public static CrlReasonsExt factory = new CrlReasonsExt();
	}

	/// <summary>CRL entry extension invalidityDate (2.5.29.24): GeneralizedTime.</summary>
	public class InvalidityDateExt : Extension
	{
		public Time date = new Time(true);

		public InvalidityDateExt() : base() { content = date; }
		public override object Clone() { return new InvalidityDateExt(); }
		public static string getoid() { return ExtOID(Constants.IDinvalidityDate); }
		public static InvalidityDateExt factory = new InvalidityDateExt();
	}

	/// <summary>The parameter of a prime field (X9.62 prime-field): the prime p.</summary>
	public class PrimeFieldId : LongInteger
	{
		public static string getoid() { return "1.2.840.10045.1.1"; }
		public override object Clone() { return new PrimeFieldId(); }

		/// <summary>p, big-endian two's complement.</summary>
		public byte[] getBytes() { return concat(new byte[1], reverse(value)); }
	}

	// The attributes and parameters of the DALNEZA key container. The repository names no OIDs for them: they are
	// given under 1.3.6.1.4.1.19398.1.1.2, beside the 1.3.6.1.4.1.19398.1.1.4 request attributes of Constants.

	/// <summary>Seed parameters of the random generator of a key container.</summary>
	public class DALNEZAPrivateKeyPRNGParameters : AttributeValues
	{
		public DALNEZAPrivateKeyPRNGParameters() : base(new OctetString()) { }
		public static string getoid() { return "1.3.6.1.4.1.19398.1.1.2.1"; }
		public override object Clone() { return new DALNEZAPrivateKeyPRNGParameters(); }
	}

	/// <summary>The algorithm and parameters of the second (key agreement) key.</summary>
	public class DALNEZAPrivateKey2Parameters : AttributeValues
	{
		public DALNEZAPrivateKey2Parameters() : base(new ObjectToken()) { }
		public static string getoid() { return "1.3.6.1.4.1.19398.1.1.2.2"; }
		public override object Clone() { return new DALNEZAPrivateKey2Parameters(); }
	}

	/// <summary>The second (key agreement) private key.</summary>
	public class DALNEZAPrivateKey2Key : AttributeValues
	{
		public DALNEZAPrivateKey2Key() : base(new BitString()) { }
		public static string getoid() { return "1.3.6.1.4.1.19398.1.1.2.4"; }
		public override object Clone() { return new DALNEZAPrivateKey2Key(); }
	}

	public class DALNEZAPublicKeyIdentifierAttribute : PublicKeyIdentifierAttribute
	{
		public static new string getoid() { return "1.3.6.1.4.1.19398.1.1.2.5"; }
		public override object Clone() { return new DALNEZAPublicKeyIdentifierAttribute(); }
	}

	public class DALNEZAPublicKey2IdentifierAttribute : PublicKeyIdentifierAttribute
	{
		public static new string getoid() { return "1.3.6.1.4.1.19398.1.1.2.6"; }
		public override object Clone() { return new DALNEZAPublicKey2IdentifierAttribute(); }
	}
}
