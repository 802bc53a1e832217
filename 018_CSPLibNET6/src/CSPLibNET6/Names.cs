/*
 * Gathers named constants for certificate extensions, name attribute types, a GeneralName choice,
 * one error code and algorithm and PKIX access OIDs. Most values are taken from Constants or
 * RSASigner rather than written out, so those classes decide the numbers and these names only give
 * other spellings. Being const, each value is copied into the assemblies that use it when they are
 * compiled, so a change at the source reaches them only after they are rebuilt.
 */
namespace CSPLibNET
{
	/// <summary>
	/// Certificate extension numbers under 2.5.29 (Codec.ExtOID).
	/// </summary>
	public static class ExtNames
	{
		public const int id_ce_subjectDirectoryAttributes = Constants.IDsubjectDirectoryAttributes;
		public const int id_ce_subjectKeyIdentifier = Constants.IDsubjectKeyIdentifier;
		public const int id_ce_keyUsage = Constants.IDkeyUsage;
		public const int id_ce_subjectAltName = Constants.IDsubjectAltName;
		public const int id_ce_issuerAltName = Constants.IDissuerAltName;
		public const int id_ce_basicConstraints = Constants.IDbasicConstraints;
		public const int id_ce_cRLDistributionPoints = Constants.IDcRLDistributionPoints;
		public const int id_ce_certificatePolicies = Constants.IDcertificatePolicies;
		public const int id_ce_authorityKeyIdentifier = Constants.IDauthorityKeyIdentifier;
		public const int id_ce_extKeyUsage = Constants.IDextKeyUsage;
		public const int id_ce_freshestCRL = Constants.IDfreshestCRL;
	}

	/// <summary>
	/// Repeats two of the ExtNames values, so both classes always give the same numbers for these
	/// extensions.
	/// </summary>
	public static class ExtensionCode
	{
		public const int id_ce_subjectDirectoryAttributes = ExtNames.id_ce_subjectDirectoryAttributes;
		public const int id_ce_subjectKeyIdentifier = ExtNames.id_ce_subjectKeyIdentifier;
	}

	/// <summary>
	/// Attribute type numbers of names under 2.5.4 (Codec.NameOID).
	/// </summary>
	public static class NameOIDType
	{
		public const int CN = Constants.IDcommonName;
		public const int Surname = Constants.IDsurname;
		public const int SerialNumber = Constants.IDserialNumber;
		public const int Country = Constants.IDcountryName;
		public const int Locality = Constants.IDlocalityName;
		public const int Province = Constants.IDstateOrProvinceName;
		public const int StreetAddress = Constants.IDstreetAddress;
		public const int Organization = Constants.IDorganizationName;
		public const int OrganizationUnit = Constants.IDorganizationalUnitName;
		public const int Title = Constants.IDtitle;
		public const int PostalCode = Constants.IDpostalCode;
		public const int TelephoneNumber = Constants.IDtelephoneNumber;
		public const int GivenName = Constants.IDgivenName;
		public const int DnQualifier = Constants.IDdnQualifier;
	}

	/// <summary>
	/// GeneralName choices (RFC 5280).
	/// </summary>
	public static class GeneralNameType
	{
		public const int RfcName = 1;
	}

	public enum CryptoLibErrorCode
	{
		/// <summary>
		/// The value sits among the plain numeric codes given to CryptoLibException elsewhere, such
		/// as 2003 and 2026, so it should not clash with them.
		/// </summary>
		ECDSA_Params_Not_Found = 2037
	}

	/// <summary>
	/// Object identifiers of algorithms and PKIX access methods.
	/// </summary>
	public static class CP
	{
		/// <summary>
		/// The RSA identifiers forward to RSASigner, so they match what that signer recognises.
		/// </summary>
		public const string rsaEncryption = RSASigner.RSAOID;
		public const string md2withRSAEncryption = RSASigner.MD2RSAOID;
		public const string md4withRSAEncryption = RSASigner.MD4RSAOID;
		public const string md5withRSAEncryption = RSASigner.MD5RSAOID;
		public const string sha1withRSAEncryption = RSASigner.SHA1RSAOID;
		public const string sha256WithRSAEncryption = RSASigner.SHA256RSAOID;
		public const string sha384WithRSAEncryption = RSASigner.SHA384RSAOID;
		public const string sha512WithRSAEncryption = RSASigner.SHA512RSAOID;
		/// <summary>
		/// Unlike the RSA identifiers, the EC ones are literals: the EC public key type, then ECDSA
		/// with SHA-256, SHA-384 and SHA-512.
		/// </summary>
		public const string id_ecPublicKey = "1.2.840.10045.2.1";
		public const string ecdsa256 = "1.2.840.10045.4.3.2";
		public const string ecdsa384 = "1.2.840.10045.4.3.3";
		public const string ecdsa512 = "1.2.840.10045.4.3.4";
		public const string id_pe_authorityInfoAccess = Constants.AuthorityInfoAccessOID;
		public const string id_pe_subjectInfoAccess = Constants.SubjectInfoAccessOID;
		public const string id_pkix_ad_ocsp = Constants.ad_ocspOID;
		public const string id_pkix_ad_caIssuers = Constants.ad_caIssuersOID;
		public const string id_pkix_ad_timeStamping = Constants.ad_timestampingOID;
		public const string id_pkix_ad_caRepository = Constants.ad_caRepositoryOID;
		/// <summary>
		/// Built by appending .1 to the OCSP access method OID, where RFC 6960 puts the basic
		/// response type, so it follows whatever Constants.ad_ocspOID holds.
		/// </summary>
		public const string id_pkix_ocsp_basic = Constants.ad_ocspOID + ".1";
	}
}
