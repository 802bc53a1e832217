using System.Text;

namespace CSPLibNET
{
	/// <summary>
	/// The content of a CMS ContentInfo (RFC 5652): [0] EXPLICIT around the content. Data is an OCTET STRING;
	/// other contents are written as they are, or inside an OCTET STRING when useCMS is set (eContent of
	/// a signed message), and read in either form.
	/// </summary>
	public class CMSContent : Token, Interface.StoreOid, Interface.ByteStorage
	{
		public const string CMS = "1.2.840.113549.1.7.";
		public const string dataOID = CMS + "1";
		public const string signedDataOID = CMS + "2";
		public const string envelopedDataOID = CMS + "3";
		public const string encryptedDataOID = CMS + "6";

		protected internal string oid = dataOID;
		protected internal Codec content = new OctetString();
		/// <summary>The content is held in an OCTET STRING.</summary>
		public bool useCMS = false;

		public static CMSContent factory = new CMSContent();

		public CMSContent() : base()
		{
			@in(0xA0);
		}

		public CMSContent(byte[] data) : this()
		{
			setBytes(data);
		}

		public static string getoid() { return dataOID; }
		public virtual string getName() { return "Data"; }
		public virtual CMSContent getObject() { return this; }
		public override object Clone() { return new CMSContent(); }
		public void setOID(string _oid) { oid = _oid; }
		public string getOID() { return oid; }

		/// <summary>The bytes of the content: the data, or the encoding of a structured content.</summary>
		public virtual byte[] getBytes()
		{
			return content is OctetString ? ((OctetString)content).value : content.EncodeByteArray();
		}

		public virtual void setBytes(byte[] value)
		{
			if (content is OctetString)
				((OctetString)content).setValue(value);
			else
				content.DecodeByteArray(value);
			updated();
		}

		public override void DecodeBody(bytesource src)
		{
			if (!(content is OctetString) && !src.eof() && src.peek() == BER_OCTET_STRING)
			{
				OctetString wrapped = new OctetString();
				wrapped.Decode(src);
				content.DecodeByteArray(wrapped.value);
				useCMS = true;
			}
			else
				content.Decode(src);
		}

		public override void EncodeBody(bytesink buf)
		{
			if (useCMS && !(content is OctetString))
			{
				OctetString wrapped = new OctetString();
				wrapped.value = content.EncodeByteArray();
				wrapped.Encode(buf);
			}
			else
				content.Encode(buf);
		}

		public override void PrintBody(StringBuilder buf, string indent)
		{
			buf.Append(getName()).Append(' ');
			content.Print(buf, indent);
		}

		/// <summary>The certificate has this key identifier.</summary>
		public static bool Same(OctetString keyId, Certificate cert)
		{
			return keyId.value != null && Utils.Equals(keyId.value, cert.getSubjectKeyId());
		}

		/// <summary>The private key has this public key identifier.</summary>
		public static bool Same(OctetString keyId, Interface.PrivateKeyInfo sk)
		{
			return keyId.value != null && Utils.Equals(keyId.value, sk.getPublicKeyId());
		}

		/// <summary>The certificate has this issuer and serial number.</summary>
		public static bool Same(IssuerAndSerialNumber id, Certificate cert)
		{
			return Same(id.issuer, id.sn.value, cert);
		}

		/// <summary>The certificate has this issuer and serial number.</summary>
		public static bool Same(RDNSequence issuer, byte[] serialNumber, Certificate cert)
		{
			return serialNumber != null && Utils.Equals(serialNumber, cert.serialNumber.value)
				&& Utils.Equals(issuer.EncodeByteArray(), cert.issuer.EncodeByteArray());
		}

		/// <summary>The signer identifier names the certificate.</summary>
		public static bool Same(SignerIdentifier sid, Certificate cert)
		{
			return sid.index == 1 ? Same(sid.id, cert) : Same(sid.name, sid.sn.value, cert);
		}

		/// <summary>Two serial numbers are equal.</summary>
		public static bool Same(LongInteger a, LongInteger b)
		{
			return Utils.Equals(a.value, b.value);
		}
	}
	/// <summary>IssuerAndSerialNumber ::= SEQUENCE { issuer Name, serialNumber INTEGER }</summary>
	public class IssuerAndSerialNumber : Sequence
	{
		public RDNSequence issuer = new RDNSequence();
		public UaSerialNumber sn = new UaSerialNumber();

