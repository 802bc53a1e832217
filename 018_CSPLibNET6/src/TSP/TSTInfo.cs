/*
 * Time-stamp token info carried as CMS content. The constructor sets the content OID, points
 * content at contentseq, and lays out the version, policy, message imprint, serial, generation
 * time, and the optional accuracy, ordering, nonce, tagged TSA name and tagged extensions. New
 * instances start with version 1, ordering false and a fixed policy OID. The constructor is
 * internal, so code outside the assembly gets instances through factory or Clone, and both give
 * those defaults.
 */
using System;

namespace CSPLibNET
{
    public class TSTInfo : CMSContent
    {
        public static TSTInfo factory = new TSTInfo();

        public Sequence								contentseq = new Sequence();
        public ShortInteger						version = new ShortInteger();
        public ObjectIdentifier						                                    policy = new ObjectIdentifier();
        public MessageImprint	message = new MessageImprint();
        public UaSerialNumber	serialNumber = new UaSerialNumber();
        public Time			genTime = new Time(true);
        public Sequence			accuracy = new Sequence();
        public Boolean			ordering = new Boolean();
        public LongInteger		nonce = new LongInteger();
        public GeneralNames		tsa = new GeneralNames();
        public ObjectTokenList	extensions = new ObjectTokenList();

        internal TSTInfo(){
            oid = getoid();
            content = contentseq;
            contentseq.add(version).
            add(policy).
            add(message).
            add(serialNumber).
            add(genTime).
            add(accuracy.of(AnyToken.factory).optional()).
            add(ordering.optional()).
            add(nonce.optional()).
            add(Token.IMPLICIT(160, tsa.optional())).
            add(Token.IMPLICIT(161, extensions.of(Certificate.ExtensionToken).@in(49).optional()));
            policy.value = "1.2.804.2.1.1.1.1.2.3.1";
            version.value=1;
            ordering.value = false;
        }

        public override String getName(){
            return "TSTInfo";
        }

        public static String getoid() {
            return "1.2.840.113549.1.9.16.1.4";
        }

        public override object Clone() {
            return new TSTInfo();
        }
    }
}
