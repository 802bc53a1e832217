namespace CSPLibNET
{
	/// <summary>
	/// SubjectDirectoryAttributes ::= SEQUENCE SIZE (1..MAX) OF AttributeValues
	///
	/// AttributeValues ::= SEQUENCE {
	///     identifier Identifier,
	///     values Values}
	///
	/// Identifier ::= OBJECT IDENTIFIER
	///
	/// Values ::= SET SIZE (1..MAX) OF AttributeValue
	///
	/// AttributeValue ::= ANY
	/// </summary>
	public class SubjectDirectoryAttributesExt : Extension
	{
		internal ObjectTokenList par = new ObjectTokenList();

		public SubjectDirectoryAttributesExt() : base()
		{
			// Setting content makes the attribute list the encoded body of this extension.
			content = par;
		}

		public override object Clone()
		{
			return new SubjectDirectoryAttributesExt();
		}

		public new static string getoid()
		{
			return Codec.ExtOID(ExtensionCode.id_ce_subjectDirectoryAttributes);
		}

		/// <summary>
		/// Returns null when no attribute with this OID exists; only the first match (index 0) is
		/// read.
		/// </summary>
		public string get(string _oid)
		{
			AttributeValues attr = (AttributeValues)par.get(_oid, 0);
			if (attr == null)
			{
				return null;
			}
			return attr.getvalues();
		}

		/// <summary>
		/// A null value is ignored, so no empty attribute is created for it.
		/// </summary>
		public void put(string _oid, string s)
		{
			if (s != null)
			{
				((AttributeValues)par.put(_oid)).putvalue(s);
			}
		}

		new public static SubjectDirectoryAttributesExt factory = new SubjectDirectoryAttributesExt();
	}
}