		public IssuerAndSerialNumber() : base()
		{
			add(issuer);
			add(sn);
		}

		public override object Clone() { return new IssuerAndSerialNumber(); }
	}

	/// <summary>SignerIdentifier ::= CHOICE { issuerAndSerialNumber, subjectKeyIdentifier [0] }</summary>
	public class SignerIdentifier : Choice
	{
		public Sequence issuerAndSerialNumber = new Sequence();
		public RDNSequence name = new RDNSequence();
		public UaSerialNumber sn = new UaSerialNumber();
		public OctetString id = new OctetString();

		public SignerIdentifier() : base()
		{
			add(issuerAndSerialNumber.add(name).add(sn));
			add(Token.IMPLICIT(0x80, id));
		}

		public override object Clone() { return new SignerIdentifier(); }

		public void setid(byte[] keyId)
		{
			id.setValue(keyId);
		}

		public void setsn(RDNSequence issuer, byte[] serialNumber)
		{
			name.CopyFrom(issuer);
			sn.value = serialNumber;
			sn.updated();
			issuerAndSerialNumber.updated();
		}
	}

	/// <summary>EncryptedContentInfo ::= SEQUENCE { contentType, contentEncryptionAlgorithm, encryptedContent [0] IMPLICIT OPTIONAL }</summary>
	public class EncryptedContentInfo : Sequence
	{
		public ObjectIdentifier type = new ObjectIdentifier();
		public ObjectToken encrAlg = new ObjectToken();
		public OctetString encrContent = new OctetString();

		public EncryptedContentInfo() : base()
		{
			add(type);
			add(encrAlg);
			add(Token.IMPLICIT(0x80, encrContent.optional()));
		}

		public override object Clone() { return new EncryptedContentInfo(); }
	}

	/// <summary>
	/// EncryptedData ::= SEQUENCE { version, encryptedContentInfo, unprotectedAttrs [1] IMPLICIT OPTIONAL } (RFC 5652, 8).
	/// </summary>
	public class CMSEncryptedData : CMSContent
	{
		public Sequence contentseq = new Sequence();
		public ShortInteger version = new ShortInteger();
		public EncryptedContentInfo encryptedContentInfo = new EncryptedContentInfo();
		public ObjectTokenList unprotectedAttrs = new ObjectTokenList();

		public CMSEncryptedData() : base()
		{
			oid = encryptedDataOID;
			content = contentseq;
			contentseq.add(version).add(encryptedContentInfo).add(Token.IMPLICIT(0xA1, unprotectedAttrs.@in(0x31).optional()));
		}

		public static new string getoid() { return encryptedDataOID; }
		public override string getName() { return "EncryptedData"; }
		public override object Clone() { return new CMSEncryptedData(); }
	}

	/// <summary>MessageImprint ::= SEQUENCE { hashAlgorithm, hashedMessage OCTET STRING } (RFC 3161)</summary>
	public class MessageImprint : Sequence
	{
		public ObjectToken alg = new ObjectToken();
		public OctetString param = new OctetString();

		public MessageImprint() : base()
		{
			add(alg);
			add(param);
		}

		public override object Clone() { return new MessageImprint(); }
	}

	/// <summary>CertID ::= SEQUENCE { hashAlgorithm, issuerNameHash, issuerKeyHash, serialNumber } (RFC 6960)</summary>
	public class CertificateId : Sequence
	{
		public ObjectToken hashAlgorithm = new ObjectToken();
		public OctetString issuerNameHash = new OctetString();
		public OctetString issuerKeyHash = new OctetString();
		public UaSerialNumber serialNumber = new UaSerialNumber();

		public CertificateId() : base()
		{
			add(hashAlgorithm);
			add(issuerNameHash);
			add(issuerKeyHash);
			add(serialNumber);
		}

		public override object Clone() { return new CertificateId(); }
	}

