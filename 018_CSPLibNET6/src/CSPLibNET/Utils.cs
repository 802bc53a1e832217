/*
 * Static helpers for low-level byte work: packing byte arrays into int, uint and ulong words and
 * back, reading and writing single bytes or byte runs inside word arrays, hex text parsing, fills,
 * copies, comparisons, rotations, byte and bit reversal, counter increment and UTF-8/cp1251
 * conversion. Most word packing puts the least significant byte at the lowest index, so
 * toByteArray and toIntArray/toUIntArray/toULongArray undo each other, and getByte reads back what
 * setByte writes. The methods keep no shared mutable state. Several build on others: the
 * bytearraycopy and bytearrayset overloads for word arrays call setByte once per byte, and reverse
 * combines getCopy with ReverseBytes.
 */
using System;
using System.Text;

namespace CSPLibNET
{

        public class Utils
        {

            /// <summary>
            /// Sixteen entries indexed by a 4-bit value; reverseByteBits looks up both nibbles of a
            /// byte here and swaps their positions.
            /// </summary>
            internal static byte[] reverseTetrade = new byte[]{
											0, 0x8, 0x4, 0xc, 0x2, 0xa, 0x6, 0xe, 0x1, 0x9, 0x5, 0xd, 0x3, 0xb, 0x7, 0xf
										} ;

            internal static int[] wtable = new int[]{1026, 1027, 0x201A, 1107, 0x201E, 0x2026, 0x2020, 0x2021, 0x20AC, 0x2030, 1033, 0x2039, 1034, 1036, 1035, 1039, 1106, 0x2018, 0x2019, 0x201C, 0x201D, 0x2022, 0x2013, 0x2014, 0x7f, 0x2122, 1113, 0x203A, 1114, 1116,
												1115, 1119, 0xa0, 1038, 1118, 1032, 0xa4, 1168, 0xa6, 0xa7, 1025, 0xa9, 1028, 0xab, 0xac, 0xad, 0xae, 1031, 0xb0, 0xb1, 1030, 1110, 1169, 0xb5, 0xb6, 0xb7, 1105, 0x2116, 1108, 0xbb, 1112, 1029, 1109, 1111} ;

            /// <summary>
            /// Convert array of ints to array of bytes
            /// </summary>
            public static byte[] toByteArray(int[] src)
            {
                // Each int becomes four bytes, least significant first: 0x11223344 gives 44 33 22
                // 11, and -1 gives FF FF FF FF.
                var dest = new byte[src.Length * 4];
                for (var i = 0; i < src.Length; i++)
                {
                    dest[i * 4] = (byte) (src[i] & 0xFF);
                    dest[i * 4 + 1] = (byte) ((uint) src[i] >> 8);
                    dest[i * 4 + 2] = (byte) ((uint) src[i] >> 16);
                    dest[i * 4 + 3] = (byte) ((uint) src[i] >> 24);
                }

                return dest;
            }

            /// <summary>
            /// Convert array of uints to array of bytes
            /// </summary>
            public static byte[] toByteArray(uint[] src)
            {
                var dest = new byte[src.Length * 4];
                for (var i = 0; i < src.Length; i++)
                {
                    dest[i * 4] = (byte) (src[i] & 0xFF);
                    dest[i * 4 + 1] = (byte) (src[i] >> 8);
                    dest[i * 4 + 2] = (byte) (src[i] >> 16);
                    dest[i * 4 + 3] = (byte) (src[i] >> 24);
                }

                return dest;
            }

            /// <summary>
            /// Convert array of ulongs to array of bytes
            /// </summary>
            public static byte[] toByteArray(ulong[] src)
            {
                // Eight bytes per element, least significant first; an empty input gives an empty
                // array.
                var dest = new byte[src.Length * 8];
                for (var i = 0; i < src.Length; i++)
                {
                    dest[i * 8] = (byte) (src[i] & 0xFF);
                    dest[i * 8 + 1] = (byte) (src[i] >> 8);
                    dest[i * 8 + 2] = (byte) (src[i] >> 16);
                    dest[i * 8 + 3] = (byte) (src[i] >> 24);
                    dest[i * 8 + 4] = (byte) (src[i] >> 32);
                    dest[i * 8 + 5] = (byte) (src[i] >> 40);
                    dest[i * 8 + 6] = (byte) (src[i] >> 48);
                    dest[i * 8 + 7] = (byte) (src[i] >> 56);
                }

                return dest;
            }

