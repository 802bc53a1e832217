/*
 * Holds a signature policy identifier attribute: an inner sequence of the policy OID followed by
 * an optional list of qualifiers. Clone gives a fresh empty instance, not a copy of decoded
 * values.
 */
using System;

namespace CSPLibNET
{
    public class SignaturePolicyIdentifier : AttributeValues
    {
        public Sequence 											s1 = new Sequence();
        public ObjectIdentifier										sigPolicyId = new ObjectIdentifier();
        public ObjectTokenList										sigPolicyQualifiers = new ObjectTokenList();

        public SignaturePolicyIdentifier(){
            add(s1);
            s1.add(sigPolicyId);
            s1.add(sigPolicyQualifiers.optional());
        }

        public static String getoid() {
            return "1.2.840.113549.1.9.16.2.15";
        }

        public override object Clone() {
            return new SignaturePolicyIdentifier();
        }
    }
}
