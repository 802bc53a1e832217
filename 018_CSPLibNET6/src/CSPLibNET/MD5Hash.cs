/*
 * Computes the MD5 compression step with the same layout as the MD4 class. reset loads four 32-bit
 * chaining words into m_digest, identical to those MD4's reset writes, and TransformBlock folds
 * the sixteen words in m_data into them. Only the per-block mixing differs, using four rounds of
 * sixteen steps instead of three. As with MD4, reset must come before the first block, m_data must
 * be filled before each TransformBlock call, and m_digest carries the result from one block into
 * the next.
 */
using System;

namespace CSPLibNET
{
    public class MD5 : BaseMessageDigest {
        /// <summary>
        /// The values match MD5's 64-byte block and 16-byte output, the same sizes MD4 uses.
        /// </summary>
        public MD5() : base(64, 16) {}

        public override void reset()
        {
            // base.reset() runs first so these four words are the values left in m_digest
            // afterwards.
            base.reset();
            m_digest[0] = 0x67452301;
            m_digest[1] = 0xefcdab89;
            m_digest[2] = 0x98badcfe;
            m_digest[3] = 0x10325476;
        }

        // assume that data has been copied to m_data
        public override void TransformBlock()
        {
            // The steps work on local copies so m_digest keeps its pre-block value until the final
            // additions; all sums wrap modulo 2^32 in C#'s default unchecked context.
            UInt32 a = m_digest[0], b = m_digest[1], c = m_digest[2], d = m_digest[3];

            // Unlike MD4, each step adds the neighbouring register after the rotation (here + b),
            // and each of the 64 steps has its own constant instead of one per round. Round one
            // uses the same selector as MD4's first round, words 0 to 15 in order, and shifts 7,
            // 12, 17, 22.
            a = (UInt32)Utils.rotlFixed((a + (d ^ (b & (c ^ d))) + m_data[0] + 0xd76aa478), 7) + b;
            d = (UInt32)Utils.rotlFixed((d + (c ^ (a & (b ^ c))) + m_data[1] + 0xe8c7b756), 12) + a;
            c = (UInt32)Utils.rotlFixed((c + (b ^ (d & (a ^ b))) + m_data[2] + 0x242070db), 17) + d;
            b = (UInt32)Utils.rotlFixed((b + (a ^ (c & (d ^ a))) + m_data[3] + 0xc1bdceee), 22) + c;
            a = (UInt32)Utils.rotlFixed((a + (d ^ (b & (c ^ d))) + m_data[4] + 0xf57c0faf), 7) + b;
            d = (UInt32)Utils.rotlFixed((d + (c ^ (a & (b ^ c))) + m_data[5] + 0x4787c62a), 12) + a;
            c = (UInt32)Utils.rotlFixed((c + (b ^ (d & (a ^ b))) + m_data[6] + 0xa8304613), 17) + d;
            b = (UInt32)Utils.rotlFixed((b + (a ^ (c & (d ^ a))) + m_data[7] + 0xfd469501), 22) + c;
            a = (UInt32)Utils.rotlFixed((a + (d ^ (b & (c ^ d))) + m_data[8] + 0x698098d8), 7) + b;
            d = (UInt32)Utils.rotlFixed((d + (c ^ (a & (b ^ c))) + m_data[9] + 0x8b44f7af), 12) + a;
            c = (UInt32)Utils.rotlFixed((c + (b ^ (d & (a ^ b))) + m_data[10] + 0xffff5bb1), 17) + d;
            b = (UInt32)Utils.rotlFixed((b + (a ^ (c & (d ^ a))) + m_data[11] + 0x895cd7be), 22) + c;
            a = (UInt32)Utils.rotlFixed((a + (d ^ (b & (c ^ d))) + m_data[12] + 0x6b901122), 7) + b;
            d = (UInt32)Utils.rotlFixed((d + (c ^ (a & (b ^ c))) + m_data[13] + 0xfd987193), 12) + a;
            c = (UInt32)Utils.rotlFixed((c + (b ^ (d & (a ^ b))) + m_data[14] + 0xa679438e), 17) + d;
            b = (UInt32)Utils.rotlFixed((b + (a ^ (c & (d ^ a))) + m_data[15] + 0x49b40821), 22) + c;

            // Round two: c ^ (d & (b ^ c)) takes b's bit where d has a 1 and c's where d has a 0.
            // The word index is (1 + 5i) mod 16 for step i, e.g. i = 3 gives 16 mod 16 = 0, which
            // is m_data[0] on the fourth step. The shifts are 5, 9, 14, 20.
            a = (UInt32)Utils.rotlFixed((a + (c ^ (d & (b ^ c))) + m_data[1] + 0xf61e2562), 5) + b;
            d = (UInt32)Utils.rotlFixed((d + (b ^ (c & (a ^ b))) + m_data[6] + 0xc040b340), 9) + a;
            c = (UInt32)Utils.rotlFixed((c + (a ^ (b & (d ^ a))) + m_data[11] + 0x265e5a51), 14) + d;
            b = (UInt32)Utils.rotlFixed((b + (d ^ (a & (c ^ d))) + m_data[0] + 0xe9b6c7aa), 20) + c;
            a = (UInt32)Utils.rotlFixed((a + (c ^ (d & (b ^ c))) + m_data[5] + 0xd62f105d), 5) + b;
            d = (UInt32)Utils.rotlFixed((d + (b ^ (c & (a ^ b))) + m_data[10] + 0x02441453), 9) + a;
            c = (UInt32)Utils.rotlFixed((c + (a ^ (b & (d ^ a))) + m_data[15] + 0xd8a1e681), 14) + d;
            b = (UInt32)Utils.rotlFixed((b + (d ^ (a & (c ^ d))) + m_data[4] + 0xe7d3fbc8), 20) + c;
            a = (UInt32)Utils.rotlFixed((a + (c ^ (d & (b ^ c))) + m_data[9] + 0x21e1cde6), 5) + b;
            d = (UInt32)Utils.rotlFixed((d + (b ^ (c & (a ^ b))) + m_data[14] + 0xc33707d6), 9) + a;
            c = (UInt32)Utils.rotlFixed((c + (a ^ (b & (d ^ a))) + m_data[3] + 0xf4d50d87), 14) + d;
            b = (UInt32)Utils.rotlFixed((b + (d ^ (a & (c ^ d))) + m_data[8] + 0x455a14ed), 20) + c;
            a = (UInt32)Utils.rotlFixed((a + (c ^ (d & (b ^ c))) + m_data[13] + 0xa9e3e905), 5) + b;
            d = (UInt32)Utils.rotlFixed((d + (b ^ (c & (a ^ b))) + m_data[2] + 0xfcefa3f8), 9) + a;
            c = (UInt32)Utils.rotlFixed((c + (a ^ (b & (d ^ a))) + m_data[7] + 0x676f02d9), 14) + d;
            b = (UInt32)Utils.rotlFixed((b + (d ^ (a & (c ^ d))) + m_data[12] + 0x8d2a4c8a), 20) + c;

            // Round three: a three-way XOR as in MD4's last round. The word index is (5 + 3i) mod
            // 16, e.g. i = 4 gives 17 mod 16 = 1, read on the fifth step. The shifts are 4, 11,
            // 16, 23.
            a = (UInt32)Utils.rotlFixed((a + (b ^ c ^ d) + m_data[5] + 0xfffa3942), 4) + b;
            d = (UInt32)Utils.rotlFixed((d + (a ^ b ^ c) + m_data[8] + 0x8771f681), 11) + a;
            c = (UInt32)Utils.rotlFixed((c + (d ^ a ^ b) + m_data[11] + 0x6d9d6122), 16) + d;
            b = (UInt32)Utils.rotlFixed((b + (c ^ d ^ a) + m_data[14] + 0xfde5380c), 23) + c;
            a = (UInt32)Utils.rotlFixed((a + (b ^ c ^ d) + m_data[1] + 0xa4beea44), 4) + b;
            d = (UInt32)Utils.rotlFixed((d + (a ^ b ^ c) + m_data[4] + 0x4bdecfa9), 11) + a;
            c = (UInt32)Utils.rotlFixed((c + (d ^ a ^ b) + m_data[7] + 0xf6bb4b60), 16) + d;
            b = (UInt32)Utils.rotlFixed((b + (c ^ d ^ a) + m_data[10] + 0xbebfbc70), 23) + c;
            a = (UInt32)Utils.rotlFixed((a + (b ^ c ^ d) + m_data[13] + 0x289b7ec6), 4) + b;
            d = (UInt32)Utils.rotlFixed((d + (a ^ b ^ c) + m_data[0] + 0xeaa127fa), 11) + a;
            c = (UInt32)Utils.rotlFixed((c + (d ^ a ^ b) + m_data[3] + 0xd4ef3085), 16) + d;
            b = (UInt32)Utils.rotlFixed((b + (c ^ d ^ a) + m_data[6] + 0x04881d05), 23) + c;
            a = (UInt32)Utils.rotlFixed((a + (b ^ c ^ d) + m_data[9] + 0xd9d4d039), 4) + b;
            d = (UInt32)Utils.rotlFixed((d + (a ^ b ^ c) + m_data[12] + 0xe6db99e5), 11) + a;
            c = (UInt32)Utils.rotlFixed((c + (d ^ a ^ b) + m_data[15] + 0x1fa27cf8), 16) + d;
            b = (UInt32)Utils.rotlFixed((b + (c ^ d ^ a) + m_data[2] + 0xc4ac5665), 23) + c;

            // Round four: c ^ (b | ~d). ~d flips all 32 bits of d, so wherever d has a 0 the OR is
            // 1 and the result bit is c's inverse. The word index is 7i mod 16, e.g. i = 2 gives
            // 14, and the shifts are 6, 10, 15, 21.
            a = (UInt32)Utils.rotlFixed((a + (c ^ (b | ~d)) + m_data[0] + 0xf4292244), 6) + b;
            d = (UInt32)Utils.rotlFixed((d + (b ^ (a | ~c)) + m_data[7] + 0x432aff97), 10) + a;
            c = (UInt32)Utils.rotlFixed((c + (a ^ (d | ~b)) + m_data[14] + 0xab9423a7), 15) + d;
            b = (UInt32)Utils.rotlFixed((b + (d ^ (c | ~a)) + m_data[5] + 0xfc93a039), 21) + c;
            a = (UInt32)Utils.rotlFixed((a + (c ^ (b | ~d)) + m_data[12] + 0x655b59c3), 6) + b;
            d = (UInt32)Utils.rotlFixed((d + (b ^ (a | ~c)) + m_data[3] + 0x8f0ccc92), 10) + a;
            c = (UInt32)Utils.rotlFixed((c + (a ^ (d | ~b)) + m_data[10] + 0xffeff47d), 15) + d;
            b = (UInt32)Utils.rotlFixed((b + (d ^ (c | ~a)) + m_data[1] + 0x85845dd1), 21) + c;
            a = (UInt32)Utils.rotlFixed((a + (c ^ (b | ~d)) + m_data[8] + 0x6fa87e4f), 6) + b;
            d = (UInt32)Utils.rotlFixed((d + (b ^ (a | ~c)) + m_data[15] + 0xfe2ce6e0), 10) + a;
            c = (UInt32)Utils.rotlFixed((c + (a ^ (d | ~b)) + m_data[6] + 0xa3014314), 15) + d;
            b = (UInt32)Utils.rotlFixed((b + (d ^ (c | ~a)) + m_data[13] + 0x4e0811a1), 21) + c;
            a = (UInt32)Utils.rotlFixed((a + (c ^ (b | ~d)) + m_data[4] + 0xf7537e82), 6) + b;
            d = (UInt32)Utils.rotlFixed((d + (b ^ (a | ~c)) + m_data[11] + 0xbd3af235), 10) + a;
            c = (UInt32)Utils.rotlFixed((c + (a ^ (d | ~b)) + m_data[2] + 0x2ad7d2bb), 15) + d;
            b = (UInt32)Utils.rotlFixed((b + (d ^ (c | ~a)) + m_data[9] + 0xeb86d391), 21) + c;

            // After 64 steps each local again holds the register of the same name, so each is
            // added back to its own chaining word. Adding rather than storing links this block's
            // output to every earlier block.
            m_digest[0] += a;
            m_digest[1] += b;
            m_digest[2] += c;
            m_digest[3] += d;
        }
    }
}