            public static int byteToInt(byte b)
            {
                return b & 0xff;
            }

            public static uint byteToUInt(byte b)
            {
                return b & 0xffU;
            }

            /// <summary>
            /// Convert array of bytes to array of int
            /// </summary>
            public static int[] toIntArray(byte[] src)
            {
                // Rounds up so a partial last word still gets a slot: 5 bytes need (5 + 3) / 4 = 2
                // ints.
                var dest = new int[(src.Length + 3) / 4];
                var i = 0;
                // The increment clause adds each byte into its lane of the current word before
                // srcPos advances, and the lanes never overlap, so adding works like OR. {01 02 03
                // 04 05} gives 0x04030201 and 0x00000005. A byte of 0x80 or more in the top lane
                // makes that int negative.
                for (var srcPos = 0; srcPos < src.Length; dest[i] += byteToInt(src[srcPos]) << (8 * (srcPos & 3)), ++srcPos)
                {
                    if ((srcPos & 3) == 0)
                    {
                        // At the first byte of each word, this sets i to the word index before the
                        // increment clause writes into dest[i].
                        dest[(i = srcPos >> 2)] = 0;
                    }
                }

                return dest;
            }

            public static uint[] toUIntArray(byte[] src)
            {
                var dest = new uint[(src.Length + 3) / 4];
                var i = 0;
                // Same packing as toIntArray but unsigned, so a high top byte gives a large
                // positive value instead of a negative one.
                for (var srcPos = 0; srcPos < src.Length; dest[i] += byteToUInt(src[srcPos]) << (8 * (srcPos & 3)), ++srcPos)
                {
                    if ((srcPos & 3) == 0)
                    {
                        dest[(i = srcPos >> 2)] = 0;
                    }
                }

                return dest;
            }

            public static ulong byteToULong(byte b)
            {
                return (ulong) (b & 0xFF);
            }

            public static ulong[] toULongArray(byte[] src)
            {
                // Eight bytes per ulong, rounded up, so 9 bytes give 2 elements and the second
                // holds only the ninth byte in its low lane.
                var dest = new ulong[(src.Length + 7) / 8];
                var i = 0;
                for (var srcPos = 0; srcPos < src.Length; dest[i] += byteToULong(src[srcPos]) << (8 * (srcPos & 7)), ++srcPos)
                {
                    if ((srcPos & 7) == 0)
                    {
                        dest[(i = srcPos >> 3)] = 0UL;
                    }
                }

                return dest;
            }

            public static ulong bytesToULong(byte[] v)
            {
                // Reads only the first eight bytes, least significant first, and ignores any
                // further bytes; an array shorter than eight throws IndexOutOfRangeException.
                return (v[0] & 0xFFUL) |
                       ((v[1] & 0xFFUL) << 8) |
                       ((v[2] & 0xFFUL) << 16) |
                       ((v[3] & 0xFFUL) << 24) |
                       ((v[4] & 0xFFUL) << 32) |
                       ((v[5] & 0xFFUL) << 40) |
                       ((v[6] & 0xFFUL) << 48) |
                       ((v[7] & 0xFFUL) << 56);
            }

            public static byte[] getCopy(byte[] src)
            {
                var dest = new byte[src.Length];
                Array.Copy(src, 0, dest, 0, src.Length);
                return dest;
            }

            public static int[] getCopy(int[] src)
            {
                var dest = new int[src.Length];
                Array.Copy(src, 0, dest, 0, src.Length);
                return dest;
            }

            public static uint[] getCopy(uint[] src)
            {
                var dest = new uint[src.Length];
                Array.Copy(src, 0, dest, 0, src.Length);
                return dest;
            }

            public static ulong[] getCopy(ulong[] src, int offset, int length)
            {
                // The result is as long as src, not length: the copied run lands at its start and
                // the remaining elements stay zero.
                var dest = new ulong[src.Length];
                Array.Copy(src, offset, dest, 0, length);
                return dest;
            }

            public static ulong[] getCopy(ulong[] src)
            {
                return (getCopy(src, 0, src.Length));
            }

            public static byte[] clone(byte[] src)
            {
                var dest = new byte[src.Length];
                Array.Copy(src, 0, dest, 0, src.Length);
                return dest;
            }

            public static uint[] clone(uint[] src)
            {
                var dest = new uint[src.Length];
                Array.Copy(src, 0, dest, 0, src.Length);
                return dest;
            }

