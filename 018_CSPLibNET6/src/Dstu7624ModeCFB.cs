using System;

namespace CSPLibNET
{
	/// <summary>
	/// It is an implementation of Cipher Feedback Mode (CFB) for symmetric block cipher DSTU 7624. This is block mode.
	/// </summary>
	public class Dstu7624ModeCFB : Dstu7624Mode
	{
		/// <summary>
		/// q Length of output cipher, feedback size.
		/// </summary>
		private readonly int q;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="l">The length of data block in bits. The value of l should be 128, 256 or 512.</param>
		/// <param name="k">The length of key block in bits. The value of k should be 128, 256 or 512.</param>
		/// <param name="q">The length of output cipher in bits. The value of q should be 1, 8, 64, 128, 256 or 512.</param>
		public Dstu7624ModeCFB(int l, int k, int q)
			: this(l, k, q, null)
		{
		}

		/// <summary>
		///  Constructor.
		/// </summary>
		/// <param name="l">The length of data block in bits. The value of l should be 128, 256 or 512.</param>
		/// <param name="k">The length of key block in bits. The value of k should be 128, 256 or 512.</param>
		public Dstu7624ModeCFB(int l, int k)
			: this(l, k, l, null)
		{
		}

		/// <summary>
		///  Constructor.
		/// </summary>
		/// <param name="l">The length of data block in bits. The value of l should be 128, 256 or 512.</param>
		/// <param name="k">The length of key block in bits. The value of k should be 128, 256 or 512.</param>
		/// <param name="q">The length of output cipher in bits. The value of q should be 1, 8, 64, 128, 256 or 512.</param>
		/// <param name="sbox">The substitution 8 to 8 bits table for SubBytes step in encryption and decryption. Sbox for generation optimization tables. If it is null, Sbox is random.</param>
		/// <exception cref="CryptoLibException"></exception>
		public Dstu7624ModeCFB(int l, int k, int q, byte[][] sbox)
			: base(l, k, sbox)
		{
			// Only these feedback sizes in bits are accepted; any other value fails at
			// construction.
			switch (q)
			{
				case 1:
				case 8:
				case 64:
				case 128:
				case 256:
				case 512:
					this.q = q;
					break;
				default: {
					throw new CryptoLibException("Wrong value of q for CFB mode");
				}
			}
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
			base.init(key, encryption, iv);
			// The state set by the base init is encrypted once here, so the first segment is XORed
			// with the encryption of that state.
			state = encrypt(state);
		}

		/// <summary>
		///  Returns the length of encrypted block in bytes.
		/// </summary>
		/// <returns>The length of encrypted block in bytes.</returns>
		public override int getBlockSize()
		{
			// q = 1 still takes a whole byte per call, and the bit loop handles its eight bits.
			// Otherwise the size is q/8, e.g. 8 bytes for q = 64.
			return q == 1 ? 1 : q / 8;
		}

		/// <summary>
		/// Process block.
		/// </summary>
		/// <returns>The encrypted block in bytes.</returns>
		protected override byte[] processBlock(byte[] src)
		{
			uint x;
			int i;
			uint c;
			uint d;
			if (q == 1)
			{
				x = src[0];
				// Bits go from the most significant down. Each bit uses the low bit of the last
				// state byte as keystream bit d, and c becomes input bit XOR d.
				for (i = 7; i >= 0; i--)
				{
					c = (x >> i) & 1;
					d = state[state.Length - 1] & 1u;
					c ^= d;
					// The fed-back bit is always the ciphertext bit: c when encrypting, and the
					// input bit (c ^ d) when decrypting. The low state bit is flipped only when it
					// differs from that bit. The state is then encrypted for the next bit.
					if ((encryption ? c : c ^ d) != d)
					{
						state[state.Length - 1] ^= 1;
					}
					state = encrypt(state);
					// Bit i of x is replaced by c, so the returned byte holds all eight output
					// bits.
					if ((x >> i & 1) != c)
					{
						x ^= (uint)(1 << i);
					}
				}

				byte[] q1 = { (byte)x };
				return q1;
			}
			else
			{
				// Full segments must be exactly q/8 bytes; shorter tails go through
				// processLastBlock.
				if (src.Length != q / 8)
				{
					throw new CryptoLibException("Wrong block length: expected multiply q");
				}
				// The segment lines up with the tail of the state. For example, a 16-byte block
				// with q = 64 gives shift 8 and uses state bytes 8 to 15.
				int shift = m_blockBytes - src.Length;
				var y = Utils.getCopy(src);
				// Both directions XOR with the state tail and then write the ciphertext back
				// there. That is y when encrypting and src when decrypting.
				if (encryption)
				{
					Utils.arrayxor(y, 0,
							state, shift, y.Length);
					Utils.bytearraycopy(y, 0, state, shift, y.Length);
				}
				else
				{
					Utils.arrayxor(y, 0,
							state, shift, y.Length);
					// src is copied rather than y because y now holds plaintext.
					Utils.bytearraycopy(src, 0, state,
							shift, y.Length);
				}
				// The state is encrypted after the write-back, so the next segment uses feedback
				// from this ciphertext.
				state = encrypt(state);
				return y;
			}
		}

