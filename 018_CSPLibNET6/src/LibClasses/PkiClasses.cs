/*
 * Models a private key with its algorithm and optional attributes as an ASN.1 structure, and uses
 * it to sign data or hashes and to take part in key agreement. Also defines the CMS SignedData
 * structure, which builds a signer entry (hash, signed attributes, signature, signer identifier)
 * in SetSignature and checks such entries in VerifySignature. The algorithm objects, such as
 * EcdsaSigner, resolved through ObjectToken, supply the hashers and signers that both sides call.
 * EcdsaSigner itself holds the curve parameters (named or explicit), builds an ECDSA context from
 * them, and DER-encodes keys and (r, s) signatures. UAExchangeInfo and UACertReference are plain
 * holders that print themselves as JSON.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CSPLibNET
{
	// Private key info
	public class PrivateKeyInfo : Sequence, Interface.PrivateKeyInfo {
		/// <summary>
		///  Key material format (RFC 5958):
		/// </summary>
		public const int FormatCnt = 1;
		/// <summary>
		/// Key material format: PKCS #8 ASN.1 type PrivateKeyInfo (in contrast
		/// to old PKCS #8 ASN.1 type PrivateKey, which does not contain the
		/// optional attributes).
		/// </summary>
		public const int FormatP8 = 2;

		/// <summary>
		/// Chooses the key material format for every PrivateKeyInfo built later: 0 or 2 selects
		/// FormatCnt, 1 or 3 selects FormatP8. Any other value leaves format at its default of
		/// zero, which Encode treats like the raw P8 form because it is not FormatCnt.
		/// </summary>
		public static int s_keyFormat = 1;
		// Key material format
		public int format;
		// Key data
		public ShortInteger ver = new ShortInteger();
		public ObjectToken alg = new ObjectToken();
		/// <summary>
		/// The key material is encoded in the content field either as an OCTET 
		/// STRING or as a cnt private key.
		/// </summary>
		public byte[] keydata;

		/// <summary>
		/// Filled from keydata on each Encode and read back into keydata on each Decode, so keydata
		/// is the field callers work with.
		/// </summary>
		public OctetString cont = new OctetString();
		public ObjectTokenList attributes = new ObjectTokenList();

		public PrivateKeyInfo() {
			switch (s_keyFormat) {
				case 0:
				case 2:
					format = FormatCnt;
					break;
				case 1:
				case 3:
					format = FormatP8;
					break;
			}
			@add(ver);
			@add(alg);
			@add(cont);
			@add(attributes.@in(0xA0).optional());
		}

		/// <summary>
		/// Make object from private key (as octet string)
		/// </summary>
		/// <param name="privateKey">Private key (as octet string)</param>
		/// <param name="pki">Public key info</param>
		/// <example>
		/// Makes private key info for Bign of 32 bytes (see STB 34.101.45 (5.4.6)):
		/// <code>
		/// new PrivateKeyInfo(new byte[32], pki)
		/// </code>
		/// </example>
		public PrivateKeyInfo(byte[] privateKey, PublicKeyInfo pki)
			: this() {
			// alg and keydata must be set before setPublicKeyId, and format must already be fixed
			// by the default constructor, because setPublicKeyId picks the attribute OID from
			// format.
			ver.value = 0;
			alg.CopyFrom(pki.alg);
			keydata = privateKey;
			updated();
			setPublicKeyId(pki.getKeyId());
		}

		/// <summary>
		/// Returns a new empty instance, not a copy of this key's values.
		/// </summary>
		public override object Clone()
		{
			return new PrivateKeyInfo();
		}

		/// <summary>
		/// Encodes the whole structure, so Encode runs and refreshes cont from keydata first.
		/// </summary>
		public byte[] getToken()
		{
			return EncodeByteArray();
		}
		public Codec getAlgObject()
		{
			return alg.getObjectAnyway();
		}
		public string getAlgOid()
		{
			return alg.oid.getValue();
		}

		/// <summary>
		/// Decodes in place and returns this object, so the call can be chained after the
		/// constructor.
		/// </summary>
		public PrivateKeyInfo setToken(byte[] token) {
			DecodeByteArray(token);
			return this;
		}

		public int getFormat() {
			return format;
		}

		public void setFormat(int format_) {
			this.format = format_;
		}

		/// <summary>
		/// Load key data
		/// </summary>
		public override bytesource Decode(bytesource src)
		{
			// The base decode fills cont first. Its bytes are then tried as a LongInteger wrapper:
			// if they parse, the inner value becomes the key and the format is FormatCnt.
			bytesource rest = base.Decode(src);
			try {
				LongInteger cnt = new LongInteger(); //cnt private key object
				cnt.DecodeByteArray(cont.value);
				keydata = cnt.value; //cnt key material
				format = FormatCnt; //private key format
			}
			catch (EDecode) {
				// If the wrapper does not parse, the octets themselves are the key, and the format
				// switches to FormatP8, so a later Encode writes them back unchanged.
				keydata = cont.value;
				format = FormatP8; //PKCS #8
			}
			return rest;
		}

		/// <summary>
		///  Save key data
		/// </summary>
		public override void Encode(bytesink buf)
		{
			// Mirrors Decode: FormatCnt wraps keydata in a LongInteger encoding before storing it
			// in cont. Any other format stores the raw bytes.
			if (format == FormatCnt) {
				LongInteger cnt = new LongInteger();
				cnt.value = keydata;
				cont.value = cnt.EncodeByteArray();
			}
			else {
				cont.value = keydata;
			}
			base.Encode(buf);
		}

		/// <summary>
		/// Replaces all attributes with a single public key identifier attribute. Its OID depends
		/// on format: FormatCnt uses PublicKeyIdentifierAttribute, and anything else uses the P9
		/// variant.
		/// </summary>
		public void setPublicKeyId(byte[] id) {
			attributes.clear();
			_ = ((PublicKeyIdentifierAttribute)attributes
				.put(format == FormatCnt ? PublicKeyIdentifierAttribute.getoid() : PublicKeyIdentifierAttributeP9.getoid()))
				.id.value = id;
		}

		public byte[] getPublicKeyId() {
			// Accepts either OID, so keys written in either format can be read back.
			PublicKeyIdentifierAttribute attr = (PublicKeyIdentifierAttribute)(attributes
				.get(PublicKeyIdentifierAttribute.getoid()) ?? attributes.get(PublicKeyIdentifierAttributeP9.getoid())); //not correct by RFC 3280, but ...
			// Only a non-empty identifier is returned directly. A missing attribute, a null id or
			// a zero-length value falls through to the recomputation below.
			if (attr?.id?.value?.Length > 0) {
				return attr.id.value;
			}
			// Builds a public key info from this key's algorithm alone. This only serves to find
			// out which signer applies and to compute a key identifier later.
			PublicKeyInfo pubkey = new PublicKeyInfo();
			pubkey.Import(alg.getEncoded(), null);
			if (pubkey.getSigner() is Dstu4145Signer) {
                // Load wrong private key (for Dstu4145) - have old format
				Dstu4145Signer signer = (Dstu4145Signer)pubkey.getSigner();
				Dstu4145 dstu = signer.getCryptoContext();
                try {
					// For Dstu4145 the identifier is derived from the key: public point =
					// calcPublicKey(private key), compressed and encoded as a Dstu4145 public key,
					// then hashed into an identifier by PublicKeyInfo.getKeyId.
					BinaryBuffer bKey = new BinaryBuffer(getBytes());
					BinaryBuffer Q = dstu.compressPoint(dstu.calcPublicKey(bKey));
					byte[] bPublicKey = new Dstu4145Signer.PublicKey(signer).encode(dstu.toByteArray(Q));
					pubkey.setBytes(bPublicKey);
					return pubkey.getKeyId();
				} catch (Exception) {
					// Any failure during the recomputation is swallowed, so the method falls
					// through to return null.
					;
				}
			}
			// Null means no identifier was stored and none could be derived (non-Dstu4145
			// algorithm or failed computation).
			return null;
		}

		public virtual byte[] getBytes()
		{
			return keydata;
		}
		/// <summary>
		/// updated() marks the structure as changed after keydata is replaced.
		/// </summary>
		public virtual void setBytes(byte[] value)
		{
			keydata = value;
			updated();
		}
		public virtual Interface.Signer getSigner()
		{
			return (Interface.Signer)alg.getObject();
		}
		public virtual Interface.Hasher getHasher() {
			return ((Interface.Signer)alg.getObject()).getHasher();
		}

		/// <summary>
		/// Sign data with the private key
		/// </summary>
		/// <param name="message">Data to sign</param>
		/// <param name="signerAlg">Signer algorithm</param>
		/// <param name="hasherAlg">Hasher algorithm, or null to use the signer's hasher</param>
		/// <returns>Signature</returns>
		public virtual byte[] EvalDataSign(byte[] message, ObjectToken signerAlg, ObjectToken hasherAlg)
		{
			// Works on a copy of the caller's token. getObjectAnyway makes the algorithm object
			// exist before the type check below.
			ObjectToken pubkeyAlg = new ObjectToken(signerAlg);
			_ = pubkeyAlg.getObjectAnyway();
			if (pubkeyAlg.getObject() is Interface.Signer) {
				Interface.Signer signer = (Interface.Signer)pubkeyAlg.getObject();
				// The requested signer must accept this key's own algorithm parameters (for
				// example the same curve). Otherwise error 2022 is thrown before any signing
				// happens.
				if (!signer.ValidateParameters((Codec)alg.getObject()))
					throw new CryptoLibException(2022,
						"PublickeyInfo::EvalDataSign. Unacceptable signer parameters");
				// With an explicit hasher token, that hasher must also accept the key parameters
				// (2022) and must resolve to a Hasher (2025). Without one, the signer's default
				// hasher is used.
				if (hasherAlg != null) {
					ObjectToken hasherTokenSignPackage = new ObjectToken(hasherAlg);
					_ = hasherTokenSignPackage.getObjectAnyway();
					if (hasherTokenSignPackage.getObject() is Interface.Hasher) {
						Interface.Hasher hasher = (Interface.Hasher)hasherTokenSignPackage.getObject();
						if (!hasher.ValidateParameters((Codec)alg.getObject()))
							throw new CryptoLibException(2022,
								"PublickeyInfo::EvalDataSign. Unacceptable hasher parameters");
						return signer.EvalDataSign(message, hasher, getBytes());
					}
					else
						throw new CryptoLibException(2025,
							"PublickeyInfo::EvalDataSign. No hasher available");
				}
				else
					return signer.EvalDataSign(message, signer.getHasher(), getBytes());
			}
			else
				throw new CryptoLibException(2026,
					"PublickeyInfo::EvalDataSign. No signer available");
		}

		/// <summary>
		/// Sign a hash value with the private key
		/// </summary>
		/// <param name="hash">Hash value</param>
		/// <param name="signerAlg">Signer algorithm</param>
		/// <returns>Signature</returns>
		public virtual byte[] EvalHashSign(byte[] hash, ObjectToken signerAlg)
		{
			// Same signer lookup and parameter check as EvalDataSign, but the input is taken as an
			// already computed hash and no hasher is involved.
			ObjectToken pubkeyAlg = new ObjectToken(signerAlg);
			_ = pubkeyAlg.getObjectAnyway();
			if (pubkeyAlg.getObject() is Interface.Signer) {
				Interface.Signer signer = (Interface.Signer)pubkeyAlg.getObject();
				if (!signer.ValidateParameters((Codec)alg.getObject()))
					throw new CryptoLibException(2022,
						"PublickeyInfo::EvalDataSign. Unacceptable signer parameters");
				// The signer gets the raw key bytes from getBytes, so subclasses that override
				// getBytes change what is signed with.
				return signer.EvalSign(hash, getBytes());
			}
			else
				throw new CryptoLibException(2026,
					"PublickeyInfo::EvalDataSign. No signer available");
		}


		/// <summary>
		/// Evaluate the hash of data with the key's hasher
		/// </summary>
		/// <param name="message">Data to hash</param>
		public virtual byte[] EvalDataHash(byte[] message) {
			try {
				// A failure anywhere in the chain, including a cast when alg does not hold a
				// Signer, is reported as error 2041 with the original exception text.
				return ((Interface.Signer)alg.getObject()).getHasher().EvalHash(message);
			}
			catch (Exception e) {
				throw new CryptoLibException(2041, "PrivateKeyInfo.EvalDataHash: " + e);
			}
		}

		/// <summary>
		/// Encrypt Key Agreement
		/// </summary>
		public byte[] EncryptKeyAgree(Interface.KeyExchanger keyExchanger, byte[] key, byte[] publicKey, byte[] ukm) {
			// Passes this object as the private key, so the exchanger can read the key bytes and
			// algorithm itself.
			return keyExchanger.EncryptKeyAgree(key, publicKey, this, ukm);
		}

		/// <summary>
		/// Decrypt Key Agreement
		/// </summary>
		public byte[] DecryptKeyAgree(Interface.KeyExchanger keyExchanger, byte[] key, byte[] publicKey, byte[] ukm) {
			return keyExchanger.DecryptKeyAgree(key, publicKey, this, ukm);
		}

		/// <summary>
		/// Make object from private key (as octet string)
		/// </summary>
		/// <param name="privateKey">Private key (as octet string)</param>
		/// <param name="pki">Public key info</param>
		public void set(byte[] privateKey, PublicKeyInfo pki) {
			// Same steps as the constructor taking a key and public key info, for an existing
			// instance. setBytes also marks the structure as updated.
			ver.value = 0;
			alg.CopyFrom(pki.alg);
			setBytes(privateKey);
			setPublicKeyId(pki.getKeyId());
		}
	}

	/// <summary>
	/// Holds references to two certificates (originator and recipient). Either may stay null, and
	/// printJson writes both fields in any case.
	/// </summary>
	public class UAExchangeInfo : JsonPrinter.Printable {
		/// <summary>
		/// CA that created the new 
		/// certificate (c)
		/// </summary>
		public UACertReference originator = null;
		/// <summary>
		/// CA which issued the previous 
		/// certificate (c)
		/// </summary>
		public UACertReference recipient = null;
		public UAExchangeInfo() {
		}

		/// <summary>
		/// Field names here are the JSON keys, and they are written in this order.
		/// </summary>
		public void printJson(JsonPrinter printer) {
			printer.printField("originator", originator);
			printer.printField("recipient", recipient);
		}
		public UACertReference getOriginator() {
			return originator;
		}
		public void setOriginator(UACertReference originator) {
			this.originator = originator;
		}
		public UACertReference getRecipient() {
			return recipient;
		}
		public void setRecipient(UACertReference recipient) {
			this.recipient = recipient;
		}

	}

	/// <summary>
	/// Identifies a certificate either by key identifier or by serial number plus issuer name. The
	/// two factory methods fill one form and leave the other fields null.
	/// </summary>
	public class UACertReference : JsonPrinter.Printable {
		public string keyId = null;
		public string serialNumber = null;
		public UASubjectInfo issuerName = null;
		public UACertReference() {
		}
		/// <summary>
		/// Only keyId is set. serialNumber and issuerName stay null and still appear in the JSON
		/// output.
		/// </summary>
		public static UACertReference byKeyId(string keyId) {
			return new UACertReference { keyId = keyId };
		}
		public static UACertReference bySN(string serialNumber, UASubjectInfo issuerName) {
			return new UACertReference { serialNumber = serialNumber, issuerName = issuerName };
		}
		public void printJson(JsonPrinter printer) {
			printer.printField("keyId", keyId);
			printer.printField("serialNumber", serialNumber);
			printer.printField("issuerName", issuerName);
		}
		public string getKeyId() {
			return keyId;
		}
		public void setKeyId(string keyId) {
			this.keyId = keyId;
		}
		public string getSerialNumber() {
			return serialNumber;
		}
		public void setSerialNumber(string serialNumber) {
			this.serialNumber = serialNumber;
		}
		public UASubjectInfo getIssuerName() {
			return issuerName;
		}
		public void setIssuerName(UASubjectInfo issuerName) {
			this.issuerName = issuerName;
		}
	}

	/// <summary>
	/// CMS signed data (RFC 3852).
	/// </summary>
	public class CMSSignedData : CMSContent {
		/// <summary>
		/// contentseq is the actual SignedData body. Its child fields below are linked into it in
		/// the constructor.
		/// </summary>
		public Sequence contentseq = new Sequence();
		public ShortInteger version = new ShortInteger();
		public ObjectTokenList digestAlgorithms = new ObjectTokenList();
		public ObjectToken contentInfo = new ObjectToken();
		public Constructed certificates = new Constructed(); // Constructed(0), // OPTIONAL
		public Set revocationInfoChoices = new Set(); // OPTIONAL
		public Set signerInfos = new Set();

		// Include support certificate
		public bool includeCert = true;
		// Flag indicates where to put the content data
		public bool storeContent = true;
		/// <summary>
		/// Use signed syntax for MessageDigest
		/// </summary>
		public bool forceExtendedSyntax = true;
		public bool includeSigningTime = true;
		// Mode of identification signer
		public Interface.IdentificationMode signerIdent = Interface.IdentificationMode.imByKeyId;


		/// <summary>
		/// Shared prototype instance for factory-style creation. Clone returns a new empty object
		/// rather than a copy of it.
		/// </summary>
		public static CMSSignedData factory = new CMSSignedData();

		/// <summary>
		/// The body layout: version, digest algorithms as a SET (0x31), encapsulated content,
		/// optional certificates under implicit [0], optional revocation info under implicit [1],
		/// then the signer infos.
		/// </summary>
		public CMSSignedData() {
			content = contentseq;
			contentseq
				.@add(version)
				.@add(digestAlgorithms.@in(0x31))
				.@add(contentInfo)
				.@add(Token.IMPLICIT(0xA0, certificates.of(Certificate.factory).optional()))
				.@add(Token.IMPLICIT(0xA1, revocationInfoChoices.of(RevocationInfoChoice.factory).optional()))
				.@add(signerInfos.of(SignerInfo.factory));
			oid = signedDataOID; // cms-signedData
		}
		public CMSSignedData(CMSContent c, Interface.PrivateKeyInfo sk, Certificate cert, bool _storeContent, ObjectTokenList attrs = null) 
			: this() {
			oid = signedDataOID; // cms-signedData
			// Must be set before SetSignature, which drops the content after signing when it is
			// false.
			storeContent = _storeContent;
			contentInfo.setObject((Interface.StoreOid)c);
			// For Ecdsa - use serialNumber to identify the signer
			if (cert.GetPublicKeyAlgorithm().getObject() is EcdsaSigner)
				signerIdent = Interface.IdentificationMode.imBySerialNumber;
			// Signing happens during construction, so the flags changed here (storeContent,
			// signerIdent) are the ones SetSignature sees. The other flags keep their default
			// values.
			SetSignature(sk, cert, attrs);
		}

		public static string getoid() {
			return signedDataOID;
		}
		public override object Clone()
		{
			return new CMSSignedData();
		}

		public override string getName() {
			return "SignedData";
		}
		public CMSContent getContent() {
			// Unlike getObject, this throws 2021 instead of falling back when the encapsulated
			// object is not CMS content.
			if (!(contentInfo.getObject() is CMSContent)) {
				throw new CryptoLibException(2021, "CMSSignedData.getContent: invalid CMSContent type");
			}
			return (CMSContent)contentInfo.getObject();
		}
		public override CMSContent getObject() {
			// Returns the encapsulated content when there is one, otherwise whatever the base
			// class returns.
			Codec content = contentInfo.getObject();
			if (content is CMSContent) {
				return (CMSContent)content;
			}
			return base.getObject();
		}

		public bool VerifySignature(Certificate signer)
		{
			return VerifySignature(signer, null);
		}

		public bool VerifySignature(Certificate signer, byte[] extdata)
		{
			// Encapsulated content takes priority over the caller's extdata. This means extdata
			// only matters for detached signatures.
			byte[] encapsulated = null;
			if (contentInfo.hasObject() && contentInfo.getObject() is CMSContent) {
				encapsulated = ((CMSContent)contentInfo.getObject()).getBytes();
				extdata = encapsulated;
			}
			// Neither encapsulated nor external data is available, so there is nothing to verify
			// against: error 2013.
			if (extdata == null) {
				throw new CryptoLibException(2013, "CMSSignedData::VerifySignature: signed content not found");
			}
			// Loop over signer entries
			for (int i = 0; i < signerInfos.count(); i++) {
				// With a given certificate, it is matched against the signer identifier by key id
				// or by issuer and serial number. Without one, the first embedded certificate
				// matching the identifier is used.
				SignerInfo signerInfo = (SignerInfo)signerInfos.at(i);
				Certificate scert = null;
				if (signer != null) {
					if (Same(signerInfo.sid.id, signer)
						|| Same(signerInfo.sid.name, signerInfo.sid.sn.value, signer)) {
						scert = signer;
					}
				}
				else {
					for (int j = 0; j < certificates.count(); j++) {
						if (certificates.at(j) is Certificate) {
							Certificate cert = (Certificate)certificates.at(j);
							if (Same(signerInfo.sid, cert)) {
								scert = cert;
								break;
							}
						}
					}
				}
				if (scert != null) {
					byte[] sign;
					// hmm, for dstu4145 - save r & s in bign manner, but for ecdsa full signature
					if (Dstu4145Signer.isDstu(scert.pkinfo.alg.getSignerOID())) {
						// For Dstu4145 the signature is passed on in its full OCTET STRING
						// encoding, matching SetSignature, which stores only the inner value.
						// Other algorithms pass the stored bytes as they are.
						sign = signerInfo.signature.getEncoded();
					}
					else {
						sign = signerInfo.signature.value;
					}
					byte[] bytesMsg;
					// With signed attributes, the signature covers the attributes, and the content
					// is bound to them through the MessageDigest attribute checked below.
					if (signerInfo.signedAttrs.count() > 0) {
						if (!(signerInfo.digest.getObject() is Interface.Hasher) || !(signerInfo.signatureAlg.getObject() is Interface.Signer)) {
							throw new CryptoLibException(2026, "CMSSignedData::VerifySignature: Can't get signer from certificate");
						}
						Interface.Hasher hasher = (Interface.Hasher)signerInfo.digest.getObject();
						if (!(signerInfo.signedAttrs.get(MessageDigestEx.getoid()) is MessageDigestEx)) {
							throw new CryptoLibException(2006, "CMSSignedData::VerifySignature: MessageDigest signed attribute expected");
						}
						MessageDigestEx dd = (MessageDigestEx)signerInfo.signedAttrs
							.get(MessageDigestEx.getoid());
						// If the digest does not match and both the hasher and the certificate's
						// hasher support DKE, the certificate's DKE is copied in and the hash is
						// computed once more. A second mismatch returns false.
						if (!Utils.Equals(dd.digest.value, hasher.EvalHash(extdata))) {
							if (hasher is Interface.StoreDKE
								&& (scert.pkinfo.getHasher()) is Interface.StoreDKE) {
								((Interface.StoreDKE)hasher).setDKE(((Interface.StoreDKE)(scert.pkinfo.getHasher())).getDKE());
								if (!Utils.Equals(dd.digest.value, hasher.EvalHash(extdata))) {
									return false;
								}
							}
							else {
								return false;
							}
						}
						// The ContentType attribute is required and must equal the OID of the
						// encapsulated content, otherwise an exception is thrown rather than false
						// returned.
						if (!(signerInfo.signedAttrs.get(ContentType.getoid()) is ContentType)) {
							throw new CryptoLibException(2006, "CMSSignedData::VerifySignature: ContentType signed attribute expected");
						}
						if (!Utils.Equals(((ContentType)signerInfo.signedAttrs.get(ContentType.getoid())).type.value, contentInfo.getoid()))
							throw new CryptoLibException(2021, "CMSSignedData::VerifySignature: ContentType and ContentInfo have different oids");
						SigningCertificateV2 ddC = (SigningCertificateV2)signerInfo.signedAttrs
							.get(SigningCertificateV2.getoid());
						// If SigningCertificateV2 names an issuer and serial that differ from the
						// matched certificate, this signer entry is skipped and the loop tries the
						// next one.
						if (ddC != null && ddC.certs.count() > 0) {
							if (ddC.getCertId(0).issuerSerial.present() && !Same(ddC.getCertId(0).serialNumber, scert.serialNumber)) {
								continue;
							}
						}
						// Always keep the explicit tag for signedAttrs (see A.1.1 Syntax)!
						bytesMsg = signerInfo.signedAttrs.getEncoded();
						// The attributes are stored with the implicit [0] tag. The signature is
						// computed over the SET form, so the first tag byte is replaced before
						// verifying.
						bytesMsg[0] = 0x31; // SET
					}
					else if (extdata == encapsulated) {
						// Without signed attributes the signature covers the content bytes
						// directly. This branch is only reached when extdata was replaced by the
						// encapsulated content. A detached signature without attributes is thrown
						// as 2021 below.
						bytesMsg = encapsulated;
					}
					else {
						throw new CryptoLibException(2021, "CMSSignedData::VerifySignature: unknown CMS content with oid:" + contentInfo.getoid());
					}
					// The first signer entry with a matching certificate decides the result. Later
					// entries are not checked.
					return scert.pkinfo.VerifyDataSign(bytesMsg, sign, signerInfo.signatureAlg, signerInfo.digest);
				}
			}
			// Reached when no entry found a certificate, or when every matching entry was skipped
			// by the SigningCertificateV2 check.
			throw new CryptoLibException(2010, "CMSSignedData.VerifySignature can't locate any signer certificate");
		}

		/// <summary>
		/// Set signature. Use certificate cert
		/// </summary>
		/// <param name="sk">Signing key</param>
		/// <param name="cert">Signed certificate</param>
		/// <param name="attrs">Additional authenticated attributes. content-type
		/// and message-digest attributes must not be passed in this parameter,
		/// because they will be calculated and included in the result in any
		/// case.</param>
		public void SetSignature(Interface.PrivateKeyInfo sk, Certificate cert, ObjectTokenList attrs)
		{
			// Signed attributes are built when any of these holds. Since forceExtendedSyntax
			// defaults to true, the plain content-only signature is used only after it has been
			// cleared.
			bool ext = forceExtendedSyntax || !storeContent || attrs != null || includeSigningTime;
			// Example: content with the OID dataOID gives version 1. Any other content type gives
			// version 3.
			version.value = Utils.Equals(contentInfo.getoid(), dataOID) ? 1 : 3;
			CMSContent content = (CMSContent)contentInfo.getObject();
			if (content != null) {
				SignerInfo si = new SignerInfo();
				si.digest.CreateObject(cert.GetPublicKeyAlgorithm().getSignerHasherOID());
				// A digest algorithm is added only once, so signing twice with the same hasher
				// leaves a single entry in the SET.
				if (digestAlgorithms.findObject(si.digest.getoid(), 0) == null) {
					digestAlgorithms.@add(new ObjectToken(si.digest.getoid(), (Codec)null));
				}
				Interface.Hasher hasher = (Interface.Hasher)si.digest.getObject();
				// The signature algorithm is taken from the certificate's public key OID. It must
				// resolve to a signer, otherwise error 2026 is thrown.
				si.signatureAlg.CreateObject(cert.GetPublicKeyOID());
				Codec codec = si.signatureAlg.getObject();
				Interface.Signer signer = null;
				if (codec is Interface.Signer) {
					signer = (Interface.Signer)codec;
				}
				if (signer == null) {
					throw new CryptoLibException(2026, "CMSSignedData.SetSignature Can't get signer from certificate " + cert.GetPublicKeyOID());
				}
				byte[] msg;
				if (ext) {
					// Copies the certificate hasher's DKE into the new hasher before hashing, so
					// the digest is computed with the same setting that VerifySignature falls back
					// to.
					if (hasher is Interface.StoreDKE
						&& (cert.pkinfo.getHasher()) is Interface.StoreDKE) {
						((Interface.StoreDKE)hasher).setDKE(((Interface.StoreDKE)(cert.pkinfo.getHasher())).getDKE());
					}
					// The content is hashed here, before any detaching further down, so the
					// MessageDigest attribute still covers content that is not stored.
					byte[] digest = hasher.EvalHash(content.getBytes());
					_ = si.signedAttrs
						.@add(new ObjectToken().setObject(MessageDigestEx.getoid(), new MessageDigestEx(digest)));
					_ = si.signedAttrs
						.@add(new ObjectToken().setObject(ContentType.getoid(), new ContentType(content.getOID())));
					_ = si.signedAttrs
						.@add(new ObjectToken().setObject(SigningCertificateV2.getoid(), new SigningCertificateV2().addCertId(new ESSCertIDv2().SetCertificate(cert))));
					if (attrs != null) {
						for (int i = 0; i < attrs.count(); i++) {
							_ = si.signedAttrs.@add(attrs.at(i));
						}
					}
					// DER: the SET OF in the order of its encodings (X.690 11.6), so that a DER verifier checks these bytes
					si.signedAttrs.children.Sort((a, b) => Utils.CompareDer(a.EncodeByteArray(), b.EncodeByteArray()));
					// Always keep the explicit tag for signedAttrs! (see A.1.1 Syntax)
					msg = si.signedAttrs.getEncoded();
					// The sort follows DER ordering of the SET OF. The stored form carries the
					// implicit [0] tag, so the first byte is replaced to sign the SET encoding, as
					// VerifySignature does.
					msg[0] = 0x31; // SET
				}
				else {
					msg = content.getBytes();
				}
				// The private key checks that the signer and hasher accept its parameters before
				// signing (see PrivateKeyInfo.EvalDataSign).
				byte[] signature = sk.EvalDataSign(msg, si.signatureAlg, si.digest);
				// Alternative 1 is the subject key identifier, alternative 0 is issuer plus serial
				// number. Both imAsIs and imBySerialNumber use the serial form.
				switch (signerIdent) {
					case Interface.IdentificationMode.imByKeyId:
						si.sid.setid(cert.getSubjectKeyId());
						si.sid.select(1);
						break;
					case Interface.IdentificationMode.imAsIs:// compatibility
					case Interface.IdentificationMode.imBySerialNumber://for ecdsa
						si.sid.setsn(cert.issuer, cert.serialNumber.value);
						si.sid.select(0);
						break;
				}

				// hmm, for dstu4145 - save r & s in bign manner, but for ecdsa full signature
				if (Dstu4145Signer.isDstu(cert.pkinfo.alg.getSignerOID())) {
					// A Dstu4145 signature arrives as a DER OCTET STRING. Only its inner value is
					// stored, and bytes that fail to parse raise 2026.
					OctetString dstuSig = new OctetString();
					try {
						dstuSig.DecodeByteArray(signature);
					}
					catch (Exception) {
						throw new CryptoLibException(2026,
							"CMSSignedData.SetSignature wrong signature format. Signer oid: " + si.signatureAlg.getoid());
					}
					si.signature.value = dstuSig.value;
				}
				else {
					si.signature.value = signature;
				}
				// Add signature
				signerInfos.@add(si);
				// Add support certificate
				if (includeCert) {
					// The certificate is added only if no embedded certificate already matches the
					// new signer identifier. The certificate is added as a copy made with
					// Certificate.copy.
					bool find = false;
					for (int i = 0; i < certificates.count() && !find; i++) {
						Certificate c = (Certificate)certificates.at(i);
						if (Same(si.sid, c)) {
							find = true;
							break;
						}
					}
					if (!find) {
						_ = certificates.@add((Certificate)Certificate.copy(cert));
					}
				}
				// Remove content data
				if (!storeContent) {
					// Detaching runs after hashing and signing, giving a detached signature that
					// needs extdata to verify.
					contentInfo.@object = null;
				}
			}
			else {
				throw new CryptoLibException(2021, "CMSSignedData.SetSignature unknown CMS content with oid: " + contentInfo.getoid());
			}
		}
	}

	public class RevocationInfoChoice : Choice {
		public static RevocationInfoChoice factory = new RevocationInfoChoice();
		public CertificateList crl = new CertificateList();
		public ObjectToken other = new ObjectToken();

		/// <summary>
		/// CHOICE between a CRL and an "other" alternative under the implicit [0] tag. The decoder
		/// picks whichever matches the input.
		/// </summary>
		public RevocationInfoChoice() {
			@add(crl);
			@add(Token.IMPLICIT(0xA0, other));
		}

		public override object Clone()
		{
			return new RevocationInfoChoice();
		}
	}

	public class SignerInfo : Sequence {
		//ReasonFlags ::= BIT STRING 
		//{
		//    unused                  (0),
		//    keyCompromise           (1),
		//    cACompromise            (2),
		//    affiliationChanged      (3),
		//    superseded              (4),
		//    cessationOfOperation    (5),
		//    certificateHold         (6),
		//    privilegeWithdrawn      (7),
		//    aACompromise            (8) 
		//}
		// DistributionPoint ::= SEQUENCE {
		//     distributionPoint       [0] DistributionPointName OPTIONAL,
		//     reasons                 [1] ReasonFlags OPTIONAL,
		//     cRLIssuer               [2] GeneralNames OPTIONAL }
		// ExtendedCRLDistributionPointSyntax ::= SEQUENCE SIZE (1..MAX) OF DistributionPoint
		//    DistributionPointName ::= CHOICE {
		//         fullName                [0]     GeneralNames,
		//         nameRelativeToCRLIssuer [1]     RDN }
		public Choice name = new Choice();
		public RDN nameRelativeToCRLIssuer = new RDN();
		public GeneralNames fullName = new GeneralNames();
		public GeneralNames cRLIssuer = new GeneralNames();
		public BitString reasons = new BitString(); // RFC 5280
		
		public ShortInteger version = new ShortInteger();
		public SignerIdentifier sid = new SignerIdentifier();
		public ObjectToken digest = new ObjectToken();
		public ObjectTokenList signedAttrs = new ObjectTokenList();
		public ObjectTokenList unsignedAttrs = new ObjectTokenList();
		public ObjectToken signatureAlg = new ObjectToken();
		public OctetString signature = new OctetString();

		public static SignerInfo factory = new SignerInfo();

		public SignerInfo()
		{
			// Field order of the encoded signer entry. signedAttrs uses implicit [0] (0xa0) and
			// unsignedAttrs implicit [1], and both are optional. The digest and signature
			// algorithms use NoParams.
			@add(version);
			@add(sid);
			@add(digest.NoParams());
			@add(Token.IMPLICIT(0xa0, signedAttrs.optional()));
			@add(signatureAlg.NoParams());
			@add(signature);
			@add(Token.IMPLICIT(0xa1, unsignedAttrs.optional()));

			// Version 1 by default. CMSSignedData does not change it, whether the signer is
			// identified by serial number or by key id.
			version.value = 1;
		}

		public override object Clone()
		{
			return new SignerInfo();
		}
	}

	/// <summary>
	/// ECDSA
	/// </summary>
	public class EcdsaSigner : Choice, Interface.Signer, Interface.AsymmetricKeyGenerator, Interface.StoreOid {
		// OIDS
		public const string SHA1ECDSAOID = "1.2.840.10045.4.1",
			ECDSAPUBOID = "1.2.840.10045.2.1",
			SHA256ECDSAOID = "1.2.840.10045.4.3.2",
			SHA384ECDSAOID = "1.2.840.10045.4.3.3",
			SHA512ECDSAOID = "1.2.840.10045.4.3.4";

		// Algorithm-id
		internal MessageDigest.DigestType digestType;
		// Assigned hasher object
		internal Interface.Hasher hasher;
		// Assigned signer & hasher oid
		internal string signerAndHasherOid;

		public ECDSA debugEcdsaParams = null;

		/// <summary>
		/// Accepts the generic EC public key OID and all four hash-specific ECDSA OIDs.
		/// </summary>
		public static bool isEcdsa(string oid) {
			return Utils.Equals(oid, ECDSAPUBOID)
				|| Utils.Equals(oid, SHA1ECDSAOID)
				|| Utils.Equals(oid, SHA256ECDSAOID)
				|| Utils.Equals(oid, SHA384ECDSAOID)
				|| Utils.Equals(oid, SHA512ECDSAOID);
		}
		public void setEcdsa(ECDSA debugEcdsa) {
			debugEcdsaParams = debugEcdsa;
		}

		// <ECParameters> ::= <named-curve> | <EC-specified>
		// for namedCurve
		public ObjectIdentifier namedCurve = new ObjectIdentifier(); // named_Curves_OID(5)
		// or explicitely
		public Sequence ECParameters = new Sequence();
		// <EC-specified> ::= SEQUENCE {version (ecdpVer1 | ecdpVer2 | ecdpVer3), fieldID  <field-ID>, curve <Curve>, base <ECPoint>, order     INTEGER, cofactor  INTEGER OPTIONAL,
		//           hash      <Hash-Specifier> OPTIONAL }
		// RFC 5480: Elliptic Curve Cryptography Subject Public Key Information
		//ECPoint ::= OCTET STRING
		public ShortInteger version = new ShortInteger();
		// <Curve> fieldID <field-ID>, curve <Curve>
		public Sequence curve = new Sequence();
		public OctetString parA = new OctetString();
		public OctetString parB = new OctetString();
		public LongInteger parN = new LongInteger();
		public OctetString parBP = new OctetString();
		public BitString seed = new BitString();
		public ObjectToken fieldId = new ObjectToken();
		public LongInteger parCF = new LongInteger();

		internal Null implicitlyCA = new Null();

		public EcdsaSigner(
			MessageDigest.DigestType digestTypeCode,
			string oid
		) {
			// Named curves
			@add(namedCurve.optional());
			// Unnamed curves
			@add(ECParameters
				.@add(version)
				.@add(fieldId)
				.@add(curve.@add(parA).@add(parB).@add(seed.optional()))
				.@add(parBP)
				.@add(parN)
				.@add(parCF.optional())
				.optional());
			// Common
			@add(implicitlyCA.optional());
			optional();

			digestType = digestTypeCode;
			hasher = new BaseHasher(digestType);
			signerAndHasherOid = oid;
		}
		public EcdsaSigner()
			: this(MessageDigest.DigestType.SHA256, SHA256ECDSAOID) { }

		public static EcdsaSigner factory = new EcdsaSigner();

		public static string getoid() {
			return SHA256ECDSAOID;
		}
		public virtual void setOID(string _oid) {
			// The generic EC public key OID is ignored, so a hash-specific OID set earlier
			// (SHA-256 by default) is kept.
			if (!Utils.Equals(_oid, ECDSAPUBOID)) signerAndHasherOid = _oid;
		}
		public virtual string getOID() {
			return signerAndHasherOid;
		}
		public virtual string getSignerOID() {
			return signerAndHasherOid;
		}

		public virtual Interface.Hasher getHasher() {
			return hasher;
		}

		public override object Clone() {
			return new EcdsaSigner(digestType, signerAndHasherOid);
		}

		/// <summary>
		/// With no alternative selected (index &lt; 0), this signer takes over the given parameters
		/// and accepts them. Otherwise both must encode the same parameters.
		/// </summary>
		public virtual bool ValidateParameters(Codec @params) {
			if (@params is EcdsaSigner) {
				if (index < 0) {
					CopyFrom(@params);
					return true;
				}
				return EqualsTo(@params);
			}
			return false;
		}

		public virtual void DropParameters() {
			optional();
		}

		/// <summary>
		/// Hashes with this signer's own hasher, chosen by its digest type, before signing the
		/// hash.
		/// </summary>
		public virtual byte[] EvalDataSign(byte[] message, Interface.Hasher exthasher, byte[] privateKey) {
			return EvalSign(getHasher().EvalHash(message), privateKey);
		}

		public virtual bool VerifyDataSign(byte[] message, Interface.Hasher exthasher, byte[] sign, byte[] publicKey) {
			return VerifySign(getHasher().EvalHash(message), sign, publicKey);
		}

		/// <summary>
		/// Init named curve
		/// </summary>
		public void initNamedCurve(string oid) {
			namedCurve.setValue(oid);
			select(0);
		}

		/// <summary>
		/// Order of choice: an injected ECDSA context first, then a named curve if one was set,
		/// then explicit prime-field parameters. Other field types raise 2048.
		/// </summary>
		protected internal ECDSA getCryptoContext()
		{
			if (debugEcdsaParams !=null) {
				return debugEcdsaParams;
			}
			// isupdated() is true once the named curve was set by initNamedCurve or by decoding.
			if (namedCurve.isupdated()) {
				return new ECDSA(namedCurve.getValue());
			}
			if (!(fieldId.getObject() is PrimeFieldId)) {
				throw new CryptoLibException(2048, "EcdsaSigner.getCryptoContext: FieldId not supported: " + fieldId.oid.value);
			}
			// Create curve
			Org.BouncyCastle.Math.BigInteger p = Org.BouncyCastle.Math.Field.FiniteFields.GetPrimeField(new Org.BouncyCastle.Math.BigInteger(((PrimeFieldId)fieldId.getObject()).getBytes())).Characteristic;
			// A and B are read as unsigned magnitudes, while N and H below use the signed
			// constructor, which reads the bytes as a two's-complement value.
			Org.BouncyCastle.Math.BigInteger A = new Org.BouncyCastle.Math.BigInteger(1, parA.getValue());
			Org.BouncyCastle.Math.BigInteger B = new Org.BouncyCastle.Math.BigInteger(1, parB.getValue());
			byte[] S = seed.getValue();
			Org.BouncyCastle.Math.BigInteger N = new Org.BouncyCastle.Math.BigInteger(parN.getValue());
			Org.BouncyCastle.Math.BigInteger H = new Org.BouncyCastle.Math.BigInteger(parCF.getValue());
			Org.BouncyCastle.Math.EC.FpCurve curve = new Org.BouncyCastle.Math.EC.FpCurve(p, A, B, N, H);
			// The base point is decoded from its encoded point form. This needs the curve built
			// just above.
			Org.BouncyCastle.Math.EC.ECPoint G = curve.DecodePoint((parBP.getValue()));
			return new ECDSA(new Org.BouncyCastle.Crypto.Parameters.ECDomainParameters(curve, G, N, H, S));
		}
		/// <summary>
		/// Evaluate signature for a hashvalue
		/// </summary>
		public virtual byte[] EvalSign(byte[] hash, byte[] privateKey)
		{
			// Any failure, including a malformed private key or curve parameters, is reported as
			// 2042 with the original text.
			try {
				ECDSA context = getCryptoContext();
				PrivateKey pk = new PrivateKey(privateKey);
				Signature sign = new Signature(
					context.GenerateSignature(hash, pk.getD())
				);
				// The result is a DER SEQUENCE of the two INTEGERs r and s.
				return sign.EncodeByteArray();
			}
			catch (Exception e) {
				throw new CryptoLibException(2042, "EcdsaSigner.EvalSign: " + e);
			}
		}

		public virtual bool VerifySign(byte[] hash, byte[] sign, byte[] publicKey) {
			try {
				ECDSA context = getCryptoContext();
				Signature signInfo = new Signature(sign);
				// The public key bytes are decoded by the curve context, and the signature is
				// split back into r and s before verifying. Any exception becomes 2043.
				return context.VerifySignature(hash, context.decodePublicKey(publicKey), signInfo.getRS());
			}
			catch (Exception e) {
				throw new CryptoLibException(2043, "EcdsaSigner.VerifySign: " + e);
			}
		}

		public virtual bool VerifyKeyPair(byte[] privateKey, byte[] publicKey) {
			try {
				ECDSA ecdsa = getCryptoContext();
				PrivateKey pKey = new PrivateKey(privateKey);
				return ecdsa.VerifyKeyPair(pKey.getD(), ecdsa.decodePublicKey(publicKey));
			}
			catch (Exception e) {
				throw new CryptoLibException(2003, "EcdsaSigner.VerifyKeyPair: " + e);
			}
		}

		public virtual Interface.KeyPair GenerateKeyPair(byte[] enthropy) {
			ECDSA ecdsa = getCryptoContext();
			try {
				// The private scalar is wrapped in the PrivateKey structure, and the public point
				// is encoded by the context. This gives a pair in the same formats that EvalSign
				// and VerifySign read back.
				ECDSA.KeyPair pair = ecdsa.GenerateKeyPair();
				PrivateKey privateKey = new PrivateKey(pair.D);
				return new Interface.KeyPair(privateKey.EncodeByteArray(), ecdsa.encodePublicKey(pair.Q));
			}
			catch (Exception e) {
				throw new CryptoLibException(2003, "EcdsaSigner.GenerateKeyPair: " + e);
			}
		}

		/// <summary>
		/// Agree
		/// </summary>
		public virtual byte[] EvalSharedSecret(byte[] publicKey, byte[] privateKey, int kf) {
			try {
				ECDSA ecdsa = getCryptoContext();
				PrivateKey priv = new PrivateKey(privateKey);
				// The shared secret is the agreement value as unsigned big-endian bytes. Only
				// decode errors are wrapped (2006). Other exceptions propagate unchanged.
				return ecdsa.CalculateAgreement(priv.getD(), ecdsa.decodePublicKey(publicKey)).ToByteArrayUnsigned();
			}
			catch (EDecode e) {
				throw new CryptoLibException(2006, "EcdsaSigner.EvalSharedSecret: WrongPublicKey " + e);
			}
		}

		/// <summary>
		/// r and s are kept as raw octets but encoded with the INTEGER tag, so the bytes must
		/// already be valid two's-complement integer content.
		/// </summary>
		public class Signature : Sequence {
			internal OctetString r = new OctetString();
			internal OctetString s = new OctetString();
			internal Signature()
			{
				@add(r.@in(Token.INTEGER));
				@add(s.@in(Token.INTEGER));
			}
			public Signature(byte[] encodedValue)
				: this() {
				try {
					DecodeByteArray(encodedValue);
				}
				catch (EDecode e) {
					throw new CryptoLibException(2006, "EcdsaSigner: error Signature format. " + e);
				}
			}
			public Signature(Org.BouncyCastle.Math.BigInteger[] rs)
				: this() {
				if (rs == null || rs.Length != 2) {
					throw new CryptoLibException(2042, "EcdsaSigner: error signature");
				}
				// ToByteArray yields two's-complement bytes. Example: r = 0x80 gives {0x00, 0x80},
				// so the leading zero keeps the INTEGER positive.
				r.setValue(rs[0].ToByteArray()); // or symmetric 'pad'
				s.setValue(rs[1].ToByteArray());
				updated();
			}

			/// <summary>
			/// Reads the octets back with the signed constructor, the inverse of the ToByteArray
			/// calls above.
			/// </summary>
			public Org.BouncyCastle.Math.BigInteger[] getRS() {
				return new Org.BouncyCastle.Math.BigInteger[] {
					new Org.BouncyCastle.Math.BigInteger(r.getValue()),
					new Org.BouncyCastle.Math.BigInteger(s.getValue()),
				};
			}
		};

		/// <summary>
		/// Layout: version, the private scalar as an OCTET STRING, then an optional curve OID and
		/// an optional public key, each wrapped in Explicit.
		/// </summary>
		public class PrivateKey : Sequence {
			internal ShortInteger version = new ShortInteger();
			internal OctetString privateKey = new OctetString();
			internal ObjectIdentifier ecParamOid = new ObjectIdentifier();
			internal BitString publicKey = new BitString();
			internal PrivateKey()
			{
				// Version is not assigned in the constructors shown, so it keeps whatever value
				// ShortInteger starts with unless decoding sets it.
				@add(version); // ecPrivkeyVer1
				@add(privateKey);
				@add(new Explicit(128, ecParamOid.optional()));
				@add(new Explicit(129, publicKey.optional()));
			}
			public PrivateKey(byte[] encodedValue)
				: this() {
				try {
					DecodeByteArray(encodedValue);
				}
				catch (EDecode e) {
					throw new CryptoLibException(2006, "EcdsaSigner: error PrivateKey format. " + e);
				}

			}
			public PrivateKey(Org.BouncyCastle.Math.BigInteger D)
				: this() {
				// Stores D without a sign byte. Example: D = 0x80 is stored as {0x80}, not {0x00,
				// 0x80}.
				privateKey.setValue(Org.BouncyCastle.Utilities.BigIntegers.AsUnsignedByteArray(D));
			}
			public Org.BouncyCastle.Math.BigInteger getD() {
				// Reads the scalar back as a non-negative value, the inverse of the constructor
				// above.
				return Org.BouncyCastle.Utilities.BigIntegers.FromUnsignedByteArray(privateKey.getValue());
			}
		};
	}
	
}
