namespace CSPLibNET.Interface
{
	/// <summary>
	/// A hash algorithm: one-shot or init, update, final.
	/// </summary>
	public interface Hasher
	{
		int getBlockSize();
		int getHashSize();
		string getHasherOID();
		byte[] EvalHash(byte[] message);
		bool ValidateParameters(Codec c);
		void DropParameters();
		void InitHash();
		void UpdateHash(byte[] message);
		byte[] FinalHash();
	}

	/// <summary>
	/// A signature algorithm over a hash or over data.
	/// </summary>
	public interface Signer
	{
		string getSignerOID();
		Hasher getHasher();
		bool ValidateParameters(Codec @params);
		void DropParameters();
		byte[] EvalSign(byte[] hash, byte[] privateKey);
		bool VerifySign(byte[] hash, byte[] sign, byte[] publicKey);
		byte[] EvalDataSign(byte[] message, Hasher exthasher, byte[] privateKey);
		bool VerifyDataSign(byte[] message, Hasher exthasher, byte[] sign, byte[] publicKey);
		bool VerifyKeyPair(byte[] privateKey, byte[] publicKey);
	}

	/// <summary>
	/// A cipher that encrypts data under a key.
	/// </summary>
	public interface Cypher
	{
		string getCypherOID();
		int GetKeyLength();
		byte[] Encrypt(byte[] data, byte[] key);
		byte[] Decrypt(byte[] data, byte[] key);
	}

	/// <summary>
	/// Key agreement: the content key wrapped under a secret shared by two key pairs.
	/// </summary>
	public interface KeyExchanger
	{
		byte[] EncryptKeyAgree(byte[] key, byte[] publicKey, PrivateKeyInfo privateKey, byte[] ukm);
		byte[] DecryptKeyAgree(byte[] key, byte[] publicKey, PrivateKeyInfo privateKey, byte[] ukm);
		bool ValidateParameters(Codec @params);
		int sizeofUKM();
	}

	/// <summary>
	/// A cipher that makes its own keys (and its initial vector).
	/// </summary>
	public interface SymmetricKeyGenerator
	{
		byte[] GenerateKey(byte[] enthropy);
	}

	public interface AsymmetricKeyGenerator
	{
		KeyPair GenerateKeyPair(byte[] enthropy);
		bool ValidateParameters(Codec @params);
		void DropParameters();
	}

	/// <summary>
	/// A private key with its algorithm.
	/// </summary>
	public interface PrivateKeyInfo
	{
		byte[] getBytes();
		void setBytes(byte[] value);
		Signer getSigner();
		Hasher getHasher();
		byte[] getPublicKeyId();
		Codec getAlgObject();
		string getAlgOid();
		void set(byte[] privateKey, CSPLibNET.PublicKeyInfo pki);
		byte[] EvalDataSign(byte[] message, ObjectToken signerAlg, ObjectToken hasherAlg);
		byte[] EvalHashSign(byte[] hash, ObjectToken signerAlg);
		byte[] EvalDataHash(byte[] message);
		byte[] EncryptKeyAgree(KeyExchanger keyExchanger, byte[] key, byte[] publicKey, byte[] ukm);
		byte[] DecryptKeyAgree(KeyExchanger keyExchanger, byte[] key, byte[] publicKey, byte[] ukm);
	}

	/// <summary>
	/// The substitution table (DKE) of a GOST 28147 based algorithm.
	/// </summary>
	public interface StoreDKE
	{
		byte[] getDKE();
		void setDKE(byte[] dke);
	}

	/// <summary>
	/// An object whose value is a byte string.
	/// </summary>
	public interface ByteStorage
	{
		byte[] getBytes();
		void setBytes(byte[] value);
	}

	/// <summary>
	/// How a signer is named: by its key identifier, by issuer and serial number, or as it stands.
	/// </summary>
	public enum IdentificationMode { imByKeyId, imBySerialNumber, imAsIs }

	public class KeyPair
	{
		public byte[] privateKey;
		public byte[] publicKey;

		public KeyPair(byte[] _privateKey, byte[] _publicKey)
		{
			privateKey = _privateKey;
			publicKey = _publicKey;
		}
	}

	public class EWrongIndex : CryptoLibException
	{
		public int index;

		public EWrongIndex(int _index, string message) : base(2006, message + ": " + _index)
		{
			index = _index;
		}
	}

	public class ENoInfo : CryptoLibException
	{
		public ENoInfo(string message) : base(2006, message) { }
	}

	public class ENoSignature : CryptoLibException
	{
		public ENoSignature(string message) : base(2006, message) { }
	}
}