            public static ulong[] clone(ulong[] src)
            {
                var dest = new ulong[src.Length];
                Array.Copy(src, 0, dest, 0, src.Length);
                return dest;
            }

            public static bool Equals(int[] a1, int[] a2, int length)
            {
                // Returns false when either array has fewer than length elements. A length of 0
                // gives true, and a null array throws.
                if ((a1.Length < length) || (a2.Length < length))
                {
                    return false;
                }

                for (var i = 0; i < length; i++)
                {
                    if (a1[i] != a2[i])
                    {
                        return false;
                    }
                }

                return true;
            }

            public static bool Equals(int[] a1, int[] a2)
            {
                if (a1.Length != a2.Length)
                {
                    return false;
                }

                return (Equals(a1, a2, a1.Length));
            }

            public static bool Equals(byte[] a1, byte[] a2, int length)
            {
                if ((a1.Length < length) || (a2.Length < length))
                {
                    return false;
                }

                for (var i = 0; i < length; i++)
                {
                    if (a1[i] != a2[i])
                    {
                        return false;
                    }
                }

                return true;
            }

            public static bool Equals(byte[] a1, byte[] a2)
            {
                // Two null arrays give false here, not true.
                if ((a1 == null) || (a2 == null))
                {
                    return false;
                }

                if (a1.Length != a2.Length)
                {
                    return false;
                }

                return (Equals(a1, a2, a1.Length));
            }

            /// <summary>
            /// The order of encodings in a DER SET OF: as octet strings, the shorter padded with zeros at its end.
            /// </summary>
            public static int CompareDer(byte[] a1, byte[] a2)
            {
                // Runs to the longer length and reads missing bytes of the shorter array as 0, so
                // {31 02} against {31} returns 2 and {01} against {01 00} returns 0. The result is
                // the difference of the first differing bytes, not just its sign.
                for (int i = 0; i < Math.Max(a1.Length, a2.Length); i++)
                {
                    int c = (i < a1.Length ? a1[i] : 0) - (i < a2.Length ? a2[i] : 0);
                    if (c != 0)
                        return c;
                }
                return 0;
            }

            public static bool Equals(byte[] a1, int offset1, byte[] a2, int offset2, int length)
            {
                // Checks only the upper bounds, so a negative offset is not caught here.
                if ((offset1 + length > a1.Length) || (offset2 + length > a2.Length))
                {
                    return false;
                }

                for (var i = 0; i < length; i++)
                {
                    if (a1[i + offset1] != a2[i + offset2])
                    {
                        return false;
                    }
                }

                return true;
            }

            public static void setByte(uint[] dst, int offsetBytes, byte value)
            {
                // offsetBytes / 4 picks the word and offsetBytes % 4 the lane. Offset 5, for
                // example, is word 1 shifted by 8. This clears that lane so the following add
                // cannot carry into the next byte.
                dst[offsetBytes / 4] &= ~(0xFFU << ((offsetBytes % 4) * 8));
                dst[offsetBytes / 4] += (value & 0xFFU) << ((offsetBytes % 4) * 8);
            }

            public static void setByte(int[] dst, int offsetBytes, byte value)
            {
                dst[offsetBytes / 4] &= ~(0xFF << ((offsetBytes % 4) * 8));
                dst[offsetBytes / 4] += (((value & 0xFF) << ((offsetBytes % 4) * 8)));
            }

            public static void setByte(ulong[] dst, int offsetBytes, byte value)
            {
                // Eight lanes per ulong: offset 10 clears bits 16 to 23 of word 1 before OR-ing
                // the new value in.
                dst[offsetBytes / 8] &= ~(0xFFUL << ((offsetBytes % 8) * 8));
                dst[offsetBytes / 8] |= (value & 0xFFUL) << ((offsetBytes % 8) * 8);
            }

            public static byte getByte(int[] src, int offsetBytes)
            {
                // Converts to uint before the shift so the word is shifted as unsigned. Offset 6
                // reads bits 16 to 23 of word 1.
                return (byte) (((uint) src[offsetBytes / 4] >> ((offsetBytes % 4) * 8)) & 0xFF);
            }

            public static byte getByte(ulong[] src, int offsetBytes)
            {
                return (byte) ((src[offsetBytes / 8] >> ((offsetBytes % 8) * 8)) & 0xFFUL);
            }

