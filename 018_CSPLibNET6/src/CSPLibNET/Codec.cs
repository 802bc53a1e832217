/*
 * Serves as the abstract base for objects that convert to bytes and back. A subclass supplies
 * Decode, Encode, Print and Clone, and the base builds whole-array decoding, byte output, text
 * output, copying and comparison on top of them. Copying and comparison both go through the
 * encoding: CopyFrom encodes the source and decodes those bytes into this object, and EqualsTo
 * compares two encodings. Static helpers cover byte arrays, UTF-8, IA5 and hex text, ASN.1 tag
 * names, OID strings and block padding.
 */
using System;
using System.Text;

namespace CSPLibNET
{
	public abstract partial class Codec
	{
		public const string TAB = "  ";
		public const string EOL = "\n";
		/// <summary>
		/// Lowercase digits indexed by nibble value, so toHexString turns 0xAB into "ab".
		/// </summary>
		public static readonly char[] HexChars = {'0','1','2','3','4','5','6','7','8','9','a','b','c','d','e','f'};

		public static string IntToString(int c) { return Convert.ToString(c); }
		public static int StringToInt(string s) { return int.Parse(s); }
		public static string LongToString(long c) { return Convert.ToString(c); }
		public static bool Equals(byte[] a, byte[] b) { return Utils.Equals(a, b); }

		public static byte[] subarray(byte[] a, int from, int len)
		{
			byte[] ret = new byte[len];
			for (int i = 0; i < len; i++) ret[i] = a[from + i];
			return ret;
		}
		
		public static byte[] concat(byte[] a, byte[] b)
		{
			byte[] c = new byte[a.Length + b.Length];
			for (int i = 0; i < a.Length; i++) c[i] = a[i];
			for (int i = 0; i < b.Length; i++) c[i + a.Length] = b[i];
			return c;
		}
		
		public new static bool Equals(string a, string b)
		{
			return (a.Equals(b));
		}

		public static bool StartsWith(string s, string subs) { 
			return s.StartsWith(subs);
		}

		public static byte[] reverse(byte[] a) { return Utils.reverse(a); }
		public static byte[] reverse(byte[] a, bool doReverse)
		{
			if (doReverse)
				return reverse(a);
			return Utils.getCopy(a);
		}

		/// <summary>
		/// Swaps bytes from both ends toward the middle; from 1 and len 3 on {0,1,2,3,4} give
		/// {0,3,2,1,4}, and a len of 0 or 1 changes nothing.
		/// </summary>
		public static void reverseArray(byte[] src, int from, int len)
		{
			for (int i = from, j = from + len - 1; i < j; i++, j--) {
				byte b = src[i]; src[i] = src[j]; src[j] = b;
			}
		}
		
		public static void reverseArray(byte[] src)
		{
			reverseArray(src, 0, src.Length);
		}

		/// <summary>
		/// Decodes in two passes: the first counts the UTF-16 chars needed so str has the exact
		/// size, and the second fills it. A lead byte's top bits choose a 4-, 3- or 2-byte sequence
		/// only when that many bytes remain. Continuation bits are masked but not checked.
		/// </summary>
		public static string StrFromUTF8(byte[] bytes) 
		{
			// count chars
			int pos = 0, chrs = 0;
			while (pos < bytes.Length) {
				chrs++;
				// A 4-byte sequence becomes a surrogate pair, so it counts as two chars; the count
				// here only matches the second pass while both take the same branches for the same
				// bytes.
				if ((bytes[pos] & 0xF0) == 0xF0 && pos + 4 <= bytes.Length) {
					chrs++;
					pos += 4;
				} else if ((bytes[pos] & 0xE0) == 0xE0 && pos + 3 <= bytes.Length) {
					pos += 3;
				} else if ((bytes[pos] & 0xC0) == 0xC0 && pos + 2 <= bytes.Length) {
					pos += 2;
				} else {
					pos += 1;
				}
			}
		
			char[] str = new char[chrs];
		
			// do the conversion
			pos = 0; chrs = 0; 
			while (pos < bytes.Length) {
				char c = '\0';
				if ((bytes[pos] & 0xF0) == 0xF0 && pos + 4 <= bytes.Length) {
					// F0 9F 98 80 gives 0x1F600; minus 0x10000 leaves 0xF600, whose top ten bits
					// 0x3D and low ten bits 0x200 make the pair D83D DE00.
					int zeichen = (((bytes[pos] & 3) << 18) | 
					               ((bytes[pos+1] & 0x3f) << 12) | 
					               ((bytes[pos+2] & 0x3F) << 6) | 
					               ((bytes[pos+3] & 0x3F))) - 0x10000;
					char highsur = (char) (0xD800 | (zeichen >> 10));
					char lowsur = (char) (0xDC00 | (zeichen & 0x3FF));
					str[chrs++] = highsur;
					c = lowsur;
					pos += 4;
				} else if ((bytes[pos] & 0xE0) == 0xE0 && pos + 3 <= bytes.Length) {
					c = (char)(((bytes[pos] & 15) << 12) | ((bytes[pos+1] & 0x3F) << 6) | (bytes[pos+2] & 0x3F));
					pos += 3;
				} else if ((bytes[pos] & 0xD0) == 0xD0 && pos + 2 <= bytes.Length) {
					c = (char)(((bytes[pos] & 0x1F) << 6) | (bytes[pos+1] & 0x3F));
					pos += 2;
				} else if ((bytes[pos] & 0xC0) == 0xC0 && pos + 2 <= bytes.Length) {
					c = (char)(((bytes[pos] & 0x1F) << 6) | (bytes[pos+1] & 0x3F));
					pos += 2;
				} else {
					// ASCII bytes, stray continuation bytes and sequences cut off at the array's
					// end each become one char of equal value.
					c = (char) (bytes[pos] & 0xFF);
					pos++;
				}
				
				str[chrs++] = c;
			}

			return new string(str);
		}

