/*
 * Sets content to names, so the params octets are encoded from and decoded into that GeneralNames
 * list.
 */
using System;

using CSPLibNET;

namespace CSPLibNET
{
	public class AltNameExt:Extension
	{
		public GeneralNames names = new GeneralNames();
		public AltNameExt() : base() { content = names;}
		public override Object Clone() { return new AltNameExt(); }
		public static AltNameExt factory = new AltNameExt();
	}
}
