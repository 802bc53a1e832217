/*
 * Builds the revocation-values attribute as a choice between two layouts of the same three
 * optional lists: CRLs, cached OCSP responses and other values. Both layouts share the same list
 * objects, so whichever layout is selected, the data lives in crlVals, ocspVals and otherRevVals.
 */
using System;

namespace CSPLibNET
{
    public class RevocationValues : AttributeValues {
        public HeuristicChoice 		choice = new HeuristicChoice();
        public Sequence s1 = new Sequence();
        public Sequence	crlVals = new Sequence();
        public Sequence ocspVals = new Sequence();
        public ObjectTokenList		otherRevVals = new ObjectTokenList();
        internal Sequence 			obsolete = new Sequence();
        internal Sequence 			actual = new Sequence();

        public RevocationValues(){
            add(choice);
            choice.add(actual);
            choice.add(obsolete);

            crlVals.of(new CertificateList()).optional();
            ocspVals.of(new BasicOCSPResponseCache()).optional();
            otherRevVals.optional();

            obsolete.
            add(new ImplicitToken(160, crlVals).optional()).
            add(new ImplicitToken(161, ocspVals).optional()).
            add(new ImplicitToken(162, otherRevVals).optional());
            actual.
            add(new Explicit(160, crlVals).optional()).
            add(new Explicit(161, ocspVals).optional()).
            add(new Explicit(162, otherRevVals).optional());
            // New instances start with the explicitly tagged layout selected. The implicitly
            // tagged layout stays in the choice as the other alternative.
            actualize();
        }
        internal void actualize() {
            choice.select(actual);
        }

        public static String getoid() {
            return "1.2.840.113549.1.9.16.2.24";
        }

        /// <summary>
        /// Returns a fresh instance, not a copy of decoded values.
        /// </summary>
        public override object Clone() {
            return new RevocationValues();
        }
    }
}
