/*
 * Decoding requires exactly one body byte and treats any nonzero byte as true; encoding writes
 * 0xFF for true and 0x00 for false.
 */
using System;
using System.Text;

namespace CSPLibNET
{
	public class Boolean : Token
	{
		internal bool value = false;
		public Boolean() : base() { @in(1); }
		public override Object Clone() { return new Boolean(); }
		public override void DecodeBody(bytesource src)
		{
			if (src.length() != 1) throw new EDecode(src, " invalid Boolean.");
			try {
				value = src.get() != 0;
			} catch (Exception) {
			}
		}
		public override void EncodeBody(bytesink buf) { buf.append(value ? (byte)0xFF : (byte)0); }
		public override void PrintBody(StringBuilder buf, String indent) { buf.Append(value ? "True" : "False"); }
	}
}
