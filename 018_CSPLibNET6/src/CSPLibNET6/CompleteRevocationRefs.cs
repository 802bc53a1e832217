/*
 * Defines an attribute value whose s1 Sequence is set up with s1.of to take CrlOcspRef items,
 * under OID 1.2.840.113549.1.9.16.2.22. Clone returns a new, empty instance, not a copy of the
 * contents.
 */
namespace CSPLibNET
{
    // Chains of signing CRLs (complete-revocation-refs)
    /// <summary>
    /// Chains of signing CRLs (complete-revocation-refs)
    /// </summary>
    public class CompleteRevocationRefs : AttributeValues
    {
        public Sequence s1 = new Sequence();

        public CompleteRevocationRefs() : base()
        {
            add(s1);
            s1.of(new CrlOcspRef());
        }

        public static new string getoid()
        {
            return "1.2.840.113549.1.9.16.2.22";
        }

        public override object Clone()
        {
            CompleteRevocationRefs copy = new CompleteRevocationRefs();
            return copy;
        }
    }
}
