using Org.BouncyCastle.Math;

namespace CSPLibNET
{
	/// <summary>
	/// The RSA function on little-endian numbers.
	/// </summary>
	public static class RSA
	{
		/// <summary>m^e mod n, little-endian, without high zero bytes.</summary>
		public static byte[] Function(byte[] m, byte[] e, byte[] n)
		{
			BigInteger r = le(m).ModPow(le(e), le(n));
			return Utils.reverse(Org.BouncyCastle.Utilities.BigIntegers.AsUnsignedByteArray(r));
		}

		static BigInteger le(byte[] v)
		{
			return new BigInteger(1, Utils.reverse(v));
		}
	}

	/// <summary>
	/// Elliptic curve key agreement for CMS (RFC 5753; DSTU 4145 in the Ukrainian profile): the shared secret of
	/// the two keys (with the cofactor or without) goes through the ANSI X9.63 KDF with the ECC-CMS-SharedInfo
	/// and gives the key that the wrap algorithm (the parameter) wraps the content key with.
	/// </summary>
	public class EcdhKeyExchanger : ObjectToken, Interface.KeyExchanger, Interface.StoreDKE, Interface.StoreOid
	{
		protected enum Kdf { Gost34311, Dstu7564, Sha1, Sha256, Sha384, Sha512 }

		public static EcdhKeyExchanger CofactorGostFactory = new EcdhKeyExchanger(Kdf.Gost34311, true);
		public static EcdhKeyExchanger StdGostFactory = new EcdhKeyExchanger(Kdf.Gost34311, false);
		public static EcdhKeyExchanger CofactorDstuFactory = new EcdhKeyExchanger(Kdf.Dstu7564, true);
		public static EcdhKeyExchanger StdDstuFactory = new EcdhKeyExchanger(Kdf.Dstu7564, false);
		public static EcdhKeyExchanger CofactorSha1Factory = new EcdhKeyExchanger(Kdf.Sha1, true);
		public static EcdhKeyExchanger StdSha1Factory = new EcdhKeyExchanger(Kdf.Sha1, false);
		public static EcdhKeyExchanger CofactorSha256Factory = new EcdhKeyExchanger(Kdf.Sha256, true);
		public static EcdhKeyExchanger StdSha256Factory = new EcdhKeyExchanger(Kdf.Sha256, false);
		public static EcdhKeyExchanger CofactorSha384Factory = new EcdhKeyExchanger(Kdf.Sha384, true);
		public static EcdhKeyExchanger StdSha384Factory = new EcdhKeyExchanger(Kdf.Sha384, false);
		public static EcdhKeyExchanger CofactorSha512Factory = new EcdhKeyExchanger(Kdf.Sha512, true);
		public static EcdhKeyExchanger StdSha512Factory = new EcdhKeyExchanger(Kdf.Sha512, false);

		readonly Kdf kdf;
		readonly bool cofactor;
		/// <summary>The key algorithm both keys must share.</summary>
		Codec keyParams;
		/// <summary>The OID it is registered under.</summary>
		string agreementOid;

		protected EcdhKeyExchanger(Kdf _kdf, bool _cofactor) : base()
		{
			kdf = _kdf;
			cofactor = _cofactor;
		}

		public override object Clone() { return new EcdhKeyExchanger(kdf, cofactor); }

		public int sizeofUKM() { return 64; }
		public void setOID(string oid) { agreementOid = oid; }
		public string getOID() { return agreementOid; }

		Interface.Hasher hasher()
		{
			switch (kdf)
			{
				case Kdf.Gost34311: return new Gost34311Hasher();
				case Kdf.Dstu7564: return new Dstu7564Hash256();
				case Kdf.Sha1: return BaseHasher.SHA1;
				case Kdf.Sha256: return BaseHasher.SHA256;
				case Kdf.Sha384: return BaseHasher.SHA384;
				default: return BaseHasher.SHA512;
			}
		}

		/// <summary>Takes the parameters of the first key; a later key must have the same.</summary>
		public bool ValidateParameters(Codec @params)
		{
			if (!(@params is Dstu4145Signer) && !(@params is EcdsaSigner))
				return false;
			if (keyParams == null)
			{
				keyParams = (Codec)@params.Clone();
				keyParams.CopyFrom(@params);
				wrapper();
				return true;
			}
			return keyParams.GetType() == @params.GetType() && keyParams.EqualsTo(@params);
		}

