/*
 * Builds, signs and reads back a certificate signing request. The constructor wires the nested
 * structure once. requestInfo holds the version, subject, public key info and the attribute list
 * under the implicit tag 0xa0. The outer sequence holds requestInfo, the signature algorithm and
 * the signature bits. Import fills these fields from a UARequestInfo, SetSignature then signs the
 * encoded requestInfo, and toUARequestInfo maps a decoded request back to a UARequestInfo. The
 * extension list is the first element of the ExtensionReq attribute, which both getExtensions and
 * getSubjectKeyId read.
 */
using System;

namespace CSPLibNET
{
    public class PKCS10: Sequence
    {
    public Sequence requestInfo = new Sequence();
    public ShortInteger version = new ShortInteger();
    public RDNSequence subject = new RDNSequence();
    public PublicKeyInfo pkinfo = new PublicKeyInfo();
    public ObjectTokenList attributes = new ObjectTokenList();
    public ObjectToken signatureAlg = new ObjectToken();
    public BitString signature = new BitString();
    public PKCS10() {
// Import and SetSignature later change these same field objects in place, so the tree is assembled
// only here.
requestInfo.add(version).add(subject).add(pkinfo).add(Token.IMPLICIT(0xa0, attributes));
add(requestInfo);
add(signatureAlg);
add(signature);
}
    /// <summary>
    /// Resets the request and refills it from ri: version 0, an empty subject and attribute list,
    /// and pkinfo filled through CopyFrom unless newpkinfo is pkinfo itself. Call it before
    /// SetSignature, because the signature covers requestInfo as encoded at signing time.
    /// </summary>
    public void Import(UARequestInfo ri, PublicKeyInfo newpkinfo) {
        version.value = 0;
        subject.clear();
        attributes.clear();
        if (pkinfo != newpkinfo) {
            pkinfo.CopyFrom(newpkinfo);
        }
        // extensions stays null when attributes.put cannot create the ExtensionReq attribute. The
        // subject and extended key usage imports still run, with null, and every extension block
        // below is skipped.
        ObjectTokenList extensions = null;
        ExtensionReq extreq = (ExtensionReq)(attributes.put(ExtensionReq.getoid()));
        if (extreq != null)
        {
            extensions = new ObjectTokenList();
            // The new list becomes the ExtensionReq's first element, which is where getExtensions
            // looks for it.
            extreq.add(extensions);
        }
        Certificate.ImportSubjectInfo(ri.subject, subject, extensions);
        Certificate.ImportExtendedKeyUsage(ri.extKeyUsage, ri.extKeyUsageExt, extensions);
        if (extensions != null)
        {
            // Only the lowest byte of keyUsage is stored, so 0x186 becomes the one-byte value {
            // 0x86 }. A zero keyUsage adds no key usage extension.
            if (ri.keyUsage != 0)
            {
                KeyUsageExt keyUsageExt = (KeyUsageExt)(extensions.put(KeyUsageExt.getoid()));
                if (keyUsageExt != null)
                {
                    keyUsageExt.par.value = new byte[] { (byte)ri.keyUsage };
                }
            }
            // A qualified request gets a certificate policies extension holding this fixed policy
            // OID, marked critical.
            if (ri.qualified)
            {
                CertificatePoliciesExt policiesExt = (CertificatePoliciesExt)(extensions.put(CertificatePoliciesExt.getoid()));
                if (policiesExt != null)
                {
                    policiesExt.par.addOID("1.2.804.2.1.1.1.2.2");
                    policiesExt.critical.value = true;
                    policiesExt.critical.updated();
                }
            }
            // One QC statements extension collects up to three entries: the qualified OID, an EU
            // limit value built from ri's currency, amount and exponent, and a key-in-device OID
            // added when isKeyInDevice() returns true.
            if (ri.qualified || ri.limitValue || ri.keyInDevice)
            {
                QCStatementsExt qcstatements = (QCStatementsExt)(extensions.put(QCStatementsExt.getoid()));
                if (qcstatements != null)
                {
                    if (ri.qualified)
                    {
                        qcstatements.par.addOID("1.2.804.2.1.1.1.2.1");
                    }
                    if (ri.limitValue)
                    {
                        QcEuLimitValue qclimit = (QcEuLimitValue)(qcstatements.par.put(QcEuLimitValue.getoid()));
                        qclimit.currency.value = ri.currencyCode;
                        qclimit.amount.value = ri.amount;
                        qclimit.exponent.value = ri.exponent;
                    }
                    if (ri.isKeyInDevice())
                    {
                        qcstatements.par.addOID("0.4.0.1862.1.4");
                    }
                }
            }
            // The subject key identifier is derived from the key now in pkinfo, so pkinfo has to
            // be set above before this step.
            SubjectKeyIdentifierExt keyIdentifierExt = (SubjectKeyIdentifierExt)(extensions.put(SubjectKeyIdentifierExt.getoid()));
            if (keyIdentifierExt != null)
            {
                keyIdentifierExt.id.value = pkinfo.getKeyId();
            }
            // When requested, basic constraints mark the subject as a CA with path length 0 in a
            // critical extension. Each field gets updated() after its value, as in the policies
            // extension.
            if (ri.basicConstraints)
            {
                BasicConstraintsExt basicConstraints = (BasicConstraintsExt)(extensions.put(BasicConstraintsExt.getoid()));
                if (basicConstraints != null)
                {
                    basicConstraints.ca.value = true;
                    basicConstraints.pathLen.value = 0;
                    basicConstraints.critical.value = true;
                    basicConstraints.ca.updated();
                    basicConstraints.pathLen.updated();
                    basicConstraints.critical.updated();
                }
            }
        }
    }
    /// <summary>
    /// Signs the encoding of requestInfo and stores the result in signature. The algorithm OID
    /// comes from pkinfo.alg, not from privateKey. Any change to the request after this call leaves
    /// the stored signature out of date.
    /// </summary>
    public void SetSignature(Interface.PrivateKeyInfo privateKey)
    {
        byte[] bs = requestInfo.getEncoded();
        signatureAlg.CreateObject(pkinfo.alg.getSignerOID());
        byte[] sigval = privateKey.EvalDataSign(bs, signatureAlg, null);
        signature.value = sigval;
    }

