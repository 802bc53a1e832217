using System.IO;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace CSPLibNET
{
	/// <summary>
	/// The block cipher DSTU 7624:2014 (Kalyna), on the engine of BouncyCastle with the S-boxes of the standard.
	/// </summary>
	public class Dstu7624
	{
		/// <summary>The length of data block in bytes.</summary>
		protected int m_blockBytes;
		/// <summary>The length of key in bytes.</summary>
		protected int m_keyBytes;
		Dstu7624Engine encryptor;

		/// <param name="l">The length of data block in bits: 128, 256 or 512.</param>
		/// <param name="k">The length of key in bits: 128, 256 or 512, equal to l or twice l.</param>
		public Dstu7624(int l, int k) : this(l, k, null)
		{
		}

		/// <param name="sbox">The substitution tables; null for those of the standard, the only ones the engine has.</param>
		public Dstu7624(int l, int k, byte[][] sbox)
		{
			if ((l != 128 && l != 256 && l != 512) || (k != l && k != 2 * l))
				throw new CryptoLibException(2003, "Dstu7624: wrong block or key length");
			if (sbox != null)
				throw new CryptoLibException(2003, "Dstu7624: only the S-boxes of the standard are supported");
			m_blockBytes = l / 8;
			m_keyBytes = k / 8;
		}

		/// <summary>Sets the key.</summary>
		public virtual void init(byte[] key)
		{
			if (key == null || key.Length != m_keyBytes)
				throw new CryptoLibException(2003, "Dstu7624: wrong key length");
			encryptor = new Dstu7624Engine(m_blockBytes * 8);
			encryptor.Init(true, new KeyParameter(key));
		}

		/// <summary>Encrypts one block.</summary>
		public byte[] encrypt(byte[] block)
		{
			byte[] result = new byte[m_blockBytes];
			encryptor.ProcessBlock(block, 0, result, 0);
			return result;
		}
	}

	/// <summary>
	/// A mode of DSTU 7624: the state that the mode feeds back, the direction, and the split of the data
	/// into blocks of getBlockSize() bytes, the last one maybe shorter.
	/// </summary>
	public abstract class Dstu7624Mode : Dstu7624
	{
		protected byte[] state;
		protected bool encryption;

		protected Dstu7624Mode(int l, int k, byte[][] sbox) : base(l, k, sbox)
		{
		}

		public virtual void init(byte[] key, bool encryption, byte[] iv)
		{
			if (iv == null || iv.Length != m_blockBytes)
				throw new CryptoLibException(2003, "Dstu7624: wrong initial vector length");
			init(key);
			this.encryption = encryption;
			state = Utils.getCopy(iv);
		}

		public virtual int getBlockSize()
		{
			return m_blockBytes;
		}

		protected abstract byte[] processBlock(byte[] src);
		protected abstract byte[] processLastBlock(byte[] src);
		protected abstract bool checkInputLength(int inputLen);

		/// <summary>Processes the whole data.</summary>
		public byte[] doFinal(byte[] input)
		{
			if (!checkInputLength(input.Length))
				throw new CryptoLibException("Wrong input length");
			int size = getBlockSize();
			MemoryStream result = new MemoryStream();
			int offset = 0;
			for (; offset + size <= input.Length; offset += size)
				result.Write(processBlock(Utils.subarray(input, offset, size)));
			if (offset < input.Length)
				result.Write(processLastBlock(Utils.subarray(input, offset, input.Length - offset)));
			return result.ToArray();
		}
	}
}