		/// <summary>The wrap algorithm: the parameter, or the GOST wrap for DSTU keys and the 3DES wrap else.</summary>
		Interface.Cypher wrapper()
		{
			if (!hasObject())
				CreateObject(keyParams is EcdsaSigner ? TDEAKeyWrapper.getoid() : Gost28147Wrapper.getoid());
			if (!(getObject() is Interface.Cypher))
				throw new CryptoLibException(2029, "EcdhKeyExchanger: unknown wrap algorithm " + getoid());
			return (Interface.Cypher)getObject();
		}

		public byte[] getDKE()
		{
			return (wrapper() as Interface.StoreDKE)?.getDKE();
		}

		public void setDKE(byte[] dke)
		{
			(wrapper() as Interface.StoreDKE)?.setDKE(dke);
		}

		byte[] sharedSecret(byte[] publicKey, Interface.PrivateKeyInfo privateKey)
		{
			Codec alg = privateKey.getAlgObject();
			int kf = cofactor ? 1 : 0;
			if (alg is Dstu4145Signer)
				return ((Dstu4145Signer)alg).EvalSharedSecret(publicKey, privateKey.getBytes(), kf);
			if (alg is EcdsaSigner)
				return ((EcdsaSigner)alg).EvalSharedSecret(publicKey, privateKey.getBytes(), kf);
			throw new CryptoLibException(2028, "EcdhKeyExchanger: no key agreement with " + privateKey.getAlgOid());
		}

		/// <summary>
		/// KEK = Hash(Z || counter || ECC-CMS-SharedInfo) for counter 1, 2, ... up to the key length; the keyInfo of the
		/// SharedInfo is the wrap algorithm with its parameters, as this token writes it.
		/// </summary>
		byte[] kek(byte[] z, byte[] ukm, Interface.Cypher wrap)
		{
			int length = wrap.GetKeyLength();
			OctetString entityUInfo = new OctetString();
			OctetString suppPubInfo = new OctetString();
			Sequence sharedInfo = new Sequence();
			sharedInfo.add(this).add(Token.EXPLICIT(0xA0, entityUInfo.optional())).add(Token.EXPLICIT(0xA2, suppPubInfo));
			if (ukm != null)
				entityUInfo.setValue(ukm);
			int bits = length * 8;
			suppPubInfo.setValue(new byte[] { (byte)(bits >> 24), (byte)(bits >> 16), (byte)(bits >> 8), (byte)bits });
			byte[] info = sharedInfo.EncodeByteArray();
			byte[] result = new byte[0];
			Interface.Hasher h = hasher();
			for (int counter = 1; result.Length < length; counter++)
				result = Utils.arrayconcat(result, h.EvalHash(Utils.arraysconcat(new byte[][] {
					z, new byte[] { (byte)(counter >> 24), (byte)(counter >> 16), (byte)(counter >> 8), (byte)counter }, info })));
			return Utils.subarray(result, 0, length);
		}

		public byte[] EncryptKeyAgree(byte[] key, byte[] publicKey, Interface.PrivateKeyInfo privateKey, byte[] ukm)
		{
			Interface.Cypher wrap = wrapper();
			return wrap.Encrypt(key, kek(sharedSecret(publicKey, privateKey), ukm, wrap));
		}

		public byte[] DecryptKeyAgree(byte[] key, byte[] publicKey, Interface.PrivateKeyInfo privateKey, byte[] ukm)
		{
			Interface.Cypher wrap = wrapper();
			return wrap.Decrypt(key, kek(sharedSecret(publicKey, privateKey), ukm, wrap));
		}
	}

	/// <summary>ECDH (id-ecDH, RFC 5480): standard Diffie-Hellman with the SHA-1 KDF.</summary>
	public class ECDHKeyExchanger : EcdhKeyExchanger
	{
		public static new ECDHKeyExchanger factory = new ECDHKeyExchanger();

		public ECDHKeyExchanger() : base(Kdf.Sha1, false) { }

		public static new string getoid() { return "1.3.132.1.12"; }
		public override object Clone() { return new ECDHKeyExchanger(); }
	}
}
