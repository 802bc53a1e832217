using System;
using CSPLibNET;

namespace CSPLibNET
{
	public class BaseCrlNumberExt:CrlNumberExt
	{
		public override Object Clone() { return new BaseCrlNumberExt(); }
		public static String getoid() { return ExtOID(27); }
		public BaseCrlNumberExt() : base()
		{
			// updated() is needed for Print to report the flag, since Print shows criticality only
			// when isupdated() holds.
			critical.value = true; critical.updated();
		}
		public static BaseCrlNumberExt factory = new BaseCrlNumberExt();
	}
}
