using System.Diagnostics;


namespace CSPLibNET
{
	/// <summary>
	/// It is an implementation of Message Authentication Code generation in accordance with DSTU 7624:2014. CMAC mode.
	/// </summary>
	public class Dstu7624CMAC : Dstu7624
	{
		/// <summary>
		/// Block length in bytes.
		/// </summary>
		protected int blockSize;

		/// <summary>
		/// Key length in bytes.
		/// </summary>
		protected int keySize;

		/// <summary>
		/// CMAC state.
		/// </summary>
		protected byte[] state;

		/// <summary>
		/// True if init() was called.
		/// </summary>
		protected bool is_initialized = false;

		/// <summary>
		/// Constructor.
		/// </summary>
		public Dstu7624CMAC()
			: this(256, 256)
		{
		}

		/// <summary>
		///  Constructor.
		/// </summary>
		/// <param name="l">The length of data block in bits. The value of l should be 128, 256 or 512.</param>
		/// <param name="k">The length of key block in bits. The value of k should be 128, 256 or 512.</param>
		public Dstu7624CMAC(int l, int k)
			: base(l, k)
		{
			// Sizes are kept in bytes; e.g. l = 256 gives 32-byte blocks and k = 512 gives a
			// 64-byte key.
			this.blockSize = l / 8;
			this.keySize = k / 8;
		}

		/// <summary>
		/// Initialization.
		/// </summary>
		/// <param name="key">The received key in bytes.</param>
		/// <exception cref="CryptoLibException"></exception>
		public void init(byte[] key)
		{
			// The key must be exactly k/8 bytes, e.g. 32 bytes for k = 256.
			if (key.Length != keySize)
			{
				throw new CryptoLibException(2003, "key");
			}
			base.init(key);
			// A zero state on every init, so each MAC starts from scratch.
			state = new byte[blockSize];
			is_initialized = true;
		}

		/// <summary>
		/// Process full blocks.
		/// </summary>
		/// <param name="input">The input data for evaluation in bytes.</param>
		/// <param name="offset">The start index.</param>
		/// <param name="len">The input data length in bytes.</param>
		/// <returns>The index after the last processed block.</returns>
		protected int processFullBlocks(byte[] input, int offset, int len)
		{
			for (; len >= blockSize; len -= blockSize)
			{
				ProcessBlock(input, offset);
				offset += blockSize;
			}
			return offset;
		}

		/// <summary>
		/// Evaluate.
		/// </summary>
		/// <param name="input">The input data in bytes</param>
		/// <returns>Output data in bytes.</returns>
		public byte[] Eval(byte[] input)
		{
			if (!is_initialized)
			{
				throw new CryptoLibException("Dstu7624CMAC not initialized");
			}
			// Passing Length - 1 always holds the last block back, even when it is full. For
			// example, 64 bytes with 32-byte blocks chain one block and leave 32 bytes for the
			// final step. Empty input chains nothing and leaves len at 0.
			int rl = processFullBlocks(input, 0, input.Length - 1);

			var len = input.Length - rl;
			var A1 = new byte[blockSize];
			var padBlock = new byte[blockSize];
			Utils.bytearraycopy(input, rl,
					padBlock, 0, len);
			// Only a partial tail gets the 0x80 marker and the 1 in A1. A full or empty tail is
			// mixed with the encryption of the zero block.
			if (len > 0 && len < blockSize)
			{
				padBlock[len] = (byte)0x80;
				A1[0] = 0x1;
			}
			A1 = encrypt(A1);
			Utils.arrayxor(padBlock, 0,
					A1, 0, padBlock.Length);
			ProcessBlock(padBlock, 0);
			// Eval ends the session, so init must be called again before the next Eval.
			is_initialized = false;
			return state;
		}

		/// <summary>
		///  Process block. Hash state updated
		/// </summary>
		/// <param name="block">Input block in bytes.</param>
		/// <param name="offset">The start index.</param>
		protected void ProcessBlock(byte[] block, int offset)
		{
			Utils.arrayxor(state, 0, block, offset, state.Length);
			state = encrypt(state);
		}
	}
}
