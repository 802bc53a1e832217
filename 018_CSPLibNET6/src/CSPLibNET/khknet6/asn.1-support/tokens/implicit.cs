using System.Text;

namespace CSPLibNET
{
	/// <summary>
	/// [n] IMPLICIT around a token that keeps its own tag for other uses: the body is the token's body.
	/// </summary>
	public class ImplicitToken : Token
	{
		internal Token inner;

		public ImplicitToken(int tag, Token t)
		{
			@in(tag);
			inner = t;
		}

		public override object Clone() { return CloneTag(new ImplicitToken(hastag, (Token)inner.Clone())); }
		public override bool isupdated() { return inner.isupdated(); }
		protected internal override void Absent() { m_updated = false; inner.Absent(); }
		public override void DecodeBody(bytesource src) { inner.DecodeBody(src); inner.updated(); }
		public override void EncodeBody(bytesink buf) { inner.EncodeBody(buf); }
		public override void PrintBody(StringBuilder buf, string indent) { inner.PrintBody(buf, indent); }
	}

	/// <summary>
	/// The parameters of an object whose OID is not registered: the rest of its encoding, kept as it is.
	/// </summary>
	public class UnknownObject : Codec
	{
		public byte[] value = new byte[0];

		public static UnknownObject factory = new UnknownObject();

		public override object Clone() { return new UnknownObject(); }

		public override bytesource Decode(bytesource src)
		{
			value = src.getBytes() ?? new byte[0];
			if (value.Length > 0)
				src.@get(value.Length);
			return src;
		}

		public override void Encode(bytesink buf)
		{
			buf.append(value);
		}

		public override void Print(StringBuilder buf, string indent)
		{
			buf.Append("#" + toHexString(value));
		}
	}
}