    /// <summary>
    /// Maps the request into a new UARequestInfo. Subject, key identifier and algorithm fields are
    /// always filled. The key usage, qualified, limit value and basic constraints fields are
    /// assigned only when an extension list exists; otherwise they keep the values of a fresh
    /// UARequestInfo.
    /// </summary>
    public UARequestInfo toUARequestInfo()
    {
        UARequestInfo ri = new UARequestInfo();
        ObjectTokenList extensions = getExtensions();
        ri.subject = Certificate.ExportSubjectInfo(subject, extensions);
        ri.subjectKeyIdentifier = Codec.toHexString(getSubjectKeyId());
        ri.pkAlgOid = pkinfo.alg.getoid();
        String sigAlgOid = pkinfo.alg.getSignerOID();
        ri.pkAlg = CSP.OidToAlg(sigAlgOid);
        // extensions
        System.Collections.Generic.List<String> set = new System.Collections.Generic.List<String>();
        ri.extKeyUsage = Certificate.ExportExtendedKeyUsage(extensions, set);

        if (extensions != null)
        {
            ri.keyUsage = 0;

            KeyUsageExt keyUsageExt = (KeyUsageExt)(extensions.get(Codec.ExtOID(15)));
            if (keyUsageExt != null)
            {
                // Takes the first byte of the key usage value: { 0x86, 0x80 } gives 0x86, and an
                // empty value gives 0.
                ri.keyUsage = keyUsageExt.par.value.Length > 0 ? keyUsageExt.par.value[0] : 0;
            }
            ri.qualified = false;
            CertificatePoliciesExt policiesExt = (CertificatePoliciesExt)(extensions.get(CertificatePoliciesExt.getoid()));
            if (policiesExt != null)
            {
                if (policiesExt.par.hasOID("1.2.804.2.1.1.1.2.2"))
                {
                    ri.qualified = true;
                }
            }
            ri.limitValue = false;
            QCStatementsExt qcstatements = (QCStatementsExt)(extensions.get((QCStatementsExt.getoid())));
            if (qcstatements != null)
            {
                QcEuLimitValue qclimit = (QcEuLimitValue)(qcstatements.par.get((QcEuLimitValue.getoid())));
                if (qclimit != null)
                {
                    ri.currencyCode = qclimit.currency.value;
                    ri.amount = qclimit.amount.value;
                    ri.exponent = qclimit.exponent.value;
                    ri.limitValue = true;
                }
                // Either of the two OIDs marks the key as held in a device. keyInDevice is only
                // ever set to true here and is never reset.
                if (qcstatements.par.hasOID("0.4.0.1862.1.4") || qcstatements.par.hasOID("0.4.0.4"))
                {
                    ri.keyInDevice = true;
                }
            }
            ri.basicConstraints = false;
            BasicConstraintsExt basicConstraints = (BasicConstraintsExt)(extensions.get(Codec.ExtOID(19)));
            if (basicConstraints != null)
            {
                ri.basicConstraints = basicConstraints.ca.value;
            }
        }
        // An empty set yields null rather than an empty array.
        ri.extKeyUsageExt = set.Count > 0 ? set.ToArray() : null;
        return ri;
    }
    /// <summary>
    /// Returns the first element of the ExtensionReq attribute. Returns null when that attribute is
    /// missing or has no elements.
    /// </summary>
    internal ObjectTokenList getExtensions()
    {
        ObjectTokenList extensions = null;
        ExtensionReq extreq = (ExtensionReq)(attributes.get(ExtensionReq.getoid()));
        if (extreq != null)
        {
            if (extreq.count() > 0)
            {
                extensions = (ObjectTokenList)(extreq.at(0));
            }
        }
        return extensions;
    }
    /// <summary>
    /// Prefers the value from the subject key identifier extension and falls back to one computed
    /// from pkinfo, so a request without extensions still yields a key id.
    /// </summary>
    public byte[] getSubjectKeyId()
    {
        ObjectTokenList extensions = getExtensions();
        if (extensions != null)
        {
            SubjectKeyIdentifierExt keyIdentifierExt = (SubjectKeyIdentifierExt)(extensions.get(SubjectKeyIdentifierExt.getoid()));
            if (keyIdentifierExt != null)
            {
                return keyIdentifierExt.id.value;
            }
        }
        return pkinfo.getKeyId();
    }

}
}