            public static byte[] load(string hexS)
            {
                if (hexS == null)
                {
                    return null;
                }

                const string hex = "0123456789ABCDEF";
                // Upper-casing lets lowercase digits match the table, and Trim removes only
                // leading and trailing whitespace. A space inside the text is skipped in the loop
                // below.
                var hexT = hexS.ToUpper().Trim();
                var buf = new byte[hexT.Length];
                var h1 = 0;
                var odd = 0;
                var len = 0;
                // Walks the text from its last character to its first. The first digit of each
                // pair becomes the low nibble and the next one read becomes the high nibble, so
                // "1234" yields {34 12} and the byte order comes out reversed.
                for (var i = hexT.Length; i > 0; i--)
                {
                    // The length i - (i - 1) is 1, so this takes the single character at i - 1.
                    var b = hexT.Substring(i - 1, i - (i - 1));
                    if (b.Equals(" "))
                    {
                        continue;
                    }

                    var h2 = hex.IndexOf(b, StringComparison.Ordinal);
                    if (h2 < 0)
                    {
                        // Any character other than 0-9, A-F or a space stops the parse with error
                        // code 2006.
                        throw new CryptoLibException(2006,
                            "Hex decode error");
                    }

                    if ((odd&1) != 0)
                    {
                        buf[len++] = (byte)(h1 | (h2 << 4));
                    }
                    else
                    {
                        h1 = h2;
                    }

                    odd++;
                }

                // With an odd digit count, the leftover leading digit becomes a final byte alone:
                // "123" yields {23 01}.
                if ((odd&1) != 0)
                {
                    buf[len++] = (byte)h1;
                }

                // buf was sized for one byte per character, so only the first len bytes are copied
                // out. An empty or all-space string gives an empty array.
                var a = new byte[len];
                for (var i = 0; i < len; i++)
                {
                    a[i] = buf[i];
                }

                return a;
            }

            public static byte[] hex2bytes(string hexS)
            {
                if (hexS == null)
                {
                    return null;
                }

                const string hex = "0123456789ABCDEF";
                var hexT = hexS.ToUpper().Trim();
                var buf = new byte[hexT.Length];
                var h1 = 0;
                var odd = 0;
                var len = 0;
                // Reads left to right, with the first digit of each pair as the high nibble, so
                // "1234" yields {12 34}, the byte order the text shows.
                for (var i = 0; i < hexT.Length; i++)
                {
                    var b = hexT.Substring(i, 1);
                    if (b.Equals(" "))
                    {
                        continue;
                    }

                    var h2 = hex.IndexOf(b, StringComparison.Ordinal);
                    if (h2 < 0)
                    {
                        throw new CryptoLibException(2006, "Hex decode error");
                    }

                    if ((odd&1) != 0)
                    {
                        buf[len++] = (byte)((h1 << 4) | h2);
                    }
                    else
                    {
                        h1 = h2;
                    }

                    odd++;
                }

                // Unlike load, an odd number of digits throws (code 2006) instead of padding.
                if ((odd&1) != 0)
                {
                    throw new CryptoLibException(2006,
                        "Hex decode error - even bunber of hex digits");
                }

                var a = new byte[len];
                for (var i = 0; i < len; i++)
                {
                    a[i] = buf[i];
                }

                return a;
            }

            public static void arrayset(uint[] src, int offset, int length, uint fill)
            {
                // The write sits in the increment clause and the body is empty. It covers
                // src[offset] to src[offset + length - 1], and a length of 0 or less writes
                // nothing.
                for (var i = 0; i < length; src[i + offset] = fill, ++i)
                {
                    ;
                }
            }

            public static void arrayset(int[] src, int offset, int length, int fill)
            {
                for (var i = 0; i < length; src[i + offset] = fill, ++i)
                {
                    ;
                }
            }

            public static void arrayset(uint[] src, uint fill)
            {
                arrayset(src, 0, src.Length, fill);
            }

            public static void arrayset(int[] src, int fill)
            {
                arrayset(src, 0, src.Length, fill);
            }

            public static void arrayset(long[] src, int offset, int length, long fill)
            {
                for (var i = 0; i < length; src[i + offset] = fill, ++i)
                {
                    ;
                }
            }

            public static void arrayset(ulong[] src, int offset, int length, ulong fill)
            {
                for (var i = 0; i < length; src[i + offset] = fill, ++i)
                {
                    ;
                }
            }

