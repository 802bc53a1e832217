/*
 * Describes a policy entry as a sequence of an object identifier and an optional qualifier of any
 * type; the second constructor presets the identifier.
 */
namespace CSPLibNET
{
public class PolicyInformation : Sequence
{
	public ObjectIdentifier oid = new ObjectIdentifier();
	public AnyToken qualifier = new AnyToken();
	public PolicyInformation()
	{
		add(oid).add(qualifier.optional());
	}

	public PolicyInformation(string _oid) : this()
	{
		oid.value = _oid;
	}

	public override object Clone()
	{
		return new PolicyInformation();
	}

	public static PolicyInformation factory = new PolicyInformation();
}
}
