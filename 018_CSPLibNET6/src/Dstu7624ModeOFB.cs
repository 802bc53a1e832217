namespace CSPLibNET
{
	/// <summary>
	/// It is an implementation of Output Feedback Mode (OFB) for symmetric block cipher DSTU 7624. This is stream mode.
	/// </summary>
	public class Dstu7624ModeOFB : Dstu7624Mode
	{

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="l">The length of data block in bits. The value of l should be 128, 256 or 512.</param>
		/// <param name="k">The length of key block in bits. The value of k should be 128, 256 or 512.</param>
		public Dstu7624ModeOFB(int l, int k)
			: this(l, k, null)
		{
		}

		/// <summary>
		///  Constructor.
		/// </summary>
		/// <param name="l">The length of data block in bits. The value of l should be 128, 256 or 512.</param>
		/// <param name="k">The length of key block in bits. The value of k should be 128, 256 or 512.</param>
		/// <param name="sbox">The substitution 8 to 8 bits table for SubBytes step in encryption and decryption. Sbox for generation optimization tables. If it is null, Sbox is random.</param>
		/// <exception cref="CryptoLibException"></exception>
		public Dstu7624ModeOFB(int l, int k, byte[][] sbox)
			: base(l, k, sbox)
		{
		}

		/// <summary>
		/// Initialization.
		/// </summary>
		/// <param name="key">The received key.</param>
		/// <param name="encryption">True to encrypting; false to decrypting.</param>
		/// <param name="iv">The received initial vector.</param>
		/// <exception cref="CryptoLibException"></exception>
		public override void init(byte[] key, bool encryption, byte[] iv)
		{
			// Unlike CFB, the state is not encrypted here. processBlock encrypts it before each
			// use, so the first keystream block is the encryption of the initial state.
			base.init(key, encryption, iv);
		}

		/// <summary>
		/// Process block.
		/// </summary>
		/// <returns>The encrypted block in bytes.</returns>
		protected override byte[] processBlock(byte[] src)
		{
			// Only whole blocks are accepted; a shorter tail goes through processLastBlock.
			if (src.Length != m_blockBytes)
			{
				throw new CryptoLibException("Wrong block length: expected full block length");
			}
			// The keystream depends only on key and state, never on the data, so encryption and
			// decryption are the same XOR.
			state = encrypt(state);
			byte[] ret = Utils.clone(src);
			Utils.arrayxor(ret, 0, state, 0, ret.Length);
			return ret;
		}

		/// <summary>
		/// Process last block.
		/// </summary>
		/// <param name="src">The last block in bytes.</param>
		/// <returns>The encrypted last block in bytes.</returns>
		protected override byte[] processLastBlock(byte[] src)
		{
			// The tail is zero-padded at the end, and only its first src.Length bytes are
			// returned. For example, a 5-byte tail uses the first 5 keystream bytes.
			var bufSrc = new byte[getBlockSize()];

			Utils.bytearraycopy(src, 0, bufSrc, 0, src.Length);
			bufSrc = processBlock(bufSrc);
			return Utils.subarray(bufSrc, 0, src.Length);
		}

		/// <summary>
		/// Check length of input.
		/// </summary>
		protected override bool checkInputLength(int inputLen)
		{
			// Every length is accepted here.
			return true;
		}


	}
}