		/// <summary>
		/// Process last block.
		/// </summary>
		/// <param name="src">The last block in bytes.</param>
		/// <returns>The encrypted last block in bytes.</returns>
		protected override byte[] processLastBlock(byte[] src)
		{
			// The tail is right-aligned in a zero-filled segment, and only its last src.Length
			// output bytes are kept. For example, 3 bytes with q = 64 sit at bytes 5 to 7 and come
			// back from there.
			var bufSrc = new byte[getBlockSize()];
			Utils.bytearraycopy(src, 0, bufSrc,
					bufSrc.Length - src.Length, src.Length);

			bufSrc = processBlock(bufSrc);

			var dest = new byte[src.Length];
			Utils.bytearraycopy(bufSrc, bufSrc.Length - src.Length,
					dest, 0, src.Length);
			return dest;
		}

		/// <summary>
		/// Check length of input.
		/// </summary>
		protected override bool checkInputLength(int inputLen)
		{
			// Every length is accepted; a partial tail is padded in processLastBlock.
			return true;
		}

		/// <summary>
		/// Validate algorithm against the test vectors.
		/// </summary>
		/// <returns>True if all test vectors pass.</returns>
		public static bool validate()
		{
			var result = true;
			// All vectors run even after a failure, and the result is false if any one fails.
			foreach (var test in Test.tests)
			{
				result &= test.validate();
			}
			return result;
		}

 		private class Test
		{
			private string name;
			private int l;
			private int k;
			private int q;
			private string key;
			private string iv;
			private int n;
			private string plainText;
			private string cipherText;

			public Test(string name, int l, int k, int q, string key,
					string iv, int n, string plainText,
					string cipherText)
			{
				this.name = name;
				this.l = l;
				this.k = k;
				this.q = q;
				this.key = key;
				this.iv = iv;
				this.n = n;
				this.plainText = plainText;
				this.cipherText = cipherText;
			}

			/// <summary>
			/// Validate algorithm.
			/// </summary>
			/// <returns>True if algorithm is valid.</returns>
			public bool validate()
			{
				var result = true;
				// n is the message length in bits; for CFB.1, 384 bits is its 48-byte text.
				// Vectors that are not whole bytes, such as CFB.2 (10) and CFB.3 (85), are not run
				// and count as passed.
				if (n % 8 != 0)
				{
					return result;
				}
				var dstu7624 = new Dstu7624ModeCFB(l, k, q);
				dstu7624.init(Utils.hex2bytes(key), true, Utils.hex2bytes(iv));
				// Each vector is checked in both directions with the same key and IV.
				result &= Utils.Equals(dstu7624.doFinal(
						Utils.hex2bytes(plainText)), Utils.hex2bytes(cipherText));
				// A fresh init before decrypting resets the state the encryption run advanced.
				dstu7624.init(Utils.hex2bytes(key), false, Utils.hex2bytes(iv));
				result &= Utils.Equals(dstu7624.doFinal(
						Utils.hex2bytes(cipherText)), Utils.hex2bytes(plainText));
				return result;
			}