            public static void arrayset(ulong[] src, ulong fill)
            {
                arrayset(src, 0, src.Length, fill);
            }

            public static void arrayset(byte[] src, int offset, int length, byte fill)
            {
                for (var i = 0; i < length; src[i + offset] = fill, ++i)
                {
                    ;
                }
            }

            public static void arrayset(byte[] src, byte fill)
            {
                arrayset(src, 0, src.Length, fill);
            }

            public static void arraycopy(ulong[] src, int srcPos, ulong[] dest, int destPos, int length)
            {
                Array.Copy(src, srcPos, dest, destPos, length);
            }

            public static void arraycopy(ulong[] src, ulong[] dest, int length)
            {
                Array.Copy(src, 0, dest, 0, length);
            }


            public static void bytearraycopy(byte[] src, int srcOffset, uint[] dst, int dstByteOffset, int byteCount)
            {
                // Each source byte goes through setByte, so it lands in its lane with the least
                // significant byte first. The other bytes of the words it touches keep their
                // values.
                for (var i = 0; i < byteCount; setByte(dst, dstByteOffset + i, src[srcOffset + i]), ++i)
                {
                    ;
                }
            }


            public static void bytearraycopy(byte[] src, int srcOffset, int[] dst, int dstByteOffset, int byteCount)
            {
                for (var i = 0; i < byteCount; setByte(dst, dstByteOffset + i, src[srcOffset + i]), ++i)
                {
                    ;
                }
            }

            /// <summary>
            /// Fills byteCount byte lanes starting at srcByteOffset with val, one setByte call per
            /// byte, so a run can start and end in the middle of a word.
            /// </summary>
            public static void bytearrayset(uint[] src, int srcByteOffset, byte val, int byteCount)
            {
                for (var i = 0; i < byteCount; setByte(src, srcByteOffset + i, val), ++i)
                {
                    ;
                }
            }

            public static void bytearrayset(int[] src, int srcByteOffset, byte val, int byteCount)
            {
                for (var i = 0; i < byteCount; setByte(src, srcByteOffset + i, val), ++i)
                {
                    ;
                }
            }

            public static void bytearraycopy(byte[] src, int srcOffset, ulong[] dst, int dstByteOffset, int byteCount)
            {
                for (var i = 0; i < byteCount; setByte(dst, dstByteOffset + i, src[srcOffset + i]), ++i)
                {
                    ;
                }
            }

            public static void bytearraycopy(byte[] src, int srcOffset, byte[] dst, int dstOffset, int byteCount)
            {
                Array.Copy(src, srcOffset, dst, dstOffset, byteCount);
            }

            public static void bytearraycopy(byte[] src, int srcOffset, byte[] dst, int dstOffset, int byteCount,
                byte fill)
            {
                // f is the number of bytes left in src after srcOffset. With src length 10,
                // srcOffset 6 and byteCount 8, f is 4: four bytes are copied and the last four
                // destination bytes are set to fill.
                var f = src.Length - srcOffset;
                if (f < byteCount)
                {
                    bytearraycopy(src, srcOffset, dst, dstOffset, f);
                    arrayset(dst, dstOffset + f, byteCount - f, fill);
                }
                else
                {
                    bytearraycopy(src, srcOffset, dst, dstOffset, byteCount);
                }
            }

            public static void bytearrayset(ulong[] src, int srcByteOffset, byte val, int byteCount)
            {
                for (var i = 0; i < byteCount; setByte(src, srcByteOffset + i, val), ++i)
                {
                    ;
                }
            }

            public static void arrayxor(byte[] inout, int inoutOffset, byte[] add, int addOffset, int length)
            {
                // XORs add into inout in place, element by element, starting at each array's
                // offset.
                for (var i = 0; i < length; inout[i + inoutOffset] ^= add[i + addOffset], ++i)
                {
                    ;
                }
            }

            public static byte[] arrayconcat(byte[] in1, byte[] in2)
            {
                var r = new byte[in1.Length + in2.Length];
                for (var i = 0; i < in1.Length; ++i)
                {
                    r[i] = in1[i];
                }

                for (var i = 0; i < in2.Length; ++i)
                {
                    r[in1.Length + i] = in2[i];
                }

                return r;
            }

