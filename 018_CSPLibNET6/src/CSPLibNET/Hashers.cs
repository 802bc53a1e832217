/*
 * Provides hashing and keyed hashing for the token framework. Gost34311Hasher is the hash with its
 * DKE parameter and runs an InitHash, UpdateHash, FinalHash cycle on a BouncyCastle GOST 34.11
 * digest. HMAC drives any Interface.Hasher through two such cycles to build the keyed hash, and
 * HMACGost34311 binds it to a GOST hasher.
 */
using Org.BouncyCastle.Crypto.Digests;

namespace CSPLibNET
{
	/// <summary>
	/// The GOST 34.311-95 hash. As a token it is the optional DKE of the DSTU 4145 parameters (OCTET STRING);
	/// without one the DKE of DSTU 4145 is used.
	/// </summary>
	public class Gost34311Hasher : OctetString, Interface.Hasher, Interface.StoreDKE
	{
		public static Gost34311Hasher factory = new Gost34311Hasher();
		Gost3411Digest digest;

		public Gost34311Hasher() : base()
		{
			optional();
		}

		public static string getoid() { return "1.2.804.2.1.1.1.1.2.1"; }
		/// <summary>
		/// The clone keeps the DKE value but gets no running digest, so InitHash must be called on
		/// it.
		/// </summary>
		public override object Clone() { Gost34311Hasher h = new Gost34311Hasher(); h.value = value; return h; }

		public byte[] getDKE() { return value ?? Gost28147.DefaultDke; }
		public void setDKE(byte[] dke) { setValue(dke); }

		public int getBlockSize() { return 32; }
		public int getHashSize() { return 32; }
		public string getHasherOID() { return getoid(); }
		public bool ValidateParameters(Codec c) { return true; }
		public void DropParameters() { m_updated = false; }

		/// <summary>
		/// Starts a new digest from the expanded 128-entry S-box of the DKE, dropping any hash in
		/// progress. It must come before UpdateHash and FinalHash, which throw otherwise.
		/// </summary>
		public void InitHash()
		{
			digest = new Gost3411Digest(Gost28147.ExpandDke(getDKE()));
		}

		public void UpdateHash(byte[] message)
		{
			if (digest == null)
				throw new CryptoLibException("Gost34311Hasher not initialized while UpdateHash");
			// A null message adds nothing, so EvalHash(null) hashes the empty message.
			if (message != null)
				digest.BlockUpdate(message, 0, message.Length);
		}

		public byte[] FinalHash()
		{
			if (digest == null)
				throw new CryptoLibException("Gost34311Hasher not initialized while FinalHash");
			byte[] result = new byte[32];
			digest.DoFinal(result, 0);
			return result;
		}

		/// <summary>
		/// Runs the whole cycle in one call and replaces any digest started by InitHash.
		/// </summary>
		public byte[] EvalHash(byte[] message)
		{
			InitHash();
			UpdateHash(message);
			return FinalHash();
		}
	}

	/// <summary>The DSTU 7564 (Kupina) hash of 256 bits.</summary>
	public class Dstu7564Hash256 : BaseHasher
	{
		/// <summary>
		/// DSTU256 maps in MessageDigest.getInstance to BouncyCastle's Dstu7564Digest(256).
		/// </summary>
		public Dstu7564Hash256() : base(MessageDigest.DigestType.DSTU256) { }
		public override object Clone() { return new Dstu7564Hash256(); }
	}

	/// <summary>
	/// HMAC (RFC 2104) over a hasher.
	/// </summary>
	public class HMAC : Null
	{
		protected Interface.Hasher hasher;
		byte[] key = new byte[0];

		public HMAC(Interface.Hasher _hasher) : base()
		{
			hasher = _hasher;
			optional();
		}

		/// <summary>
		/// The clone uses the same hasher object and starts with an empty key.
		/// </summary>
		public override object Clone() { return new HMAC(hasher); }

		public void SetKey(byte[] _key)
		{
			// A key longer than the block is replaced by its hash, e.g. 40 bytes with the 32-byte
			// GOST block become 32. Shorter keys are zero-padded below.
			key = _key.Length > hasher.getBlockSize() ? hasher.EvalHash(_key) : _key;
		}

		public byte[] EvalHash(byte[] message)
		{
			int block = hasher.getBlockSize();
			byte[] ipad = new byte[block];
			byte[] opad = new byte[block];
			for (int i = 0; i < block; i++)
			{
				byte k = i < key.Length ? key[i] : (byte)0;
				ipad[i] = (byte)(k ^ 0x36);
				opad[i] = (byte)(k ^ 0x5C);
			}
			// Reinitializes the shared hasher twice, once for the inner and once for the outer
			// hash, so any hash already running on it is lost.
			hasher.InitHash();
			hasher.UpdateHash(ipad);
			hasher.UpdateHash(message);
			byte[] inner = hasher.FinalHash();
			hasher.InitHash();
			hasher.UpdateHash(opad);
			hasher.UpdateHash(inner);
			return hasher.FinalHash();
		}
	}

	/// <summary>HMAC with GOST 34.311, the pseudo-random function of PBKDF2 for DSTU keys.</summary>
	public class HMACGost34311 : HMAC
	{
		/// <summary>
		/// Uses a fresh GOST hasher with no DKE set, so the DSTU 4145 table and a 32-byte block
		/// apply.
		/// </summary>
		public HMACGost34311() : base(new Gost34311Hasher()) { }

		public static string getoid() { return "1.2.804.2.1.1.1.1.1.2"; }
		public override object Clone() { return new HMACGost34311(); }
	}
}
