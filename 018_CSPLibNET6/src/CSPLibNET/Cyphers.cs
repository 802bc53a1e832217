/*
 * Wraps symmetric ciphers, key wraps and password-based encryption behind Interface.Cypher, each
 * also being the ASN.1 token of its algorithm parameters. BlockCypher builds a BouncyCastle
 * buffered cipher per call from the engine, the mode and the IV in its own value, and sends stream
 * modes through ProcessStream. The GOST 28147 classes work through the Gost28147 helper, and the
 * DSTU 7624 classes work through its 256-bit modes and wrap engine. PBES2 derives a key from a
 * password with PBKDF2 and hands it to the encryption scheme it holds, so encryption fills in its
 * parameters before they are encoded.
 */
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace CSPLibNET
{
	/// <summary>
	/// A block cipher in a mode (Constants.MODE_ECB, CBC, OFB, CFB, CTR); as a token, its parameter is the initial
	/// vector (OCTET STRING), made at random on encryption when none is set. ECB and CBC pad (PKCS #7).
	/// Modes without a registered OID have UUID-based OIDs (arc 2.25).
	/// </summary>
	public abstract class BlockCypher : OctetString, Interface.Cypher, Interface.SymmetricKeyGenerator
	{
		/// <summary>
		/// Used as an index into the five-entry OID arrays of the subclasses, so it must be one of
		/// the Constants modes from 0 to 4.
		/// </summary>
		protected readonly int mode;
		/// <summary>CBC without padding, for data of whole blocks (the 3DES key wrap of RFC 3217).</summary>
		internal bool unpadded;

		protected BlockCypher(int _mode) : base()
		{
			mode = _mode;
			// ECB takes no IV, so its OCTET STRING parameter may be left out of the encoding.
			if (mode == Constants.MODE_ECB)
				optional();
		}

		protected abstract IBlockCipher engine();
		public abstract string getCypherOID();
		public abstract int GetKeyLength();

		public int GetCypherBlockSize()
		{
			return engine().GetBlockSize();
		}

		/// <summary>
		/// Returns GetKeyLength random bytes from Dstu4145Rng, e.g. 32 for AES-256.
		/// </summary>
		public byte[] GenerateKey(byte[] enthropy)
		{
			return new Dstu4145Rng().NextBytes(GetKeyLength());
		}

		IBufferedCipher cipher(bool encryption, byte[] key)
		{
			IBlockCipher e = engine();
			// The feedback width of OFB and CFB is the full block, e.g. 128 bits for AES and 64
			// for DES.
			int bits = e.GetBlockSize() * 8;
			ICipherParameters k = new KeyParameter(key);
			if (mode != Constants.MODE_ECB)
			{
				// A random IV is stored in the token's own value so it is encoded with the
				// algorithm. Decryption uses the IV already decoded into value.
				if (value == null && encryption)
					setValue(new Dstu4145Rng().NextBytes(e.GetBlockSize()));
				k = new ParametersWithIV(k, value);
			}
			IBufferedCipher c;
			switch (mode)
			{
				case Constants.MODE_ECB: c = new PaddedBufferedBlockCipher(e, new Pkcs7Padding()); break;
				case Constants.MODE_CBC: c = unpadded ? new BufferedBlockCipher(new CbcBlockCipher(e)) : new PaddedBufferedBlockCipher(new CbcBlockCipher(e), new Pkcs7Padding()); break;
				case Constants.MODE_OFB: c = new BufferedBlockCipher(new OfbBlockCipher(e, bits)); break;
				case Constants.MODE_CFB: c = new BufferedBlockCipher(new CfbBlockCipher(e, bits)); break;
				// The remaining mode, CTR, runs as BouncyCastle's SIC counter mode.
				default: c = new BufferedBlockCipher(new SicBlockCipher(e)); break;
			}
			c.Init(encryption, k);
			return c;
		}

		byte[] process(bool encryption, byte[] data, byte[] key)
		{
			// Rejects the key before any cipher is built, e.g. a 16-byte key for AES-256, which
			// needs 32.
			if (key == null || key.Length != GetKeyLength())
				throw new CryptoLibException(2012, "Wrong key length for " + getCypherOID());
			IBufferedCipher c = cipher(encryption, key);
			// Only ECB and CBC hand the data straight to DoFinal, which pads on encryption and
			// strips the padding on decryption (none when unpadded).
			if (mode == Constants.MODE_ECB || mode == Constants.MODE_CBC)
				return c.DoFinal(data);
			return ProcessStream(c, data);
		}

		/// <summary>A stream mode over data whose last block may be partial.</summary>
		internal static byte[] ProcessStream(IBufferedCipher c, byte[] data)
		{
			int block = c.GetBlockSize();
			// Rounds the length up to whole blocks, e.g. 20 bytes with 16-byte blocks gives 32.
			// The zero tail only affects output bytes past the data, which are cut off, so the
			// result has the input's length.
			byte[] padded = new byte[(data.Length + block - 1) / block * block];
			Utils.bytearraycopy(data, 0, padded, 0, data.Length);
			return Utils.subarray(c.DoFinal(padded), 0, data.Length);
		}

		public byte[] Encrypt(byte[] data, byte[] key)
		{
			return process(true, data, key);
		}

		public byte[] Decrypt(byte[] data, byte[] key)
		{
			return process(false, data, key);
		}
	}

	/// <summary>DES and TDEA (3DES of three keys).</summary>
	public class DESCypher : BlockCypher
	{
		/// <summary>
		/// Indexed by mode: ECB, CBC, OFB, CFB, then CTR.
		/// </summary>
		public static readonly string[] OID = {
			"1.3.14.3.2.6", "1.3.14.3.2.7", "1.3.14.3.2.8", "1.3.14.3.2.9", "2.25.234350532132244847530462263168983235607" };
		public static readonly string[] TDEAOID = {
			"1.3.14.3.2.17", "1.2.840.113549.3.7", "2.25.83641286854175343341605219917900032206",
			"2.25.35688029879419863054222766241216416143", "2.25.210977973546620843865178097933573715547" };

		readonly bool tdea;

		public DESCypher(int _mode, bool _tdea) : base(_mode)
		{
			tdea = _tdea;
		}

		public override object Clone() { return new DESCypher(mode, tdea); }
		protected override IBlockCipher engine() { return tdea ? new DesEdeEngine() : new DesEngine(); }
		public override string getCypherOID() { return tdea ? TDEAOID[mode] : OID[mode]; }
		/// <summary>
		/// TDEA takes three 8-byte DES keys in one 24-byte key.
		/// </summary>
		public override int GetKeyLength() { return tdea ? 24 : 8; }
	}

	/// <summary>AES of 128, 192 and 256 bits.</summary>
	public class AESCypher : BlockCypher
	{
		const string NIST = "2.16.840.1.101.3.4.1.";
		public static readonly string[] OID128 = { NIST + "1", NIST + "2", NIST + "3", NIST + "4", "2.25.328619645559250002511301136657470625210" };
		public static readonly string[] OID192 = { NIST + "21", NIST + "22", NIST + "23", NIST + "24", "2.25.155888221430319000210339306632289693950" };
		public static readonly string[] OID256 = { NIST + "41", NIST + "42", NIST + "43", NIST + "44", "2.25.272772297369145342282215939443272377327" };

		readonly int bits;

		public AESCypher(int _mode, int _bits) : base(_mode)
		{
			bits = _bits;
		}

		public override object Clone() { return new AESCypher(mode, bits); }
		protected override IBlockCipher engine() { return new AesEngine(); }
		/// <summary>
		/// Any bits value other than 128 or 192 selects the 256-bit OIDs, while GetKeyLength still
		/// gives bits / 8.
		/// </summary>
		public override string getCypherOID() { return (bits == 128 ? OID128 : bits == 192 ? OID192 : OID256)[mode]; }
		public override int GetKeyLength() { return bits / 8; }
	}

	/// <summary>
	/// GOST 28147-89 for content (DSTU 4145 CMS): parameters SEQUENCE { iv OCTET STRING, dke OCTET STRING }, the DKE
	/// optional in the old forms. The data is processed as whole blocks in ECB; the gamma modes take any length.
	/// </summary>
	public class Gost28147Cypher : Sequence, Interface.Cypher, Interface.SymmetricKeyGenerator, Interface.StoreDKE
	{
		public const string ECBOID = "1.2.804.2.1.1.1.1.1.1.1";
		public const string OFBOID = "1.2.804.2.1.1.1.1.1.1.2";
		public const string CFBOID = "1.2.804.2.1.1.1.1.1.1.3";
		public const string ECBOID_OLD = "2.25.58347011366132869415804490225169585137";
		public const string CFBOID_OLD = "2.25.274122911822936613708122056686660610196";

		/// <summary>
		/// Shared instances, one per mode; the OptDke ones accept encodings without the DKE and
		/// report the older OIDs.
		/// </summary>
		public static Gost28147Cypher ECB = new Gost28147Cypher(Constants.MODE_ECB, false);
		public static Gost28147Cypher OFB = new Gost28147Cypher(Constants.MODE_OFB, false);
		public static Gost28147Cypher CFB = new Gost28147Cypher(Constants.MODE_CFB, false);
		public static Gost28147Cypher ECBOptDke = new Gost28147Cypher(Constants.MODE_ECB, true);
		public static Gost28147Cypher CFBOptDke = new Gost28147Cypher(Constants.MODE_CFB, true);

		public OctetString iv = new OctetString();
		public OctetString dke = new OctetString();
		readonly int mode;
		readonly bool optDke;

		public Gost28147Cypher(int _mode, bool _optDke) : base()
		{
			mode = _mode;
			optDke = _optDke;
			add(iv);
			// In the old forms the DKE may be absent from the encoding, and the default table set
			// below then stays in use.
			add(optDke ? dke.optional() : dke);
			if (mode == Constants.MODE_ECB)
				iv.optional();
			dke.value = Gost28147.DefaultDke;
		}

		public override object Clone() { return new Gost28147Cypher(mode, optDke); }

		public string getCypherOID()
		{
			// OFB has a single OID. Every mode other than ECB and OFB gets a CFB OID, chosen by
			// optDke.
			return mode == Constants.MODE_ECB ? (optDke ? ECBOID_OLD : ECBOID)
				: mode == Constants.MODE_OFB ? OFBOID : optDke ? CFBOID_OLD : CFBOID;
		}

		public int GetKeyLength() { return 32; }
		public byte[] GenerateKey(byte[] enthropy) { return new Dstu4145Rng().NextBytes(32); }
		public byte[] getDKE() { return dke.value; }
		public void setDKE(byte[] _dke) { dke.setValue(_dke); }

		byte[] process(bool encryption, byte[] data, byte[] key)
		{
			Gost28147 g = new Gost28147();
			// Falls back to the DSTU 4145 table if the decoded DKE left the value null.
			g.setDKE(dke.value ?? Gost28147.DefaultDke);
			g.setRKE(key, encryption);
			// ECB has no IV, and Gost28147.ProcessECB throws unless the data is a multiple of 8
			// bytes.
			if (mode == Constants.MODE_ECB)
				return g.ProcessECB(data);
			if (iv.value == null && encryption)
				iv.setValue(new Dstu4145Rng().NextBytes(8));
			// ProcessGamma always runs the generator forward, so the same call both encrypts and
			// decrypts. CFB follows the direction set by setRKE.
			return mode == Constants.MODE_OFB ? g.ProcessGamma(data, iv.value) : g.ProcessCFB(data, iv.value);
		}

		public byte[] Encrypt(byte[] data, byte[] key) { return process(true, data, key); }
		public byte[] Decrypt(byte[] data, byte[] key) { return process(false, data, key); }
	}

	/// <summary>
	/// The GOST 28147 key wrap of DSTU 4145 CMS: the key and its MAC encrypted in CFB under a random IV, the IV
	/// put before, the whole reversed and encrypted in CFB again under a fixed IV (as TDEAKeyWrapper with 3DES).
	/// </summary>
	public class Gost28147Wrapper : Null, Interface.Cypher, Interface.StoreDKE
	{
		public static Gost28147Wrapper factory = new Gost28147Wrapper();
		static readonly byte[] wrapIV = { 0x4A, 0xDD, 0xA2, 0x2C, 0x79, 0xE8, 0x21, 0x05 };
		byte[] dke = Gost28147.DefaultDke;

		public static string getoid() { return "1.2.804.2.1.1.1.1.1.1.5"; }
		public override object Clone() { return new Gost28147Wrapper(); }
		public string getCypherOID() { return getoid(); }
		public int GetKeyLength() { return 32; }
		public byte[] getDKE() { return dke; }
		public void setDKE(byte[] _dke) { dke = _dke; }

		Gost28147 gost(byte[] kek, bool encryption)
		{
			Gost28147 g = new Gost28147();
			g.setDKE(dke);
			g.setRKE(kek, encryption);
			return g;
		}

		/// <summary>
		/// A 32-byte key gains a 4-byte MAC (36), is CFB-encrypted under a random IV (36), gets the
		/// 8-byte IV put before it (44), and is reversed and CFB-encrypted under wrapIV, giving 44
		/// bytes.
		/// </summary>
		public byte[] Encrypt(byte[] data, byte[] key)
		{
			Gost28147 g = gost(key, true);
			byte[] iv = new Dstu4145Rng().NextBytes(8);
			// The MAC is computed with the same key-encryption key and S-box as the encryption.
			byte[] inner = g.ProcessCFB(Utils.arrayconcat(data, g.Mac(data)), iv);
			return g.ProcessCFB(Utils.reverse(Utils.arrayconcat(iv, inner)), wrapIV);
		}

		/// <summary>
		/// Undoes the steps of Encrypt in reverse order. The last 4 bytes of the inner result must
		/// equal the MAC of the rest, or code 2004 is thrown.
		/// </summary>
		public byte[] Decrypt(byte[] data, byte[] key)
		{
			Gost28147 g = gost(key, false);
			byte[] outer = Utils.reverse(g.ProcessCFB(data, wrapIV));
			byte[] iv = Utils.subarray(outer, 0, 8);
			byte[] inner = g.ProcessCFB(Utils.subarray(outer, 8, outer.Length - 8), iv);
			byte[] cek = Utils.subarray(inner, 0, inner.Length - 4);
			if (!Utils.Equals(Utils.subarray(inner, inner.Length - 4, 4), g.Mac(cek)))
				throw new CryptoLibException(2004, "Gost28147Wrapper wrapped key invalid");
			return cek;
		}
	}

	/// <summary>
	/// DSTU 7624 with 256-bit blocks and keys in OFB or CFB (the modes of this library); the parameter is the IV.
	/// </summary>
	public class Dstu7624G256 : OctetString, Interface.Cypher, Interface.SymmetricKeyGenerator
	{
		public static readonly string OFBOID = Org.BouncyCastle.Asn1.UA.UAObjectIdentifiers.dstu7624ofb_256.Id;
		public static readonly string CFBOID = Org.BouncyCastle.Asn1.UA.UAObjectIdentifiers.dstu7624cfb_256.Id;
		public static Dstu7624G256 OFB = new Dstu7624G256(false);
		public static Dstu7624G256 CFB = new Dstu7624G256(true);

		readonly bool cfb;

		public Dstu7624G256(bool _cfb) : base()
		{
			cfb = _cfb;
		}

		public override object Clone() { return new Dstu7624G256(cfb); }
		public string getCypherOID() { return cfb ? CFBOID : OFBOID; }
		public int GetKeyLength() { return 32; }
		public byte[] GenerateKey(byte[] enthropy) { return new Dstu4145Rng().NextBytes(32); }

		byte[] process(bool encryption, byte[] data, byte[] key)
		{
			// The IV matches the 256-bit block, so encryption makes 32 random bytes when the token
			// has none. Decryption uses the decoded IV.
			if (value == null && encryption)
				setValue(new Dstu4145Rng().NextBytes(32));
			Dstu7624Mode m = cfb ? (Dstu7624Mode)new Dstu7624ModeCFB(256, 256) : new Dstu7624ModeOFB(256, 256);
			m.init(key, encryption, value);
			return m.doFinal(data);
		}

		public byte[] Encrypt(byte[] data, byte[] key) { return process(true, data, key); }
		public byte[] Decrypt(byte[] data, byte[] key) { return process(false, data, key); }
	}

	/// <summary>The key wrap of DSTU 7624 (KW) with 256-bit blocks and keys.</summary>
	public class Dstu7624Wrapper : Null, Interface.Cypher
	{
		public static Dstu7624Wrapper factory = new Dstu7624Wrapper();

		public static string getoid() { return Org.BouncyCastle.Asn1.UA.UAObjectIdentifiers.dstu7624kw_256.Id; }
		public override object Clone() { return new Dstu7624Wrapper(); }
		public string getCypherOID() { return getoid(); }
		public int GetKeyLength() { return 32; }

		byte[] process(bool wrap, byte[] data, byte[] key)
		{
			Dstu7624WrapEngine engine = new Dstu7624WrapEngine(256);
			engine.Init(wrap, new KeyParameter(key));
			// The wrap flag picks both the engine direction and the call, so Encrypt wraps and
			// Decrypt unwraps the whole array.
			return wrap ? engine.Wrap(data, 0, data.Length) : engine.Unwrap(data, 0, data.Length);
		}

		public byte[] Encrypt(byte[] data, byte[] key) { return process(true, data, key); }
		public byte[] Decrypt(byte[] data, byte[] key) { return process(false, data, key); }
	}

	/// <summary>
	/// PBKDF2 (RFC 8018): SEQUENCE { salt, iterationCount, keyLength OPTIONAL, prf OPTIONAL (HMAC-SHA1) }.
	/// </summary>
	public class PBKDF2 : Sequence
	{
		public OctetString salt = new OctetString();
		public ShortInteger iterationCount = new ShortInteger();
		public ShortInteger keyLength = new ShortInteger();
		public ObjectToken prf = new ObjectToken();

		public PBKDF2() : base()
		{
			add(salt);
			add(iterationCount);
			add(keyLength.optional());
			add(prf.optional());
		}

		public static string getoid() { return "1.2.840.113549.1.5.12"; }
		public override object Clone() { return new PBKDF2(); }

		HMAC hmac()
		{
			// An absent prf selects HMAC-SHA1. A present one must decode to an HMAC, such as
			// HMACGost34311, or code 2025 is thrown.
			if (!prf.isupdated())
				return new HMAC(BaseHasher.SHA1);
			if (prf.getObjectAnyway() is HMAC)
				return (HMAC)prf.getObject();
			throw new CryptoLibException(2025, "PBKDF2: unknown pseudo-random function " + prf.getoid());
		}

		public byte[] DeriveKey(byte[] password, int length)
		{
			HMAC mac = hmac();
			// The password is the HMAC key, so it is hashed first if it is longer than the
			// hasher's block.
			mac.SetKey(password);
			byte[] result = new byte[0];
			for (int block = 1; result.Length < length; block++)
			{
				// Each block appends its 1-based index as 4 big-endian bytes to the salt, so block
				// 1 adds 00 00 00 01.
				byte[] u = mac.EvalHash(Utils.arrayconcat(salt.value, new byte[] { (byte)(block >> 24), (byte)(block >> 16), (byte)(block >> 8), (byte)block }));
				byte[] t = Utils.getCopy(u);
				// XORs the chain of HMAC outputs into t; an iterationCount of 1 or less leaves t
				// as the first output only.
				for (int i = 1; i < iterationCount.value; i++)
				{
					u = mac.EvalHash(u);
					Utils.arrayxor(t, 0, u, 0, t.Length);
				}
				result = Utils.arrayconcat(result, t);
			}
			// Whole blocks are generated until the length is reached, then cut, e.g. 32 bytes from
			// 20-byte HMAC-SHA1 outputs takes 2 blocks (40) and keeps 32.
			return Utils.subarray(result, 0, length);
		}
	}

	/// <summary>
	/// PBES2 (RFC 8018): SEQUENCE { keyDerivationFunc PBKDF2, encryptionScheme }; the key of the scheme is derived
	/// from the password. A new one is PBKDF2 (32-byte salt, 1000 iterations, HMAC-SHA1) with AES-256-CBC.
	/// </summary>
	public class PBES2 : Sequence, Interface.Cypher
	{
		public ObjectToken keyDerivationFunc = new ObjectToken();
		public ObjectToken encryptionScheme = new ObjectToken();

		public PBES2() : base()
		{
			add(keyDerivationFunc);
			add(encryptionScheme);
		}

		public static string getoid() { return "1.2.840.113549.1.5.13"; }
		public override object Clone() { return new PBES2(); }
		public string getCypherOID() { return getoid(); }
		/// <summary>
		/// The password is taken at any length; the key length that matters is the scheme's, used
		/// in DeriveKey.
		/// </summary>
		public int GetKeyLength() { return 0; }

		Interface.Cypher scheme()
		{
			if (!(encryptionScheme.getObjectAnyway() is Interface.Cypher))
				throw new CryptoLibException(2029, "PBES2: unknown encryption scheme " + encryptionScheme.getoid());
			return (Interface.Cypher)encryptionScheme.getObject();
		}

		PBKDF2 kdf()
		{
			if (!(keyDerivationFunc.getObjectAnyway() is PBKDF2))
				throw new CryptoLibException(2029, "PBES2: unknown key derivation " + keyDerivationFunc.getoid());
			return (PBKDF2)keyDerivationFunc.getObject();
		}

		public byte[] Encrypt(byte[] data, byte[] password)
		{
			// Only a fresh token without a decoded kdf gets defaults. keyLength and prf stay
			// unset, so the encoding leaves them out and HMAC-SHA1 applies.
			if (!keyDerivationFunc.hasObject())
			{
				PBKDF2 f = (PBKDF2)keyDerivationFunc.CreateObject(PBKDF2.getoid());
				f.salt.setValue(new Dstu4145Rng().NextBytes(32));
				f.iterationCount.value = 1000;
				f.iterationCount.updated();
				encryptionScheme.CreateObject(AESCypher.OID256[Constants.MODE_CBC]);
			}
			Interface.Cypher c = scheme();
			// Derives as many bytes as the scheme's key needs, e.g. 32 for AES-256-CBC, which also
			// makes its own IV.
			return c.Encrypt(data, kdf().DeriveKey(password, c.GetKeyLength()));
		}

		public byte[] Decrypt(byte[] data, byte[] password)
		{
			// Needs parameters decoded from an encoding, because scheme and kdf throw code 2029
			// for missing or unknown algorithms.
			Interface.Cypher c = scheme();
			return c.Decrypt(data, kdf().DeriveKey(password, c.GetKeyLength()));
		}
	}
}
