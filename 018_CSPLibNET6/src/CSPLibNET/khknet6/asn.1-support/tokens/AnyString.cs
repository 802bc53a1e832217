/*
 * Holds a character string whose permitted universal tags are kept as a bitmask, with bit n for
 * tag n. hastag picks the body conversion: UTF-8 for 12, big-endian UTF-16 for 30, and one byte
 * per char for any other tag.
 */
using System;
using System.Text;

namespace CSPLibNET
{
public class AnyString : Token
{
	protected internal int tags_allowed;
	public String value = null;
	public AnyString newtags() {tags_allowed=0; return this;}
	public AnyString addtag(int tagid) {tags_allowed |= (1<<tagid); return this;}
	public AnyString deltag(int tagid) {tags_allowed &= ~(1<<tagid); return this;}
	public AnyString(AnyString t) : this(t.tags_allowed, (int)t.hastag) {}
	protected internal AnyString(int tags_bitmap, int defaulttag) : base() { tags_allowed=tags_bitmap; hastag=(byte)defaulttag; }
	/// <summary>
	/// Accepts the nine tags listed and starts with hastag 19.
	/// </summary>
	public AnyString() : this((1<<18)|(1<<19)|(1<<20)|(1<<21)|(1<<22)|(1<<25)|(1<<26)|(1<<27)|(1<<12), 19) {} //NumericString(18), PrintableString(19), TeletexString(20), VideotexString(21), IA5String(22), GraphicString(25), VisibleString(26), GeneralString(27), UTF8String(12)
	public override Object Clone() { return new AnyString(tags_allowed, (int)hastag); }
	public static AnyString newUTF8String() {return new AnyString(1<<12, 12);}
	public static AnyString newDirectoryString() {return new AnyString(1<<12 | 1<<19 | 1<<22 | 1<<30, 12);} //UTF8String(12), PrintableString(19), IA5String(22), BMPString(30);
	public static AnyString newPrintableString() {return new AnyString(1<<19, 19);}
	/// <summary>
	/// Only identifiers with the top three bits clear pass, and their low five bits must select a
	/// set bit. With the default mask, 0x13 (19) passes, while 0x33 fails on bit 5.
	/// </summary>
	public override bool tagExpected(byte trytag)
	{
		return (trytag & 0xE0) == 0 &&
			((1<<(trytag & 0x1F) & tags_allowed) != 0);
	}

	public override void DecodeBody(bytesource src) {
		if (hastag == 12) value = StrFromUTF8(src.getBytes());
		else if (hastag == 30) value = Encoding.BigEndianUnicode.GetString(src.getBytes());
		else value = StrFromIA5(src.getBytes());
	}
	public override void EncodeBody(bytesink buf) {
		if (hastag == 12) buf.append(StrToUTF8(value));
		else if (hastag == 30) buf.append(Encoding.BigEndianUnicode.GetBytes(value));
		else buf.append(StrToIA5(value));
	}
	public override void PrintBody(StringBuilder buf, String indent) { buf.Append(value); }
	
	public static AnyString factory = new AnyString();
}
}