            public static byte[] arraysconcat(byte[][] src)
            {
                var length = 0;
                // The first pass sums the lengths so the output is allocated once; a null element
                // throws here.
                for (var i = 0; i < src.Length; i++)
                {
                    length += src[i].Length;
                }

                var dst = new byte[length];
                var pos = 0;
                // pos advances in the increment clause after each copy, so every piece starts
                // right after the one before it.
                for (var i = 0; i < src.Length; pos += src[i].Length, ++i)
                {
                    bytearraycopy(src[i], 0, dst, pos, src[i].Length);
                }

                return dst;
            }

            public static void incrCounter(byte[] reg)
            {
                // Treats the array as one big-endian number and adds one, starting at the last
                // byte. The loop continues leftward only while a byte wraps from 255 to 0. {00 FF}
                // becomes {01 00}, an all-FF array wraps to all zeros, and an empty array is left
                // unchanged.
                for (var i = reg.Length - 1; i >= 0; --i)
                {
                    var val = byteToInt(reg[i]);
                    val++;
                    reg[i] = (byte) val;
                    if (val < 256)
                    {
                        break;
                    }
                }
            }

            public static uint rotlFixed(uint x, int y)
            {
                // C# masks a uint shift count to 5 bits, so y = 0 gives x | x = x instead of an
                // undefined shift. For y from 1 to 31 it is a plain rotate: 0x80000001 by 1 gives
                // 0x00000003.
                return (x << y) | (x >> (32 - y));
            }


            public static uint rotrFixed(uint x, int y)
            {
                return (x >> y) | (x << (32 - y));
            }

            public static ulong rotlFixed(ulong x, int y)
            {
                // The ulong shift count is masked to 6 bits, so y = 0 returns x unchanged.
                return (x << y) | (x >> (64 - y));
            }

            public static ulong rotrFixed(ulong x, int y)
            {
                return (x >> y) | (x << (64 - y));
            }

            public static byte rotlFixed(byte x, int y)
            {
                // The byte is widened to int, so bits pushed past bit 7 are dropped by the cast:
                // 0x81 rotated left by 1 gives 0x03.
                return (byte) (((x << y) | (x >> (8 - y))));
            }

            public static byte rotrFixed(byte x, int y)
            {
                return (byte) (((x >> y) | (x << (8 - y))));
            }

            public static uint byteReverse(uint value)
            {
                // Swaps the bytes inside each 16-bit half, then rotates by 16 to swap the halves.
                // 0x11223344 becomes 0x22114433 and then 0x44332211.
                return (rotlFixed((((value & 0xFF00FF00) >> 8) | ((value & 0x00FF00FF) << 8)), 16));
            }

            public static ulong byteReverse(ulong value)
            {
                // Reverses each 32-bit half and swaps their places, so the byte order of the whole
                // 64-bit value is reversed.
                return (((ulong) byteReverse((uint) value)) << 32) | ((byteReverse((uint) (value >> 32))) & 0xFFFFFFFF);
            }


            public static void byteReverse(uint[] @out, uint[] @in, int byteCount)
            {
                // Rounds up to whole words, so a byteCount of 5 reverses two full words, including
                // the three bytes past the count.
                var count = (byteCount + 3) / 4;
                for (var i = 0; i < count; i++)
                {
                    @out[i] = byteReverse(@in[i]);
                }
            }


            public static void byteReverse(ulong[] @out, ulong[] @in, int byteCount)
            {
                var count = (byteCount + 7) / 8;
                for (var i = 0; i < count; i++)
                {
                    @out[i] = byteReverse(@in[i]);
                }
            }

            public static byte[] GetReverseBytes(byte[] @in)
            {
                if (@in == null)
                {
                    return null;
                }

                var dst = new byte[@in.Length];
                for (var i = 0; i < @in.Length; i++)
                {
                    // Writes into a new array, so the input is not changed; a null input gives
                    // null.
                    dst[@in.Length - 1 - i] = @in[i];
                }

                return dst;
            }

            public static void ReverseBytes(byte[] @in)
            {
                if (@in == null)
                {
                    return;
                }

                // Swaps from both ends toward the middle in place; with an odd length the middle
                // byte stays put.
                for (int i = 0, j = @in.Length - 1; i < j; ++i, --j)
                {
                    var buffer = @in[i];
                    @in[i] = @in[j];
                    @in[j] = buffer;
                }
            }

            public static byte[] reverse(byte[] a)
            {
                // Copies first so the caller's array is untouched; unlike GetReverseBytes, a null
                // input throws in getCopy.
                var res = getCopy(a);
                ReverseBytes(res);
                return res;
            }

