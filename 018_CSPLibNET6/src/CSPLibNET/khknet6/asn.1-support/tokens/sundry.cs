/*
 * A constructed token set up with 49 (0x31, the ASN.1 SET identifier) through @in.
 */
using System;

namespace CSPLibNET
{
public class Set : Constructed
{
	public Set() : base() { @in(49); }
	public override Object Clone() { return new Set(); }
}
}
