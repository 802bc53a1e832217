/*
 * Builds its content as a sequence with OID 2.5.29.35. The key id sits under implicit tag 0x80,
 * and two optional parts are wrapped with 0x11F80|1 and 0x11F80|2.
 */
using System;

using CSPLibNET;

namespace CSPLibNET
{
	public class AuthorityKeyIdentifierExt:Extension
	{
		public Sequence par = new Sequence();
		public OctetString id = new OctetString();
		public AnyToken authorityCertIssuer = new AnyToken();
		public AnyToken authoritySerialNumber = new AnyToken();

		public AuthorityKeyIdentifierExt() : base() {
			content = par;
			par.@add(Token.IMPLICIT(0x80, id));// optional in 1988 spec
			par.@add(Token.IMPLICIT(0x11F80|1, authorityCertIssuer.optional()));
			par.@add(Token.IMPLICIT(0x11F80|2, authoritySerialNumber.optional()));// optional
		}
		public override Object Clone() { return new AuthorityKeyIdentifierExt(); }
		
		public static String getoid() { return ExtOID(35); }
		public static AuthorityKeyIdentifierExt factory = new AuthorityKeyIdentifierExt();
	}
}