            public static byte[] compress(int[] src)
            {
                var dst = new byte[src.Length];
                for (var i = 0; i < dst.Length; i++)
                {
                    // Keeps only the low 8 bits of each int: 0x1FF and -1 both become 0xFF.
                    dst[i] = (byte) src[i];
                }

                return dst;
            }

            public static byte[] subarray(byte[] a, int from, int len)
            {
                // Throws if from + len runs past the end of a, and a negative len throws at
                // allocation.
                var b = new byte[len];
                for (var i = 0; i < len; i++)
                {
                    b[i] = a[from + i];
                }

                return b;
            }

            public static bool stringEmpty(string s)
            {
                return ((s == null) || (s.Length == 0));
            }

            public static bool Equals(string s1, string s2)
            {
                if (s1 == null)
                {
                    return (s2 == null);
                }

                // s1 is non-null at this point, so this branch always returns false.
                if (s2 == null)
                {
                    return (s1 == null);
                }

                // Compares the upper-cased forms, so "abc" and "ABC" are equal.
                return s1.ToUpper().Equals(s2.ToUpper());
            }

            public static byte reverseByteBits(byte b)
            {
                // The table result for the low nibble moves to the high nibble, and the result for
                // the high nibble moves to the low one.
                return (byte) ((reverseTetrade[b & 0xF] << 4) | (reverseTetrade[(b >> 4) & 0xF]));
            }

            public static byte[] reverseBits(byte[] s)
            {
                // Returns a new array and leaves s unchanged; reverseBitsArray below does the same
                // work in place.
                var r = new byte[s.Length];
                for (var i = 0; i < s.Length; i++)
                {
                    r[i] = reverseByteBits(s[i]);
                }

                return r;
            }

            public static void reverseBitsArray(byte[] s)
            {
                for (var i = 0; i < s.Length; i++)
                {
                    s[i] = reverseByteBits(s[i]);
                }
            }

            public static byte[] toBytes(string s)
            {
                return (StringHelper.GetBytes(s));
            }


            public static string ToString(byte[] s, int index, int count)
            {
                // subarray copies the count bytes first, so an index or count that runs out of
                // range throws before StringHelper is called.
                return (StringHelper.NewString(subarray(s, index, count)));
            }

            public static void bytearraysetDwordBe(byte[] src, int offset, int dword)
            {
                // Writes the least significant byte at offset and the most significant at offset +
                // 3.
                src[offset] = (byte) (dword & 0xFF);
                src[offset + 1] = (byte) ((dword >> 8) & 0xFF);
                src[offset + 2] = (byte) ((dword >> 16) & 0xFF);
                src[offset + 3] = (byte) ((dword >> 24) & 0xFF);
            }


            public static void bytearraysetDwordLe(byte[] src, int offset, int dword)
            {
                // Writes in the opposite order to bytearraysetDwordBe: the most significant byte
                // goes at offset.
                src[offset + 3] = (byte) (dword & 0xFF);
                src[offset + 2] = (byte) ((dword >> 8) & 0xFF);
                src[offset + 1] = (byte) ((dword >> 16) & 0xFF);
                src[offset] = (byte) ((dword >> 24) & 0xFF);
            }


            public static int bytearraygetDwordBe(byte[] src, int offset)
            {
                // Reads the byte at offset as the least significant, so it returns the value
                // bytearraysetDwordBe wrote.
                return ((src[offset] & 0xff) | ((src[offset + 1] & 0xff) << 8) | ((src[offset + 2] & 0xff) << 16) |
                        ((src[offset + 3] & 0xff) << 24));
            }


            /// <summary>
            /// Converts a byte[] encoded in UTF-8 to one encoded in cp1251.
            /// </summary>
            /// <param name="aa">aa - input</param>
            public static byte[] utf8_cp1251(byte[] aa)
            {
                // Encoding.Convert decodes the input as UTF-8 and re-encodes the characters with
                // Encoding1251. A default UTF8Encoding replaces invalid sequences rather than
                // throwing.
                return (aa == null ? null : Encoding.Convert(new UTF8Encoding(), new Encoding1251(), aa));
            }

            public static byte[] cp1251_utf8(byte[] aa)
            {
                // The reverse direction: decodes with Encoding1251 and encodes the characters as
                // UTF-8; a null input gives null.
                return (aa == null ? null : Encoding.Convert(new Encoding1251(), new UTF8Encoding(), aa));
            }
        }
}