	/// <summary>
	/// OtherHash ::= CHOICE { sha1Hash OCTET STRING, otherHash SEQUENCE { hashAlgorithm, hashValue } } (RFC 5126).
	/// A new hash is made with SHA-256.
	/// </summary>
	public class OtherHash : Choice
	{
		public OctetString sha1Hash = new OctetString();
		public Sequence otherHash = new Sequence();
		public ObjectToken hashAlgorithm = new ObjectToken();
		public OctetString hashValue = new OctetString();

		public OtherHash() : base()
		{
			add(sha1Hash);
			add(otherHash.add(hashAlgorithm).add(hashValue));
		}

		public override object Clone() { return new OtherHash(); }

		public void EvalHash(byte[] data)
		{
			hashAlgorithm.CreateObject(BaseHasher.SHA256OID);
			hashValue.setValue(((Interface.Hasher)hashAlgorithm.getObject()).EvalHash(data));
			otherHash.updated();
			select(1);
		}

		public bool VerifyHash(byte[] data)
		{
			if (index == 0)
				return Utils.Equals(sha1Hash.value, BaseHasher.SHA1.EvalHash(data));
			if (index == 1 && hashAlgorithm.getObjectAnyway() is Interface.Hasher)
				return Utils.Equals(hashValue.value, ((Interface.Hasher)hashAlgorithm.getObject()).EvalHash(data));
			return false;
		}
	}

	/// <summary>
	/// DistributionPoint ::= SEQUENCE { distributionPoint [0] DistributionPointName OPTIONAL, reasons [1] OPTIONAL,
	/// cRLIssuer [2] OPTIONAL }; DistributionPointName ::= CHOICE { fullName [0] GeneralNames, nameRelativeToCRLIssuer [1] RDN }
	/// </summary>
	public class DistributionPoint : Sequence
	{
		public Choice name = new Choice();
		public GeneralNames fullName = new GeneralNames();
		public RDN nameRelativeToCRLIssuer = new RDN();
		public BitString reasons = new BitString();
		public GeneralNames cRLIssuer = new GeneralNames();

		public static DistributionPoint factory = new DistributionPoint();

		public DistributionPoint() : base()
		{
			name.add(Token.IMPLICIT(0xA0, fullName)).add(Token.IMPLICIT(0xA1, nameRelativeToCRLIssuer));
			add(Token.EXPLICIT(0x80, name).optional());
			add(Token.IMPLICIT(0x81, reasons.optional()));
			add(Token.IMPLICIT(0xA2, cRLIssuer.optional()));
		}

		public override object Clone() { return new DistributionPoint(); }
	}

	/// <summary>CertificateList (RFC 5280): a CRL, kept as its TBSCertList, algorithm and signature.</summary>
	public class CertificateList : Sequence
	{
		public Sequence tbsCertList = new Sequence();
		public ObjectToken signatureAlgorithm = new ObjectToken();
		public BitString signature = new BitString();

		public CertificateList() : base()
		{
			add(tbsCertList.of(AnyToken.factory));
			add(signatureAlgorithm);
			add(signature);
		}

		public override object Clone() { return new CertificateList(); }
	}

	/// <summary>CrlValidatedID ::= SEQUENCE { crlHash OtherHash, crlIdentifier CrlIdentifier OPTIONAL } (RFC 5126)</summary>
	public class CrlValidatedID : Sequence
	{
		public OtherHash crlHash = new OtherHash();
		public Sequence crlIdentifier = new Sequence();

		public CrlValidatedID() : base()
		{
			add(crlHash);
			add(crlIdentifier.of(AnyToken.factory).optional());
		}

		public override object Clone() { return new CrlValidatedID(); }
	}

	/// <summary>OcspResponsesID ::= SEQUENCE { ocspIdentifier, ocspRepHash OtherHash OPTIONAL } (RFC 5126)</summary>
	public class OcspResponsesID : Sequence
	{
		public Sequence ocspIdentifier = new Sequence();
		public OtherHash ocspRepHash = new OtherHash();

		public OcspResponsesID() : base()
		{
			add(ocspIdentifier.of(AnyToken.factory));
			add(ocspRepHash.optional());
		}

		public override object Clone() { return new OcspResponsesID(); }
	}

