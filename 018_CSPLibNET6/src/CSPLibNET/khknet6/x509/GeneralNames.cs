/*
 * Holds a sequence of GeneralName items. Getters fetch the skipcount-th item with a given tag
 * through @get, and putters append a new GeneralName. A missing item gives "" or null.
 */
using System;

using CSPLibNET;
using CSPLibNET.Interface;

namespace CSPLibNET
{
	public class GeneralNames : Sequence
	{
		public GeneralNames():base()
		{
			of(GeneralName.factory);
		}
		public override Object Clone() { return new GeneralNames(); }
		public String getvalue(int GeneralNameType, int skipcount)
		{
			// 0x10000 passes through unchanged; any other type becomes 0x80|type|0x11F00, so type
			// 4 gives 0x11F84, the value getDirectoryName uses.
			GeneralName sel = (GeneralName) @get(GeneralNameType==0x10000 ?
				0x10000 : (0x80 | GeneralNameType | 0x11F00),
				skipcount);
			if (sel != null)
				return sel.getString();
			return "";
		}

		public void putvalue(int GeneralNameType, String value)
		{
			GeneralName sel = new GeneralName();
			sel.setString(GeneralNameType, value);
			@add(sel);
		}
		
		public RDNSequence getDirectoryName(int skipcount)
		{
			GeneralName sel = (GeneralName) @get(0x11F84, skipcount);
			if (sel == null)
				return null;
			return sel.getDirectoryName();
		}

		public void putDirectoryName(RDNSequence name)
		{
			GeneralName sel = new GeneralName();
			sel.setDirectoryName(name);
			@add(sel);
		}
		
		public bytesource getOtherName(String oid)
		{
			// Items that fail with EDecode or ENoData are skipped, so the first readable match
			// wins, and null means none matched.
			for (int i = 0; i < count(); i++) {
				GeneralName e = (GeneralName) at(i);
				try {
					bytesource src = e.getOtherName(oid);
					if (src != null)
						return src;
				} catch (EDecode ex) {
				} catch (bytesource.ENoData ex) {
				}
			}
			return null;
		}

		internal void putOtherName(String oid, bytesink content)
		{
			@add(new GeneralName(oid, content));
		}
		
		public static GeneralNames factory = new GeneralNames();
	}
}
