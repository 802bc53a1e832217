/*
 * Hashes data through one API for every algorithm, either by wrapping a BouncyCastle digest or by
 * running the padding and block loop shared by MD4 and MD5. Callers get an instance from
 * getInstance, feed it with update any number of times, then call digest, which pads, finishes and
 * resets. In BaseMessageDigest, update collects bytes in block and calls Transform on each full
 * block. Transform loads the words into m_data before the derived TransformBlock mixes them into
 * m_digest.
 */
using System;

namespace CSPLibNET
{
	/// <summary>
	/// A message digest: reset, update with data, digest.
	/// </summary>
	public abstract class MessageDigest
	{
		/// <summary>The algorithms, in the order of BaseHasher.infos.</summary>
		public enum DigestType { SHA1 = 1, SHA256, SHA512, SHA384, MD2, MD4, MD5, DSTU256, DSTU384, DSTU512 }

		/// <summary>
		/// Each of the ten DigestType members has a case, so only a value cast from another integer
		/// reaches the throw with code 2025.
		/// </summary>
		public static MessageDigest getInstance(DigestType type)
		{
			switch (type)
			{
				case DigestType.MD4: return new MD4();
				case DigestType.MD5: return new MD5();
				case DigestType.SHA1: return new Digest(new Org.BouncyCastle.Crypto.Digests.Sha1Digest());
				case DigestType.SHA256: return new Digest(new Org.BouncyCastle.Crypto.Digests.Sha256Digest());
				case DigestType.SHA384: return new Digest(new Org.BouncyCastle.Crypto.Digests.Sha384Digest());
				case DigestType.SHA512: return new Digest(new Org.BouncyCastle.Crypto.Digests.Sha512Digest());
				case DigestType.MD2: return new Digest(new Org.BouncyCastle.Crypto.Digests.MD2Digest());
				case DigestType.DSTU256: return new Digest(new Org.BouncyCastle.Crypto.Digests.Dstu7564Digest(256));
				case DigestType.DSTU384: return new Digest(new Org.BouncyCastle.Crypto.Digests.Dstu7564Digest(384));
				case DigestType.DSTU512: return new Digest(new Org.BouncyCastle.Crypto.Digests.Dstu7564Digest(512));
			}
			throw new CryptoLibException(2025, "Unknown Digest " + type);
		}

		/// <summary>A digest of BouncyCastle.</summary>
		public class Digest : MessageDigest
		{
			readonly Org.BouncyCastle.Crypto.IDigest d;
			public Digest(Org.BouncyCastle.Crypto.IDigest digest) { d = digest; }
			public override void reset() { d.Reset(); }
			public override void update(byte[] data, int offset, int length) { d.BlockUpdate(data, offset, length); }
			/// <summary>
			/// DigestUtilities.DoFinal returns the hash, and BouncyCastle's DoFinal also resets the
			/// digest, so the object can be reused like the MD4/MD5 ones.
			/// </summary>
			public override byte[] digest() { return Org.BouncyCastle.Security.DigestUtilities.DoFinal(d); }
		}

		public abstract void reset();
		public abstract void update(byte[] data, int offset, int length);
		public abstract byte[] digest();
	}

	/// <summary>
	/// The Merkle-Damgård frame of MD4 and MD5: little-endian words of a block in m_data, the chaining
	/// state in m_digest, the padding with 0x80, zeros and the bit length. Derived classes set the
	/// initial state in reset and transform one block in TransformBlock.
	/// </summary>
	public abstract class BaseMessageDigest : MessageDigest
	{
		protected internal uint[] m_data;
		protected internal uint[] m_digest;
		readonly byte[] block;
		int filled;
		/// <summary>
		/// Counts every byte passed to update, including the padding that digest itself feeds in,
		/// which is why digest reads it before padding.
		/// </summary>
		long total;

		protected BaseMessageDigest(int blockSize, int digestSize)
		{
			block = new byte[blockSize];
			m_data = new uint[blockSize / 4];
			m_digest = new uint[digestSize / 4];
			reset();
		}

		public override void reset()
		{
			filled = 0;
			total = 0;
			Array.Clear(m_digest, 0, m_digest.Length);
		}

		public abstract void TransformBlock();

		public override void update(byte[] data, int offset, int length)
		{
			// total is raised before the loop, so it covers the whole call even when the bytes
			// span several blocks.
			total += length;
			while (length > 0)
			{
				// Takes at most the room left in the block, e.g. 100 bytes into an empty 64-byte
				// block gives 64, a transform, then 36 held back.
				int n = Math.Min(length, block.Length - filled);
				Array.Copy(data, offset, block, filled, n);
				filled += n;
				offset += n;
				length -= n;
				if (filled == block.Length)
					Transform();
			}
		}

		public override byte[] digest()
		{
			// Captured first because the padding updates below also add to total.
			long bits = total * 8;
			update(new byte[] { 0x80 }, 0, 1);
			byte[] zero = new byte[1];
			// If the 0x80 byte leaves fewer than 8 free bytes, e.g. 60 data bytes in a 64-byte
			// block (filled 61), the zeros fill and transform that block, filled wraps to 0, and
			// the loop goes on to 56.
			while (filled != block.Length - 8)
				update(zero, 0, 1);
			byte[] length = new byte[8];
			for (int i = 0; i < 8; i++)
				length[i] = (byte)(bits >> (8 * i));
			// Sending the 8 length bytes completes the last block and triggers its Transform, so
			// m_digest is final here.
			update(length, 0, 8);
			byte[] result = Utils.toByteArray(m_digest);
			// Clears the counters and state so the next message starts fresh; derived reset
			// methods set their initial words after this.
			reset();
			return result;
		}

		void Transform()
		{
			m_data = Utils.toUIntArray(block);
			TransformBlock();
			filled = 0;
		}
	}
}
