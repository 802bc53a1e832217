using System;

using CSPLibNET;

namespace CSPLibNET
{
	public class CrlNumberExt:Extension
	{
		internal UaSerialNumber par = new UaSerialNumber();
		public CrlNumberExt() : base() { content = par;}
		public override Object Clone() { return new CrlNumberExt(); }
		public static String getoid() {return ExtOID(20); }
		public static CrlNumberExt factory = new CrlNumberExt();
	}
}
