using System;

namespace CSPLibNET
{
	/// <summary>
	/// A message digest: reset, update with data, digest.
	/// </summary>
	public abstract class MessageDigest
	{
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
			total += length;
			while (length > 0)
			{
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
			long bits = total * 8;
			update(new byte[] { 0x80 }, 0, 1);
			byte[] zero = new byte[1];
			while (filled != block.Length - 8)
				update(zero, 0, 1);
			byte[] length = new byte[8];
			for (int i = 0; i < 8; i++)
				length[i] = (byte)(bits >> (8 * i));
			update(length, 0, 8);
			byte[] result = Utils.toByteArray(m_digest);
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