		/// <summary>
		/// Each char needs at most four bytes, so bb cannot overflow, and it is trimmed to the j
		/// bytes written. Chars below 0x80 take one byte, below 0x800 two, a surrogate pair four,
		/// and any other char three.
		/// </summary>
		public static byte[] StrToUTF8(string @string)
		{
			char[] cc = @string.ToCharArray();
			byte[] bb = new byte[cc.Length * 4];
			int j = 0;
			
			for (int i = 0; i < cc.Length; i++) {
				char c = cc[i];
				if (c < 128) {
					bb[j++] = (byte)c;
				} else if (c < 0x800) {
					// For example, 'é' (0xE9) gives 0xC0|3 = 0xC3 and then 0x80|0x29 = 0xA9.
					bb[j++] = (byte)(0xC0 | (c >> 6));
					bb[j++] = (byte)(0x80 | (c & 0x3F));
				} else if (c >= 0xD800 && c <= 0xDFFF) {
					// surrogate pair squished to some strings on windows
					if (i+1 >= cc.Length) {
					    throw new System.InvalidOperationException("Invalid UTF-16 codepoint");
					}
					
					char high = c;
					c = cc[++i];
					char low = c;
					
					// Only a high surrogate (D800–DBFF) may start a pair; a lone low surrogate
					// throws here, after the following char has already been taken.
					if (high > 0xDBFF) {
						throw new System.InvalidOperationException("Invalid UTF-16 codepoint");// Invalid UTF-16 codepoint
					}
					
					// U+1F600 arrives as D83D DE00: ((0x3D << 10) | 0x200) + 0x10000 = 0x1F600,
					// which is written as F0 9F 98 80.
					int codepoint = (((high & 0x3ff) << 10) | (low & 0x3ff)) + 0x10000;
					
					bb[j++] = (byte)(0xF0 | (codepoint >> 18));
					bb[j++] = (byte)(0x80 | ((codepoint >> 12) & 0x3F));
					bb[j++] = (byte)(0x80 | ((codepoint >> 6) & 0x3F));
					bb[j++] = (byte)(0x80 | (codepoint & 0x3F));
					
				} else {
					bb[j++] = (byte)(0xE0 | (c >> 12));
					bb[j++] = (byte)(0x80 | ((c >> 6) & 0x3F));
					bb[j++] = (byte)(0x80 | (c & 0x3F));
				}
			}
			
			return Utils.subarray(bb, 0, j);
		}
		
		public static string StrFromIA5(byte[] arr)
		{
			if (arr == null) return "";
			char[] c = new char[arr.Length];
			for (int i = 0; i != c.Length; i++) c[i] = (char)(arr[i] & 0xFF);
			return (new string(c));
		}
		
		/// <summary>
		/// Keeps only each char's low 8 bits, so a char above 0xFF loses its high byte; null gives
		/// null.
		/// </summary>
		public static byte[] StrToIA5(string str)
		{
			if (str == null) return null;
			char[] chars = str.ToCharArray();
			byte[] b = new byte[chars.Length];
			for (int i = 0; i < chars.Length; i++)
				b[i] = (byte)(chars[i] & 0xFF);
			return b;
		}
		
		public static string toHexString(byte[] a)
		{
			if (a == null) return "";
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < a.Length; i++) {
				int b = a[i];
				sb.Append(HexChars[(int)(((uint)b >> 4)) & 0x0F]);
				sb.Append(HexChars[b & 0x0F]);
			}
			return sb.ToString();
		}
		
