/*
 * Primitive ASN.1 tokens: raw byte bodies (any tag, OCTET STRING, and BIT STRING with its
 * unused-bits byte), INTEGER and ENUMERATED values that fit an int, INTEGER of any length kept
 * little-endian, and an RDN of one attribute. Each overrides DecodeBody and EncodeBody, which
 * Token calls inside the tag and length it reads and writes.
 */
using System;
using System.Text;

namespace CSPLibNET
{
	/// <summary>
	/// A token of any tag whose body is kept as bytes; a BIT STRING keeps its unused-bits count apart.
	/// </summary>
	public class AnyToken : Token
	{
		public byte[] value = null;
		public int unused = 0;

		/// <summary>
		/// Tag 0x10000 gives a mask of 0, so any tag is accepted, and the tag read is kept in
		/// hastag.
		/// </summary>
		public AnyToken() : base() { @in(0x10000); }
		protected internal AnyToken(AnyToken a) : base() { a.CloneTag(this); value = a.value; unused = a.unused; }
		public static AnyToken factory = new AnyToken();
		public void initialize(int tag) { @in(tag); }
		public void setBytes(byte[] v) { setValue(v); }
		/// <summary>
		/// Clone copies the tag but not the value; the copy constructor copies both.
		/// </summary>
		public override object Clone() { return CloneTag(new AnyToken()); }

		public byte[] getValue() { return value; }
		public void setValue(byte[] v) { value = v; updated(); }

		bool isBitString() { return (hastag & ~BER_CONSTRUCTED) == BER_BIT_STRING; }

		public override void DecodeBody(bytesource src)
		{
			// In a BIT STRING, the first body byte is the count of unused bits; an empty body
			// gives 0 and an empty value.
			if (isBitString())
				unused = src.eof() ? 0 : src.get();
			value = src.getBytes() ?? new byte[0];
		}

		public override void EncodeBody(bytesink buf)
		{
			if (isBitString())
				buf.append((byte)unused);
			buf.append(value ?? new byte[0]);
		}

		public override void PrintBody(StringBuilder buf, string indent) { buf.Append("#" + toHexString(value)); }
	}

	public class OctetString : AnyToken
	{
		public OctetString() : base() { @in(BER_UNIVERSAL | BER_OCTET_STRING); }
		public override object Clone() { return CloneTag(new OctetString()); }
	}

	/// <summary>
	/// INTEGER that fits an int.
	/// </summary>
	public class ShortInteger : Token
	{
		public int value = 0;

		public ShortInteger() : base() { @in(INTEGER); }
		public override object Clone() { return CloneTag(new ShortInteger()); }

		public override void DecodeBody(bytesource src)
		{
			if (src.eof() || src.length() > 4)
				throw new EDecode(src, "invalid " + GetType().Name);
			// The first byte is sign-extended through sbyte: body FF 01 gives -1, then -256 | 1 =
			// -255.
			value = (sbyte)src.get();
			while (!src.eof())
				value = (value << 8) | src.get();
		}

		public override void EncodeBody(bytesink buf)
		{
			int bytes = 4;
			// Drops top bytes that only repeat the sign: 128 stops at two bytes and writes 00 80,
			// while -1 and 0 each write one byte.
			while (bytes > 1 && (value >> (8 * bytes - 9)) == (value >> 31))
				bytes--;
			for (int i = bytes - 1; i >= 0; i--)
				buf.append((byte)(value >> (8 * i)));
		}

		public override void PrintBody(StringBuilder buf, string indent) { buf.Append(IntToString(value)); }
	}

	public class Enumerated : ShortInteger
	{
		public Enumerated() : base() { @in(10); }
		public override object Clone() { return CloneTag(new Enumerated()); }
	}

	/// <summary>
	/// ENUMERATED, also read when INTEGER comes.
	/// </summary>
	public class EnumeratedOrInteger : Enumerated
	{
		public EnumeratedOrInteger() : base() { }
		public override object Clone() { return CloneTag(new EnumeratedOrInteger()); }
		/// <summary>
		/// Only the exact tag bytes 10 and 2 are accepted; the mask is not used.
		/// </summary>
		public override bool tagExpected(byte trytag) { return trytag == 10 || trytag == INTEGER; }
	}

	/// <summary>
	/// INTEGER of any length; value holds its bytes little-endian. A value whose top bit is set is
	/// positive (written with a leading zero) unless pseudoNegative: then the bytes are kept as they came.
	/// </summary>
	public class LongInteger : Token
	{
		public byte[] value = new byte[0];
		public bool pseudoNegative = false;

		public LongInteger() : base() { @in(INTEGER); }
		public byte[] getValue() { return value; }
		public void setValue(byte[] v) { value = v; updated(); }
		public override object Clone() { return CloneTag(new LongInteger()); }

		public override void DecodeBody(bytesource src)
		{
			pseudoNegative = false;
			// A leading 00 before a byte with its top bit set only marks the value as positive and
			// is dropped: body 00 80 01 gives value {01, 80}.
			if (src.length() > 1 && src.at(0) == 0 && (src.at(1) & 0x80) != 0)
				src.get();
			else if (src.length() > 0 && (src.at(0) & 0x80) != 0)
				pseudoNegative = true;
			value = reverse(src.getBytes());
		}

		public override void EncodeBody(bytesink buf)
		{
			int length = value.Length;
			// Trims high zero bytes unless the byte below needs them as a sign: {01, 80, 00, 00}
			// trims to three bytes and writes 00 80 01.
			while (length > 1 && value[length - 1] == 0 && (value[length - 2] & 0x80) == 0)
				length--;
			// An empty value is written as a single 00, that is INTEGER 0.
			if (length == 0 || ((value[length - 1] & 0x80) != 0 && !pseudoNegative))
				buf.append((byte)0);
			buf.append(reverse(subarray(value, 0, length)));
		}

		public override void PrintBody(StringBuilder buf, string indent) { buf.Append("#" + toHexString(reverse(value))); }
	}

	public class PrintableString : AnyString
	{
		public PrintableString() : base(1 << 19, 19) { }
		public override object Clone() { return new PrintableString(); }
	}

	/// <summary>
	/// RelativeDistinguishedName: a SET of one AttributeTypeAndValue (oid, str).
	/// </summary>
	public class RDN : Set
	{
		public ObjectIdentifier oid = new ObjectIdentifier();
		public AnyString str = new AnyString();

		public RDN() : base()
		{
			add(new Sequence().add(oid).add(str));
		}

		public override object Clone() { return new RDN(); }

		public override void PrintBody(StringBuilder buf, string indent)
		{
			// Prints type=value instead of the SET and SEQUENCE around them.
			buf.Append(oid.value).Append('=').Append(str.value);
		}

		public static RDN factory = new RDN();
	}
}
