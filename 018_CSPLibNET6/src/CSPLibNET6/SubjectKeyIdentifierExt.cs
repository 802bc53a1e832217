/*
 * Defines the subject key identifier extension, whose content is a single octet string. The
 * constructor binds that string as the extension content, and Clone returns a new empty instance.
 */
namespace CSPLibNET
{
	/// <summary>
	/// SubjectKeyIdentifier ::= KeyIdentifier
	/// 
	/// KeyIdentifier ::= OCTET STRING
	/// 
	/// </summary>
	public class SubjectKeyIdentifierExt : Extension
	{
		internal OctetString id = new OctetString();

		public SubjectKeyIdentifierExt() : base()
		{
			content = id;
		}

		public override object Clone()
		{
			return new SubjectKeyIdentifierExt();
		}

		public new static string getoid()
		{
			return Codec.ExtOID(ExtensionCode.id_ce_subjectKeyIdentifier);
		}

		new public static SubjectKeyIdentifierExt factory = new SubjectKeyIdentifierExt();
	}
}