		public static byte[] fromHexString(string a)
		{
			if (a == null) return null;
			return reverse(Utils.load(a));
		}

		/// <summary>
		/// Bits 7–6 give the class, bit 5 adds a ".." suffix and bits 4–0 give the number. For
		/// example, 0xA3 has class bits 128, bit 5 set and number 3, which gives "CONTEXT[3]..".
		/// Class 0 looks the name up in Constants.ASNTagNames.
		/// </summary>
		public static string GetASNTagName(byte tag)
		{
			int n = tag & 31;
			string tail = (tag & 32) != 0 ? ".." : "";
			switch (tag & 192) {
				case 64:  return "APPLICATION["+IntToString(n)+"]"+tail;
				case 128: return "CONTEXT["+IntToString(n)+"]"+tail;
				case 192: return "PRIVATE["+IntToString(n)+"]"+tail;
				default : return Constants.ASNTagNames[n]+tail;
			}
		}

		public static string ExtOID(int n)
		{
			return "2.5.29."+IntToString(n);
		}

		public static string NameOID(int n)
		{
			return "2.5.4."+IntToString(n);
		}

		/// <summary>
		/// Makes an instance with Clone and then fills it by re-encoding t; any exception,
		/// including one from a null t, gives null.
		/// </summary>
		public static Codec copy(Codec t)
		{
			try {
				Codec dst = (Codec) t.Clone();
				dst.CopyFrom(t);
				return dst;
			} catch (Exception) {
				return null;
			}
		}

		/// <summary>
		/// Bytes left over after Decode are an error, so the array must hold exactly one encoded
		/// value.
		/// </summary>
		public void DecodeByteArray(byte[] arr)
		{
			bytesource src = new bytesource(arr);
			Decode(src);
			if (!src.eof())
				throw new EDecode(src, "More data left in array after DecodeByteArray");
		}

		public bytesink EncodeBytesink()
		{
			bytesink buf = new bytesink();
			Encode(buf);
			return buf;
		}

		public byte[] EncodeByteArray()
		{
			return EncodeBytesink().getBytes();
		}

		public byte[] getEncoded()
		{
			try {
				return EncodeByteArray();
			} catch (EEncode e) {
				return null;
			}
		}

		public sealed override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			Print(sb, "");
			return sb.ToString();
		}


		// abstract functions to define:
		public abstract object Clone();
		public abstract bytesource Decode(bytesource src);
		public abstract void Encode(bytesink buf);
		public abstract void Print(StringBuilder buf, string indent);
		
		
		/// <summary>
		/// Copies through t's encoding, so only what Encode writes is carried over; any failure is
		/// rethrown as CryptoLibException 2006 naming both types.
		/// </summary>
		public void CopyFrom(Codec t)
		{
			try {
				DecodeByteArray(t.EncodeByteArray());
			} catch (Exception e) {
				throw new CryptoLibException(2006,
					"Can't copy object "+this.GetType()
					+" from "+t.GetType()+": "+e);
			}
		}

		// equalsTo is nondestructive and should not and can not raise exceptions
		public bool EqualsTo(Codec t)
		{
			/* For equal objects, re-encoding them must produce the same
			   binary data, so comparing the encodings suffices. */
			return Utils.Equals(getEncoded(), t.getEncoded());
		}

		/// <summary>
		/// pad ranges from 1 to blockSize, and each added byte holds that count. With blockSize 8,
		/// 13 bytes get three 0x03 bytes, and 16 bytes get a whole extra block of 0x08.
		/// </summary>
		internal byte[] addPadding( byte[] data, int blockSize) {
			int pad = blockSize - (data.Length % blockSize);
			byte[] padded = new byte[data.Length + pad];

			System.Array.Copy(data, 0, padded, 0, data.Length);

			for (int i = 0; i < pad; i++)
				padded[data.Length + i] = (byte)(pad & 0xFF);

			return padded;
		}

		/// <summary>
		/// Reads the count from the last byte. If it is 0, exceeds the length, or the trailing
		/// bytes differ from it, the input array itself is returned. Otherwise a shorter copy is
		/// returned, so ...41 03 03 03 loses its last three bytes.
		/// </summary>
		internal byte[] delPadding( byte[] data)
		{
			if (data == null || data.Length == 0) return data;
			int pad = data[data.Length - 1];
			if ((pad > data.Length) || (pad <= 0)) return data;

			// this check is not strictly necessary, but we might be processing decrypted data
			for (int i = data.Length - pad; i < data.Length; i++)
				if (data[i] != data[data.Length -1])
					return data;

			// return copy of padding removed data
			return subarray(data, 0, data.Length - pad);
		}
		protected Codec() { }
	}
}
