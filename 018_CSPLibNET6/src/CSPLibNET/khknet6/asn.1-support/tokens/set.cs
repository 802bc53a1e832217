/*
 * Holds an attribute's values as a set whose items follow a pattern token, AnyString by default.
 * Print and getvalues join the items with ";", and putvalue appends a PrintableString.
 */
using System;
using System.Text;

namespace CSPLibNET
{
public class AttributeValues : Set
{
	public static AnyString defaultAttributePattern = new AnyString();
	public AttributeValues(Token valuePattern) : base() {of(valuePattern);}
	protected internal AttributeValues() : base() {}
	public override Object Clone() { return new AttributeValues(pattern); }
	public override void Print(StringBuilder buf, String indent)
	{
		for (int i = 0; i < count()-1; i++) 
			{at(i).Print(buf, indent); buf.Append(";");}
		at(count()-1).Print(buf, indent);
	}
	public static AttributeValues factory = new AttributeValues(defaultAttributePattern);

	public String getvalues()
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < count()-1; i++) 
		{
			// The cast requires every item to be an AnyString; any other item throws
			// InvalidCastException.
			sb.Append(((AnyString) at(i)).value);
			sb.Append(";");
		}
		sb.Append(((AnyString) at(count()-1)).value);
		return sb.ToString();
	}
	public void putvalue(String v)
	{
		AnyString str = AnyString.newPrintableString();
		str.value = v;
		@add(str);
	}
}
}
