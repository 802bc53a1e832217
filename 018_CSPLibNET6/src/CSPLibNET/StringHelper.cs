/*
 * Converts between strings and bytes: UTF-8 through the platform encoder, and a one-byte
 * Windows-1251 mapping in Encoding1251, where each char is exactly one byte.
 */
using System;
using System.Text;

namespace CSPLibNET
{
	/// <summary>
	/// Strings to and from bytes (UTF-8).
	/// </summary>
	public static class StringHelper
	{
		public static byte[] GetBytes(string s) { return Encoding.UTF8.GetBytes(s); }
		public static string NewString(byte[] b) { return Encoding.UTF8.GetString(b); }
	}

	/// <summary>
	/// Windows-1251: ASCII, the 64 characters of Utils.wtable for 0x80..0xBF, and А..я for 0xC0..0xFF.
	/// </summary>
	public class Encoding1251 : Encoding
	{
		static char ToChar(byte b)
		{
			// For example, 0x41 gives 'A', 0xC0 gives U+0410 and 0xFF gives U+044F, while
			// 0x80..0xBF is looked up by index in Utils.wtable.
			return b < 0x80 ? (char)b : b < 0xC0 ? (char)Utils.wtable[b - 0x80] : (char)(0x410 + b - 0xC0);
		}

		static byte ToByte(char c)
		{
			if (c < 0x80) return (byte)c;
			if (c >= 0x410 && c <= 0x44F) return (byte)(c - 0x410 + 0xC0);
			int i = Array.IndexOf(Utils.wtable, (int)c);
			// A char found neither in the Cyrillic block nor in the table is written as '?', so a
			// round trip can lose characters.
			return i >= 0 ? (byte)(0x80 + i) : (byte)'?';
		}

		/// <summary>
		/// One char is one byte, so every count is the input count; GetBytes and GetChars expect
		/// the output array to have that much room from the given index.
		/// </summary>
		public override int GetByteCount(char[] chars, int index, int count) { return count; }
		public override int GetCharCount(byte[] bytes, int index, int count) { return count; }
		public override int GetMaxByteCount(int charCount) { return charCount; }
		public override int GetMaxCharCount(int byteCount) { return byteCount; }

		public override int GetBytes(char[] chars, int charIndex, int charCount, byte[] bytes, int byteIndex)
		{
			for (int i = 0; i < charCount; i++)
				bytes[byteIndex + i] = ToByte(chars[charIndex + i]);
			return charCount;
		}

		public override int GetChars(byte[] bytes, int byteIndex, int byteCount, char[] chars, int charIndex)
		{
			for (int i = 0; i < byteCount; i++)
				chars[charIndex + i] = ToChar(bytes[byteIndex + i]);
			return byteCount;
		}
	}
}
