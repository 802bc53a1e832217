/*
 * Computes the MD4 compression step. reset loads four 32-bit chaining words into m_digest, and
 * each TransformBlock call mixes the sixteen 32-bit words in m_data into them. The two members
 * share state only through the inherited m_digest and m_data fields. So reset has to run before
 * the first block, and m_data has to be filled before every TransformBlock call. Each block runs
 * three rounds of sixteen steps over copies of the chaining words, then adds the results back, so
 * the digest after any block depends on every block before it.
 */
using System;

namespace CSPLibNET
{
    public class MD4 : BaseMessageDigest {
        /// <summary>
        /// The two values match MD4's 64-byte block and 16-byte output; the four 32-bit words this
        /// class uses in m_digest make up those 16 bytes.
        /// </summary>
        public MD4() : base(64, 16) {}

        public override void reset()
        {
            // Calling base.reset() first means whatever it resets is reset before the starting
            // words are written, so these four values are what m_digest holds afterwards.
            base.reset();
            m_digest[0] = 0x67452301;
            m_digest[1] = 0xefcdab89;
            m_digest[2] = 0x98badcfe;
            m_digest[3] = 0x10325476;
        }

        // assume that data has been copied to m_data
        public override void TransformBlock()
        {
            // The steps work on local copies so m_digest keeps its pre-block value until the
            // additions at the end. Every sum wraps modulo 2^32 in C#'s default unchecked context,
            // e.g. 0xefcdab89 + 0x98badcfe keeps only the low 32 bits, 0x88888887.
            uint a = m_digest[0], b = m_digest[1], c = m_digest[2], d = m_digest[3];

            // Round one: d ^ (b & (c ^ d)) takes c's bit where b has a 1 and d's bit where b has a
            // 0, e.g. b=1, c=1, d=0 gives 1 and b=0, c=1, d=0 gives 0. Words are taken in order 0
            // to 15, the registers cycle a, d, c, b, and the shifts are 3, 7, 11, 19.
            a = (UInt32)Utils.rotlFixed((a + (d ^ (b & (c ^ d))) + m_data[0]), 3);
            d = (UInt32)Utils.rotlFixed((d + (c ^ (a & (b ^ c))) + m_data[1]), 7);
            c = (UInt32)Utils.rotlFixed((c + (b ^ (d & (a ^ b))) + m_data[2]), 11);
            b = (UInt32)Utils.rotlFixed((b + (a ^ (c & (d ^ a))) + m_data[3]), 19);
            a = (UInt32)Utils.rotlFixed((a + (d ^ (b & (c ^ d))) + m_data[4]), 3);
            d = (UInt32)Utils.rotlFixed((d + (c ^ (a & (b ^ c))) + m_data[5]), 7);
            c = (UInt32)Utils.rotlFixed((c + (b ^ (d & (a ^ b))) + m_data[6]), 11);
            b = (UInt32)Utils.rotlFixed((b + (a ^ (c & (d ^ a))) + m_data[7]), 19);
            a = (UInt32)Utils.rotlFixed((a + (d ^ (b & (c ^ d))) + m_data[8]), 3);
            d = (UInt32)Utils.rotlFixed((d + (c ^ (a & (b ^ c))) + m_data[9]), 7);
            c = (UInt32)Utils.rotlFixed((c + (b ^ (d & (a ^ b))) + m_data[10]), 11);
            b = (UInt32)Utils.rotlFixed((b + (a ^ (c & (d ^ a))) + m_data[11]), 19);
            a = (UInt32)Utils.rotlFixed((a + (d ^ (b & (c ^ d))) + m_data[12]), 3);
            d = (UInt32)Utils.rotlFixed((d + (c ^ (a & (b ^ c))) + m_data[13]), 7);
            c = (UInt32)Utils.rotlFixed((c + (b ^ (d & (a ^ b))) + m_data[14]), 11);
            b = (UInt32)Utils.rotlFixed((b + (a ^ (c & (d ^ a))) + m_data[15]), 19);

            // Round two: (b & c) | (b & d) | (c & d) sets a bit where at least two of the three
            // inputs have it. Words are read down the columns of a 4×4 grid (0, 4, 8, 12, then 1,
            // 5, 9, 13, ...), every step adds the same round constant, and the shifts are 3, 5, 9,
            // 13.
            a = (UInt32)Utils.rotlFixed((a + ((b & c) | (b & d) | (c & d)) + m_data[0] + 0x5a827999), 3);
            d = (UInt32)Utils.rotlFixed((d + ((a & b) | (a & c) | (b & c)) + m_data[4] + 0x5a827999), 5);
            c = (UInt32)Utils.rotlFixed((c + ((d & a) | (d & b) | (a & b)) + m_data[8] + 0x5a827999), 9);
            b = (UInt32)Utils.rotlFixed((b + ((c & d) | (c & a) | (d & a)) + m_data[12] + 0x5a827999), 13); 
            a = (UInt32)Utils.rotlFixed((a + ((b & c) | (b & d) | (c & d)) + m_data[1] + 0x5a827999), 3);
            d = (UInt32)Utils.rotlFixed((d + ((a & b) | (a & c) | (b & c)) + m_data[5] + 0x5a827999), 5);
            c = (UInt32)Utils.rotlFixed((c + ((d & a) | (d & b) | (a & b)) + m_data[9] + 0x5a827999), 9);
            b = (UInt32)Utils.rotlFixed((b + ((c & d) | (c & a) | (d & a)) + m_data[13] + 0x5a827999), 13);
            a = (UInt32)Utils.rotlFixed((a + ((b & c) | (b & d) | (c & d)) + m_data[2] + 0x5a827999), 3);
            d = (UInt32)Utils.rotlFixed((d + ((a & b) | (a & c) | (b & c)) + m_data[6] + 0x5a827999), 5);
            c = (UInt32)Utils.rotlFixed((c + ((d & a) | (d & b) | (a & b)) + m_data[10] + 0x5a827999), 9);
            b = (UInt32)Utils.rotlFixed((b + ((c & d) | (c & a) | (d & a)) + m_data[14] + 0x5a827999), 13);
            a = (UInt32)Utils.rotlFixed((a + ((b & c) | (b & d) | (c & d)) + m_data[3] + 0x5a827999), 3);
            d = (UInt32)Utils.rotlFixed((d + ((a & b) | (a & c) | (b & c)) + m_data[7] + 0x5a827999), 5);
            c = (UInt32)Utils.rotlFixed((c + ((d & a) | (d & b) | (a & b)) + m_data[11] + 0x5a827999), 9);
            b = (UInt32)Utils.rotlFixed((b + ((c & d) | (c & a) | (d & a)) + m_data[15] + 0x5a827999), 13);
                                                                             
            // Round three: a three-way XOR, with word indexes in 4-bit bit-reversed order, e.g.
            // step index 0001 = 1 reads word 1000 = 8 and step index 0100 = 4 reads word 0010 = 2.
            // The shifts are 3, 9, 11, 15.
            a = (UInt32)Utils.rotlFixed((a + (b ^ c ^ d) + m_data[0] + 0x6ed9eba1), 3);
            d = (UInt32)Utils.rotlFixed((d + (a ^ b ^ c) + m_data[8] + 0x6ed9eba1), 9);
            c = (UInt32)Utils.rotlFixed((c + (d ^ a ^ b) + m_data[4] + 0x6ed9eba1), 11);
            b = (UInt32)Utils.rotlFixed((b + (c ^ d ^ a) + m_data[12] + 0x6ed9eba1), 15);
            a = (UInt32)Utils.rotlFixed((a + (b ^ c ^ d) + m_data[2] + 0x6ed9eba1), 3);
            d = (UInt32)Utils.rotlFixed((d + (a ^ b ^ c) + m_data[10] + 0x6ed9eba1), 9);
            c = (UInt32)Utils.rotlFixed((c + (d ^ a ^ b) + m_data[6] + 0x6ed9eba1), 11);
            b = (UInt32)Utils.rotlFixed((b + (c ^ d ^ a) + m_data[14] + 0x6ed9eba1), 15);
            a = (UInt32)Utils.rotlFixed((a + (b ^ c ^ d) + m_data[1] + 0x6ed9eba1), 3);
            d = (UInt32)Utils.rotlFixed((d + (a ^ b ^ c) + m_data[9] + 0x6ed9eba1), 9);
            c = (UInt32)Utils.rotlFixed((c + (d ^ a ^ b) + m_data[5] + 0x6ed9eba1), 11);
            b = (UInt32)Utils.rotlFixed((b + (c ^ d ^ a) + m_data[13] + 0x6ed9eba1), 15);
            a = (UInt32)Utils.rotlFixed((a + (b ^ c ^ d) + m_data[3] + 0x6ed9eba1), 3);
            d = (UInt32)Utils.rotlFixed((d + (a ^ b ^ c) + m_data[11] + 0x6ed9eba1), 9);
            c = (UInt32)Utils.rotlFixed((c + (d ^ a ^ b) + m_data[7] + 0x6ed9eba1), 11);
            b = (UInt32)Utils.rotlFixed((b + (c ^ d ^ a) + m_data[15] + 0x6ed9eba1), 15);

            // The results are added rather than stored, so the chaining words carry forward: a
            // later block starts from the sum, and running TransformBlock again on the same m_data
            // gives a different result.
            m_digest[0] += a;
            m_digest[1] += b;
            m_digest[2] += c;
            m_digest[3] += d;
        }
    }
}