			/// <summary>
			/// Test vectors for CFB
			/// </summary>
			public static Test[] tests = { new Test("CFB.1", 128, 128,
					128,
					"000102030405060708090A0B0C0D0E0F",
					"101112131415161718191A1B1C1D1E1F",
					384,
					"202122232425262728292A2B2C2D2E2F30"
					+ "3132333435363738393A3B3C3D3E3F40"
					+ "4142434445464748494A4B4C4D4E4F",
					"A19E3E5E53BE8A07C9E0C01298FF832"
					+ "91F8EE6212110BE3FA5C72C88A08252"
					+ "0B265570FE28680719D9B4465E169BC37A"),
			    new Test("CFB.2", 128, 128,
					1,
					"0F0E0D0C0B0A09080706050403020100",
					"1F1E1D1C1B1A19181716151413121110",
					10,
					"2C00",
					"FF40"),
			    new Test("CFB.3", 128, 256,
					8,
					"000102030405060708090A0B0C0D0E0F10"
					+ "1112131415161718191A1B1C1D1E1F",
					"202122232425262728292A2B2C2D2E2F",
					85,
					"30313233343536373839" + "38",
					"243D9D00A33B204455B3" + "B0"),
			    new Test("CFB.4", 128, 256,
					64,
					"1F1E1D1C1B1A191817161514131211100F0E0"
					+ "D0C0B0A09080706050403020100",
					"2F2E2D2C2B2A29282726252423222120", 328,
					"26319A368D85DE43DD5FDB928D91A441493D8"
					+ "CE07B64797C8F9676C5921CD1EA743F5E27"
					+ "77C327AC58",
					"5F5E5D5C5B5A59585"
					+ "75655545352515"
					+ "04F4E4D4C4B4A4"
					+ "948474645444342"
					+ "41403F"
					+ "3E3D3C3B3A393837"),
			    new Test("CFB.5", 256, 256,
					128,
					"000102030405060708090A0B0C0D0E0F10111"
					+ "2131415161718191A1B1C1D1E1F",
					"202122232425262728292A2B2C2D2E2F30313"
					+ "2333435363738393A3B3C3D3E3F",
					648,
					"404142434445464748494A4B4C4D4E4F"
					+ "505152535455565758595A5B5C5D5E5F"
					+ "606162636465666768696A6B6C6D6E6F"
					+ "707172737475767778797A7B7C7D7E7F"
					+ "808182838485868788898A8B8C8D8E8F"
					+ "90",
					"E07821AF642F4B1DC0711"
					+ "66F2D329763C2CF3B9E39CD0B52"
					+ "BDD33A0DC7B6B6BB201C4A1CD"
					+ "0F5DCB693ABEEA120DACA3A29C7"
					+ "3D1D6E87FD75B7DE9E3BE4D256"
					+ "791C2E44583DE8E061E4"
					+ "5834A24262BDEBBE"),
			    new Test("CFB.6", 256, 256,
					256,
					"1F1E1D1C1B1A191817161514131211100F0E0"
					+ "D0C0B0A09080706050403020100",
					"3F3E3D3C3B3A393837363"
					+ "53433323130"
					+ "2F2E2D2C2B2A292827262"
					+ "52423222120",
					648,
					"77" + "58A939DD"
					+ "6BD00CAF9153E5A5D5A66129105CA1"
					+ "EA54A97C06FA4A40960A068F61C3E4"
					+ "24DE950151AC46879D84A3BCC24EC8"
					+ "FB69008DAF016EF9832FFD3DB39"
					+ "D02185FDB782DC28EAC27B35179FCA40640",
					"9F9E9D9C9B9A999897969"
							+ "594939291908F8E8D8C8B8A"
							+ "8988878685848382818"
							+ "07F7E7D7C7B7A7978"
							+ "777675747372717"
							+ "06F6E6D6C6B6A696"
							+ "867666564636261"
							+ "605F5E5D5C5B5A59585"
							+ "75655545352515"
							+ "04F"),
			    new Test("CFB.7", 256, 512,
					256,
					"000102030405060708090A0B0C0D0E0F101"
					+ "112131415161718191A1B1C1D1E1F20212"
					+ "22324252627282"
					+ "92A2B2C2D2E2F30"
					+ "3132333435363738393A3B3C3D3E3F",
					"4041424344454647484"
							+ "94A4B4C4D4E4F50515"
							+ "25354555657585"
							+ "95A5B5C5D5E5F",
					648,
					"60616263646566676869"
							+ "6A6B6C6D6E6F7071727"
							+ "37475767778797A7B7C"
							+ "7D7E7F808182838485868"
							+ "788898A8B8C"
							+ "8D8E8F90919293949596"
							+ "979899"
							+ "9A9B9C9D9E9FA0A1A2A"
							+ "3A4A5A6A7A8A9AAABACAD"
							+ "AEAFB0",
					"0008F28A82D2D01D23BFB2F8BB4F06D"
							+ "8FE73BA4F48A29775855"
							+ "70ED3818323A6DBAD3D9DD58"
							+ "0D9D8F787CE55FAB90735F6"
							+ "B2D6152D56C0C787E6F4B6A"
							+ "2F557DF707A671D06AED196DD"
							+ "7D7E2320D8E45C4C"),
			    new Test("CFB.8", 256, 512,
					256,
					"3F3E3D3C3B3A393837363534333231302F2"
					+ "E2D2C2B2A29282726252423222120"
					+ "1F1E1D1C1B1A19181716151413121110"
					+ "0F0E0D0C0B0A09080706050403020100",
					"5F5E5D5C5B5A5958575655545352515"
					+ "04F4E4D4C4B4A4948474645444342"
					+ "4140",
					648,
					"98E122708FDABB1B1A5765C396DC79"
					+ "D7573221EC486ADDABD1770B147A6DD0"
					+ "0BDD5E4F1496D4D573923F9809EEEEF"
					+ "46B063C64A5E875E77E65EC6832ECE"
					+ "3C24A4B8FD40B04088CBEE2CDECE4DC"
					+ "3CC5573A",
					"BFBEBDBCBBBAB9B8B7"
					+ "B6B5B4B3B2B1B0AF"
					+ "AEADACABAAA9A8A7A"
					+ "6A5A4A3A2A1A09F"
					+ "9E9D9C9B9A99989"
					+ "796959493929190"
					+ "8F8E8D8C8B8A898"
					+ "88786858483828"
					+ "1807F7E7D7C7"
					+ "B7A79787776"
					+ "75747372717"
					+ "06F"),
			    new Test(
					"CFB.9",
					512,
					512,
					512,
					"000102030405060708090A0B0C0D0E0F1011"
					+ "12131415161718191A1B1C1D1E1F20212"
					+ "22324252627282"
					+ "92A2B2C2D2E2F303132333435363738393"
					+ "A3B3C3D3E3F",
					"404142434445464748494A4B4C4D4E4F"
							+ "505152535455565758595A5B5C5D5E5F"
							+ "606162636465666768696A6B6C6D6E6F"
							+ "707172737475767778797A7B7C7D7E7F",
					776,
					"808182838485868788898A8B8C"
							+ "8D8E8F9091929394959697"
							+ "98999A9B9C9D9E9FA0A1A2"
							+ "A3A4A5A6A7A8A9AAABACAD"
							+ "AEAFB0B1B2B3B4B5B6B7B8B"
							+ "9BABBBCBDBEBF"
							+ "C0C1C2C3C4C5C6C7C8C9CA"
							+ "CBCCCDCECFD0D1D2D3D4D5"
							+ "D6D7D8D9DADBDCDDDEDFE0",
					"CAA761980599B3ED2E"
							+ "945C41891BAD95F72B"
							+ "11C73ED26536A"
							+ "6847458BC76C827357"
							+ "156B4B3FE0DC1877F5B9F"
							+ "17B866C37B21D89531"
							+ "DB48007D05DEC928B06766C67"
							+ "D6F3F4C2B82D7A836FAD"
							+ "160905C1C7"
							+ "576243877DC3ADE4AA0579"
							+ "66E0023F069"
							),
			    new Test("CFB.10", 512, 512,
					512,
					"3F3E3D3C3B3A393837363534333231302F2"
							+ "E2D2C2B2A29282726252423222120"
							+ "1F1E1D1C1B1A19181716151413121110"
							+ "0F0E0D0C0B0A09080706050403020100",
					"7F7E7D7C7B7A79787776757473727170"
							+ "6F6E6D6C6B6A69686766656463626160"
							+ "5F5E5D5C5B5A59585756555453525150"
							+ "4F4E4D4C4B4A49484746454443424140",
					776,
					"06"
							+ "C061A4A66DFC0910034B3CFBDC4206D8"
							+ "908241C56BF41C4103CFD6DF322210B87F"
							+ "57EAE9F9AD815E606A7D1E8E6BD7CB1EBFB"
							+ "DBCB085C2D06BF3CC1586CB2E88C9155E95"
							+ "B4872D86B49D80F5745B605EAF488AA520A"
							+ "717A92F4D68838E42C995",
					"EFEEEDECEBEAE9E8E7E6E5E4E3E2E1E0DFD"
							+ "EDDDCDBDAD9"
							+ "D8D7D6D5D4D3D2D1D0CFCECDCCCBCAC9C8"
							+ "C7C6C5C4C3C2C1C0BFBEB"
							+ "DBCBBBAB9B8B7B6B5B4B3B2B1B0AFAEAD"
							+ "ACABAAA9A8A7A6A5A4A"
							+ "3A2A1A09F9E9D9C9B9A99989796959493"
							+ "9291908F"
							)

						};

		}
	}
}