	/// <summary>
	/// The value of a PKCS #12 SafeBag after its bagId: bagValue [0] EXPLICIT and bagAttributes SET OF OPTIONAL.
	/// value holds the bag value: the whole encoding for a bag of any tag, else the body of its tag.
	/// </summary>
	public class SafeBag : Token
	{
		public int bagType;
		public int valueTag;
		public byte[] value;
		public ObjectTokenList bagAttributes = new ObjectTokenList();

		public SafeBag(int _bagType, int _valueTag) : base()
		{
			bagType = _bagType;
			valueTag = _valueTag;
			bagAttributes.@in(0x31).optional();
		}

		public static string getoid() { return Constants.bagTypeOID; }
		public override object Clone() { return new SafeBag(bagType, valueTag); }

		public override bytesource Decode(bytesource src)
		{
			AnyToken holder = new AnyToken();
			holder.@in(0xA0);
			holder.Decode(src);
			bytesource inner = new bytesource(holder.value);
			if (valueTag == 0x10000)
				value = holder.value;
			else
			{
				AnyToken v = new AnyToken();
				v.@in(valueTag);
				v.Decode(inner);
				value = v.value;
			}
			bagAttributes.Decode(src);
			m_updated = true;
			return src;
		}

		public override void Encode(bytesink buf)
		{
			AnyToken holder = new AnyToken();
			holder.@in(0xA0);
			if (valueTag == 0x10000)
				holder.value = value;
			else
			{
				AnyToken v = new AnyToken();
				v.@in(valueTag);
				v.value = value;
				holder.value = v.EncodeByteArray();
			}
			holder.Encode(buf);
			bagAttributes.Encode(buf);
		}
	}

	/// <summary>CertBag: an X.509 certificate (1.2.840.113549.1.9.22.1) in an OCTET STRING.</summary>
	public class CertificateBag : SafeBag
	{
		public const string x509CertificateOID = "1.2.840.113549.1.9.22.1";

		public CertificateBag() : base(3, 0x10000) { }

		public static new string getoid() { return Constants.certBagOID; }
		public override object Clone() { return new CertificateBag(); }

		/// <summary>CertBag ::= SEQUENCE { certId (x509Certificate), certValue [0] EXPLICIT OCTET STRING }</summary>
		static Sequence bag(OctetString cert)
		{
			Sequence bag = new Sequence();
			bag.add(new ObjectIdentifier(x509CertificateOID)).add(Token.EXPLICIT(0xA0, cert));
			return bag;
		}

		/// <summary>Reads the bag; value is then the encoded certificate.</summary>
		public override bytesource Decode(bytesource src)
		{
			bytesource rest = base.Decode(src);
			OctetString cert = new OctetString();
			bag(cert).DecodeByteArray(value);
			value = cert.value;
			return rest;
		}

		public override void Encode(bytesink buf)
		{
			byte[] cert = value;
			OctetString octets = new OctetString();
			octets.setValue(cert);
			value = bag(octets).EncodeByteArray();
			base.Encode(buf);
			value = cert;
		}

		public byte[] getLocalPublicKeyId()
		{
			Codec attr = bagAttributes.get(PublicKeyIdentifierAttributeP9.getoid());
			return attr is PublicKeyIdentifierAttribute ? ((PublicKeyIdentifierAttribute)attr).id.value : null;
		}
	}

	/// <summary>An attribute that holds a key identifier: SET { OCTET STRING }.</summary>
	public class PublicKeyIdentifierAttribute : Set
	{
		public OctetString id = new OctetString();

		public static PublicKeyIdentifierAttribute factory = new PublicKeyIdentifierAttribute();

		public PublicKeyIdentifierAttribute() : base()
		{
			add(id);
		}

		/// <summary>The identifier of the public key of a private key in the cnt key format.</summary>
		public static string getoid() { return "1.3.6.1.4.1.19398.1.1.2.3"; }
		public override object Clone() { return new PublicKeyIdentifierAttribute(); }
	}

	/// <summary>PKCS #9 localKeyId (RFC 2985).</summary>
	public class PublicKeyIdentifierAttributeP9 : PublicKeyIdentifierAttribute
	{
		public static new string getoid() { return "1.2.840.113549.1.9.21"; }
		public override object Clone() { return new PublicKeyIdentifierAttributeP9(); }
	}

}
