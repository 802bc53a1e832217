namespace CSPLibNET
{
    // For CompleteRevocationRefs.
    // Both [0] and [1] are optional, but at least one of these fields must be present.
    public class CrlOcspRef : HeuristicChoice
    {
        // OCSPResponses has .s1 SEQ with ...
        public Sequence ocspListID = new Sequence();
        // CrlValidatedIDs has .s1 SEQ with ... 
        public Sequence crlListID = new Sequence();
        // CrlListID->s1
        public Sequence crls = new Sequence();
        // OcspListID->s1
        public Sequence ocspResponses = new Sequence();
        public ObjectToken otherRev = new ObjectToken();

        public Sequence obsolete = new Sequence();
        public Sequence actual = new Sequence();

        /// <summary>
        /// Two layouts are registered. In actual, explicit [0]/[1]/[2] wrap crlListID, ocspListID
        /// and otherRev. In obsolete, implicit tags sit directly on crls, ocspResponses and
        /// otherRev.
        /// </summary>
        public CrlOcspRef() : base()
        {
            // crls, ocspResponses and otherRev are shared by both layouts, so entries added
            // through addCrlId or addOcspId appear in whichever layout is selected.
            add(actual);
            add(obsolete);

            // by InternetDraft
            crls.of(new CrlValidatedID()).optional();
            ocspResponses.of(new OcspResponsesID()).optional();
            otherRev.optional();

            // obsolete
            obsolete.add(new ImplicitToken(0xA0, crls).optional());
            // 0xA1 = CONTEXT 0x80 | CONSTRUCTED 0x20 | 1, the constructed context tag [1].
            obsolete.add((new ImplicitToken(0xA1, ocspResponses)).optional());
            obsolete.add(new ImplicitToken(0xA2, otherRev).optional());

            // standard TS 101 733
            crlListID.add(crls).optional();
            ocspListID.add(ocspResponses).optional();

            // actual TS 101 733
            actual.add(new Explicit(0xA0, crlListID).optional());
            actual.add(new Explicit(0xA1, ocspListID).optional());
            actual.add(new Explicit(0xA2, otherRev).optional());

            // A new instance always starts with the actual layout selected.
            actualize();
        }


        /// <summary>
        /// Add OcspListId(OcspResponses)
        /// </summary>
        /// <param name="p"></param>
        internal void addOcspId(OcspResponsesID p)
        {
            ocspResponses.add(p);
            // The wrapper is marked as updated as well, since ocspResponses.add only touches the
            // inner list.
            ocspListID.updated();
        }

        /// <summary>
        /// Add CrlListId(CrlValidatedIDs)
        /// </summary>
        /// <param name="p"></param>
        internal void addCrlId(CrlValidatedID p)
        {
            crls.add(p);
            // The wrapper is marked as updated as well, since crls.add only touches the inner
            // list.
            crlListID.updated();
        }

        internal void actualize()
        {
            select(actual);
        }

        public override object Clone()
        {
            CrlOcspRef copy = new CrlOcspRef();
            return copy;
        }
    }
}
