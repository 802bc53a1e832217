/*
 * Keeps an access-information extension as a list of OID-keyed entries. put builds an entry for an
 * access-method OID and fills its GeneralName with a text location, and get looks entries up by
 * OID.
 */
using System;

namespace CSPLibNET
{
	/**
	 * Extension InfoAccess.
	 */

	public class InfoAccessExt: Extension
	{
		/**
		 * Sequence components.
		 */
		public ObjectTokenList par = new ObjectTokenList();
		/**
		 * Constructor.
		 */
		public InfoAccessExt()
		{
			content = par;
		}

		/**
		 * Cloner.
		 */
		public override System.Object Clone()
		{
			return new InfoAccessExt();
		}

		/**
		 * Put GeneralName element.
		 */
		public void put(string _oid, int GeneralNameType, string location)
		{
			ObjectToken ot = new ObjectToken();
			var generalName = (GeneralName)ot.CreateObject(_oid);
			// A null result means the OID yields no object, so nothing is added and EEncode is
			// thrown.
			if (generalName != null)
			{
				// Types other than rfc822Name, dNSName or uRI make setString mark the name
				// incorrect with a null value, yet the entry is still added.
				generalName.setString(GeneralNameType, location);
				par.add(ot);
				return;
			}
			throw new EEncode("InfoAccess.put: wrong AccessMethod oid:" + _oid);
		}
		/**
		 * Get element by OID or return NULL if any.
		 */
		public GeneralName get(string _oid, int skipcount)
		{
			return (GeneralName)par.get(_oid, skipcount);
		}
		/**
		 * Prototype.
		 */
		public static InfoAccessExt factory = new InfoAccessExt();
	}
}
