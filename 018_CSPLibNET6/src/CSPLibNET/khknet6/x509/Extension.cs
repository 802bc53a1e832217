using System;
using System.Text;

using CSPLibNET;

namespace CSPLibNET
{
/// <summary>
/// The extension value sits inside the params octet string; when content is set, it is what gets
/// decoded and encoded.
/// </summary>
public class Extension : Codec, CSPLibNET.Interface.StoreOid
{
	internal String oid = null;
	public const String Ext_Oid = Constants.CertificateExtensionOID;
	protected internal Token content = null;
	public Boolean critical = new Boolean();
	public OctetString @params = new OctetString();

	public Extension() : base() { this.critical.optional(); }
	public override Object Clone() { return new Extension(); }

	public override bytesource Decode(bytesource src)
	{
		// critical is decoded before params, the same order Encode writes them in.
		critical.Decode(src);
		bytesource deco = @params.Decode(src);
		if (content != null)
			return content.Decode(deco);
		return deco;
	}

	public override void Encode(bytesink buf)
	{
		critical.Encode(buf);
		// params is rebuilt from content on every encode, so a value set directly on params is
		// replaced.
		if (content != null)
			@params.value = content.EncodeByteArray();
		@params.Encode(buf);
	}

	/// <summary>
	/// Entry n-1 names id-ce n. Every entry ends with a space.
	/// </summary>
	internal static readonly String[] names = {
		// extension codes, according to RFC 2459 (1999-01)

		"authorityKeyIdentifier Deprecated, use (2 5 29 35) instead ", //	{ id-ce 1 },		pkix
		"keyAttributes Obsolete, use keyUsage/extKeyUsage instead ", //	{ id-ce 2 },		pkix
		"certificatePolicies Deprecated, use (2 5 29 32) instead ", //	{ id-ce 3 },		pkix
		"keyUsageRestriction Obsolete, use keyUsage/extKeyUsage instead", //	{ id-ce 4 },		pkix
		"policyMapping Deprecated, use (2 5 29 33) instead ", //	{ id-ce 5 },		pkix
		"subtreesConstraint Obsolete, use nameConstraints instead ", //	{ id-ce 6 },		pkix
		"subjectAltName Deprecated, use (2 5 29 17) instead ", //	{ id-ce 7 },		pkix
		"issuerAltName Deprecated, use (2 5 29 18) instead ", //	{ id-ce 8 },		pkix
		"subjectDirectoryAttributes ", //	{ id-ce 9 },		pkix
		"basicConstraints Deprecated, use (2 5 29 19) instead ", //	{ id-ce 10 },		pkix
		"nameConstraints Deprecated, use (2 5 29 30) instead ", //	{ id-ce 11 },		pkix
		"policyConstraints Deprecated, use (2 5 29 36) instead ", //	{ id-ce 12 },		pkix
		"basicConstraints Deprecated, use (2 5 29 19) instead ", //	{ id-ce 13 },		pkix

		"subjectKeyIdentifier ", //	{ id-ce 14 },		pkix
		"keyUsage ", //	{ id-ce 15 },		pkix
		"privateKeyUsagePeriod ", //	{ id-ce 16 },		pkix
		"subjectAltName ", //	{ id-ce 17 },		pkix
		"issuerAltName ", //	{ id-ce 18 },		pkix
		"basicConstraints ", //	{ id-ce 19 },		pkix
		"cRLNumber ", //	{ id-ce 20 },		pkix
		"cRLReason ", //	{ id-ce 21 },		pkix
		"expirationDate Deprecated, alternative OID uncertain ", //	{ id-ce 22 },		pkix
		"instructionCode ", //	{ id-ce 23 },		pkix
		"invalidityDate ", //	{ id-ce 24 },		pkix
		"cRLDistributionPoints Deprecated, use (2 5 29 31) instead ", //	{ id-ce 25 },		pkix
		"issuingDistributionPoint Deprecated, use (2 5 29 28) instead ", //	{ id-ce 26 },		pkix
		"deltaCRLIndicator ", //	{ id-ce 27 },		pkix
		"issuingDistributionPoint ", //	{ id-ce 28 },		pkix
		"certificateIssuer ", //	{ id-ce 29 },		pkix
		"nameConstraints ", //	{ id-ce 30 },		pkix
		"cRLDistributionPoints ", //	{ id-ce 31 },		pkix
		"certificatePolicies ", //	{ id-ce 32 },		pkix
		"policyMappings ", //	{ id-ce 33 },		pkix
		"policyConstraints Deprecated, use (2 5 29 36) instead ", //	{ id-ce 34 },		pkix
		"authorityKeyIdentifier ", //	{ id-ce 35 },		pkix
		"policyConstraints ", //	{ id-ce 36 },		pkix
		"extKeyUsage " //	{ id-ce 37 },		pkix

	};
	
	public virtual void setOID(String _oid) { oid = _oid; }
	public virtual String getOID() {return oid;}
	public virtual String getName()
	{
		if (oid.Substring(0, 7).Equals("2.5.29.") && oid.Length <= 10) {
			int n = StringToInt(oid.Substring(7));
			if (n > 0 && n <= names.Length)
				return names[n-1];
		}
		// Unknown or out-of-range numbers give "".
		return "";
	}
	public override void Print(StringBuilder buf, String indent)
	{
		buf.Append(getName());
		if (critical.isupdated()) 
			buf.Append(critical.value ? ", critical" : ", noncritical");
		buf.Append(", params:");
		if (content != null)
			content.Print(buf, indent);
		else
			@params.Print(buf, indent);
	}
	
	public static Extension factory = new Extension();
}
}
