using CSPLibNET.quicklib2.asn.dsig;

namespace CSPLibNET.quicklib2.asn.remote
{
	/// <summary>
	/// Remote signing request
	/// 
	// SignatureRequest ::= SEQUENCE {
	//      RequestBase base,
	//      OctetString hash,
	//      ObjectToken signerAlg }
	/// </summary>
	public class SignatureRequest : RequestBase
	{
		public ObjectToken token; // reference to signing attributes
		public OctetString hash = new OctetString();
		public ObjectToken signerAlg = new ObjectToken();
		// optional: use alternative DSA parameters from request
		public int signerIndex; // optional: use signing key index from request

		public SignatureRequest() : base()
		{
			// Order fixes the encoding: hash then signerAlg after the base fields; token and
			// signerIndex are not encoded.
			this.add(hash).add(signerAlg);
			signerIndex = 0;
		}

		public SignatureRequest(byte[] _id) : this()
		{
			this.id.setValue(_id);
		}

		public override object Clone()
		{
			// Returns a new empty request; no id or field values are copied.
			return new SignatureRequest();
		}
	}
}
