using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Macs;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace CSPLibNET
{
	/// <summary>
	/// GOST 28147-89 with a DKE (the 64-byte packed substitution table of DSTU 4145), on the engine of BouncyCastle.
	/// </summary>
	public class Gost28147
	{
		protected byte[] dke = DefaultDke;
		protected byte[] rke;
		protected bool encryption = true;

		/// <summary>The DKE of DSTU 4145 (the default one of BouncyCastle's DSTU 4145 parameters).</summary>
		public static byte[] DefaultDke
		{
			get { return Org.BouncyCastle.Asn1.UA.Dstu4145Params.GetDefaultDke().GetOctets(); }
		}

		/// <summary>The 128-entry S-box of a DKE: two 4-bit entries a byte, the high one first.</summary>
		public static byte[] ExpandDke(byte[] dke)
		{
			byte[] sbox = new byte[128];
			for (int i = 0; i < 64; i++)
			{
				sbox[2 * i] = (byte)((dke[i] >> 4) & 0xF);
				sbox[2 * i + 1] = (byte)(dke[i] & 0xF);
			}
			return sbox;
		}

		public void setDKE(byte[] _dke)
		{
			if (_dke == null || _dke.Length != 64)
				throw new CryptoLibException(2003, "Gost28147: DKE of 64 bytes expected");
			dke = _dke;
		}

		public byte[] getDKE()
		{
			return dke;
		}

		/// <summary>Sets the 32-byte key and the direction.</summary>
		public void setRKE(byte[] key, bool _encryption)
		{
			if (key == null || key.Length != 32)
				throw new CryptoLibException(2003, "Gost28147: key of 32 bytes expected");
			rke = key;
			encryption = _encryption;
		}

		protected ICipherParameters keyParameters()
		{
			return new ParametersWithSBox(new KeyParameter(rke), ExpandDke(dke));
		}

		/// <summary>Simple replacement (ECB) of whole 8-byte blocks in the direction set.</summary>
		public byte[] ProcessECB(byte[] data)
		{
			if (data.Length % 8 != 0)
				throw new CryptoLibException(2003, "Gost28147: data of whole blocks expected");
			Gost28147Engine engine = new Gost28147Engine();
			engine.Init(encryption, keyParameters());
			byte[] result = new byte[data.Length];
			for (int i = 0; i < data.Length; i += 8)
				engine.ProcessBlock(data, i, result, i);
			return result;
		}

		/// <summary>Gamma with feedback (CFB-64) in the direction set.</summary>
		public byte[] ProcessCFB(byte[] data, byte[] iv)
		{
			return stream(new CfbBlockCipher(new Gost28147Engine(), 64), encryption, data, iv);
		}

		/// <summary>Gamma (the counter mode of GOST 28147).</summary>
		public byte[] ProcessGamma(byte[] data, byte[] iv)
		{
			return stream(new GOfbBlockCipher(new Gost28147Engine()), true, data, iv);
		}

		byte[] stream(IBlockCipherMode mode, bool forEncryption, byte[] data, byte[] iv)
		{
			BufferedBlockCipher cipher = new BufferedBlockCipher(mode);
			cipher.Init(forEncryption, new ParametersWithIV(keyParameters(), iv));
			return BlockCypher.ProcessStream(cipher, data);
		}

		/// <summary>The 4-byte imitovstavka (MAC) of the data.</summary>
		public byte[] Mac(byte[] data)
		{
			Gost28147Mac mac = new Gost28147Mac();
			mac.Init(keyParameters());
			mac.BlockUpdate(data, 0, data.Length);
			byte[] result = new byte[mac.GetMacSize()];
			mac.DoFinal(result, 0);
			return result;
		}
	}
}
