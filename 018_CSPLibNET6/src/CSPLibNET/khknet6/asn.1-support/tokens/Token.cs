using System;
using System.Text;

namespace CSPLibNET
{
	/// <summary>
	/// An ASN.1 token: one tag-length-value in DER.
	/// The tag is given to @in as an int: the low byte is the tag; when bit 16 is set,
	/// bits 8..15 are the mask of the tag bits that are compared on decoding
	/// (0x11F81: [1] primitive or constructed; 0x10000: any tag).
	/// </summary>
	public class Token : Codec
	{
		public const int INTEGER = 2;

		/// <summary>The tag written, and the tag last read.</summary>
		public byte hastag;
		protected internal int tagmask = 0xFF;
		protected internal bool m_optional = false;
		protected internal bool m_updated = false;
		/// <summary>Flags of derived tokens (ObjectToken sets 8).</summary>
		protected internal int flags = 0;

		public Token() { }

		public Token @in(int tag)
		{
			hastag = (byte)tag;
			tagmask = (tag & 0x10000) != 0 ? (tag >> 8) & 0xFF : 0xFF;
			return this;
		}

		public Token optional() { m_optional = true; return this; }
		public bool isoptional() { return m_optional; }
		public void updated() { m_updated = true; }
		public virtual bool isupdated() { return m_updated; }
		public bool present() { return isupdated(); }

		public virtual bool tagExpected(byte trytag)
		{
			return (trytag & tagmask) == (hastag & tagmask);
		}

		/// <summary>The token itself with the tag in place of its own.</summary>
		public static Token IMPLICIT(int tag, Token t)
		{
			return t.@in(t is Constructed ? tag | BER_CONSTRUCTED : tag);
		}

		/// <summary>A constructed token with the tag that holds the token.</summary>
		public static Token EXPLICIT(int tag, Token t)
		{
			return new Explicit(tag, t);
		}

		public override object Clone()
		{
			return CloneTag(new Token());
		}

		internal Token CloneTag(Token t)
		{
			t.hastag = hastag;
			t.tagmask = tagmask;
			t.m_optional = m_optional;
			return t;
		}

		/// <summary>
		/// Reads the token from src; gives its body. An optional token that is absent is skipped.
		/// </summary>
		public override bytesource Decode(bytesource src)
		{
			if (src.eof() || !tagExpected(src.peek()))
			{
				if (m_optional)
				{
					Absent();
					return new bytesource();
				}
				throw new EDecode(src, (src.eof() ? "no data" : "unexpected tag " + GetASNTagName(src.peek())) + " for " + GetType().Name);
			}
			bytesource body = getBody(src);
			DecodeBody(new bytesource(body));
			m_updated = true;
			return body;
		}

		public override void Encode(bytesink buf)
		{
			if (m_optional && !isupdated())
				return;
			bytesink body = new bytesink();
			EncodeBody(body);
			putBody(buf, body);
		}

		/// <summary>
		/// Reads the tag and length of the token and gives its body.
		/// </summary>
		public bytesource getBody(bytesource src)
		{
			if (src.eof() || !tagExpected(src.peek()))
				throw new EDecode(src, "tag " + GetASNTagName(hastag) + " expected");
			hastag = src.get();
			int length = src.get();
			if (length > 0x7F)
			{
				int bytes = length & 0x7F;
				if (bytes == 0 || bytes > 4)
					throw new EDecode(src, "unsupported length");
				length = 0;
				for (int i = 0; i < bytes; i++)
					length = (length << 8) | src.get();
			}
			if (length < 0 || src.eof(length))
				throw new EDecode(src, "length " + IntToString(length) + " past the end of data");
			return src.get(length);
		}

		/// <summary>
		/// Writes the tag and length of the token and the body.
		/// </summary>
		public void putBody(bytesink buf, bytesink body)
		{
			buf.append(hastag);
			int length = body.length();
			if (length < 0x80)
				buf.append((byte)length);
			else
			{
				int bytes = length > 0xFFFFFF ? 4 : length > 0xFFFF ? 3 : length > 0xFF ? 2 : 1;
				buf.append((byte)(0x80 | bytes));
				for (int i = bytes - 1; i >= 0; i--)
					buf.append((byte)(length >> (8 * i)));
			}
			buf.append(body);
		}

		/// <summary>
		/// An optional token was not there: it and what it holds are not updated.
		/// </summary>
		protected internal virtual void Absent() { m_updated = false; }

		public virtual void DecodeBody(bytesource src) { }
		public virtual void EncodeBody(bytesink buf) { }
		public virtual void PrintBody(StringBuilder buf, string indent) { }

		public override void Print(StringBuilder buf, string indent)
		{
			if (m_optional && !isupdated())
				return;
			PrintBody(buf, indent);
		}

		/// <summary>
		/// [n] EXPLICIT: a constructed tag around the token.
		/// </summary>
		internal class Explicit : Token
		{
			internal Token inner;

			internal Explicit(int tag, Token t)
			{
				@in(tag | BER_CONSTRUCTED);
				inner = t;
				m_optional = t.isoptional();
			}

			public override object Clone() { return CloneTag(new Explicit(hastag, (Token)inner.Clone())); }
			public override bool isupdated() { return inner.isupdated(); }
			protected internal override void Absent() { m_updated = false; inner.Absent(); }
			public override void DecodeBody(bytesource src) { inner.Decode(src); }
			public override void EncodeBody(bytesink buf) { inner.Encode(buf); }
			public override void PrintBody(StringBuilder buf, string indent) { inner.Print(buf, indent); }
		}
	}
}
