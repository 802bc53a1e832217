/*
 * Models a certificate as a tree of ASN.1 tokens, and converts between that tree and the flat
 * UACertificateInfo and UASubjectInfo records. The constructor fixes the order in which the tree
 * is encoded and decoded. Import fills the fields for a new self-issued certificate, SetSignature
 * signs the encoded to-be-signed part with a private key, and VerifySignature checks that
 * signature against an issuer certificate. toUACertificateInfo goes the other way, reading names,
 * identifiers and known extensions, and paired static helpers map subject names and extended key
 * usages in both directions. SingleResponse lays out one entry of an OCSP response, and
 * BasicOCSPResponseCache holds encoded OCSP data and always emits it as a full OCSP response.
 */
using System;
using System.Collections.Generic;
using CSPLibNET.Interface;

namespace CSPLibNET
{
    /// <summary>
    /// An outer SEQUENCE of three parts: tbsCertificate, the outer signature algorithm and the
    /// signature bit string. The public fields are the live tokens inside that tree, so setting a
    /// field changes what gets encoded, and reading one after decoding gives the parsed value.
    /// </summary>
    public class Certificate : Sequence
    {
        /// <summary>
        /// Process-wide switch read only by ImportSubjectInfo. When true, identifiers go into
        /// subject name attributes with text prefixes; when false, they go into a subject directory
        /// attributes extension. Because it is static, changing it affects every caller.
        /// </summary>
        public static bool UseETSI_319_Locations = false;

        /// <summary>
        /// Shared element prototype for extension lists. Both Certificate and SingleResponse pass
        /// it to ObjectTokenList.of, so each decoded extension is created through
        /// Extension.factory.
        /// </summary>
        public static ObjectToken ExtensionToken = new ObjectToken(Extension.factory);

        public Sequence tbsCertificate = new Sequence();
        public Time notBefore = new Time(false);
        public Time notAfter = new Time(false);
        public ObjectTokenList extensions = new ObjectTokenList(); //1..*
        /// <summary>
        /// Filled by SetSignature or by decoding, and read by VerifySignature.
        /// </summary>
        internal BitString signature = new BitString();
        public RDNSequence subject = new RDNSequence();   //RDNSequence
        public RDNSequence issuer = new RDNSequence();    //RDNSequence
        public ShortInteger version = new ShortInteger();
        public UaSerialNumber serialNumber = new UaSerialNumber();
        public PublicKeyInfo pkinfo = new PublicKeyInfo();
        /// <summary>
        /// Sits in tbsCertificate at the algorithm identifier position. Import sets it from the
        /// subject key's signer OID, while SetSignature leaves it as it is and sets only
        /// signatureAlg.
        /// </summary>
        public ObjectToken issuerPublicKeyOID = new ObjectToken();
        /// <summary>
        /// Outer signature algorithm. SetSignature sets it from the private key's signer OID, and
        /// VerifySignature hands it to the issuer key.
        /// </summary>
        public ObjectToken signatureAlg = new ObjectToken(); //for Certificate, tbs.signature

        public Certificate()
        {
            // The order of add calls is the encoding order, so this chain must keep the
            // to-be-signed field sequence: version, serial, algorithm, issuer, validity, subject,
            // key info, extensions. Reordering it changes both the encoding and which field a
            // decoded element lands in.
            tbsCertificate.add(Token.EXPLICIT(0x80, version)) //[0] EXPLICIT Version DEFAULT v1 
            .add(serialNumber) //CertificateSerialNumber,
            .add(issuerPublicKeyOID.NoParams()) //AlgoritmIdentifier,
            .add(issuer) //Name,
            .add(new Sequence().    //Validity ::= SEQUENCE
                     add(notBefore)
                     .add(notAfter))
            .add(subject) //Name,
            .add(pkinfo) //SubjectPublicKeyInfo,
            .add(Token.EXPLICIT(0x83, extensions.of(ExtensionToken))); //[3] EXPLICIT Extensions OPTIONAL 

            // Signing and verification both encode tbsCertificate by itself. Only what sits inside
            // it is covered by the signature; the algorithm and signature added after it are not.
            add(tbsCertificate);
            add(signatureAlg.NoParams());
            add(signature);

        }


        /// <summary>
        /// Returns a new, empty Certificate with the same layout; the field values of this instance
        /// are not carried over.
        /// </summary>
        public override Object Clone()
        {
            return new Certificate();
        }

        /// <summary>
        /// Returns the signer OID held in the subject public key info; EvalDataHash uses it to pick
        /// the signer and its hash.
        /// </summary>
        public string GetPublicKeyOID()
        {
            return pkinfo.getSignerOID();
        }

        public ObjectToken GetPublicKeyAlgorithm()
        {
            return pkinfo.alg;
        }

        //return Subject Key Identifier extension value, or the public key id if no such extension
        public byte[] getSubjectKeyId()
        {
            // When there is no Subject Key Identifier extension, the key id computed from pkinfo
            // is returned instead, so callers get an id even for certificates without SKI.
            SubjectKeyIdentifierExt ski = (SubjectKeyIdentifierExt)extensions.get(SubjectKeyIdentifierExt.getoid());
            return ski == null ? pkinfo.getKeyId() : ski.id.value;
        }

        //return Authority Key Identifier extension value, or null if no such extension
        public byte[] getAuthorityKeyId()
        {
            AuthorityKeyIdentifierExt aki = (AuthorityKeyIdentifierExt)extensions.get(AuthorityKeyIdentifierExt.getoid());
            return aki == null ? null : aki.id.value;
        }

        /// <summary>
        /// Reuses the existing AKI extension when present and adds one otherwise, then overwrites
        /// its key id. The AKI sits inside tbsCertificate, so it must be changed before signing for
        /// the signature to cover it.
        /// </summary>
        public void setAuthorityKeyId(byte[] keyid)
        {

            AuthorityKeyIdentifierExt aki = (AuthorityKeyIdentifierExt)extensions.get(AuthorityKeyIdentifierExt.getoid());
            if (aki == null)//field doesn't exist
                aki = (AuthorityKeyIdentifierExt)extensions.put(AuthorityKeyIdentifierExt.getoid());
            aki.id.value = keyid;
        }


        /// <summary>
        /// Resolves a signer from the public key OID, checks that the parameters stored in
        /// pkinfo.alg fit it, and hashes the message with that signer's hasher. Throws code 2022
        /// when the parameters are rejected and 2027 when the OID does not resolve to a Signer.
        /// </summary>
        public virtual byte[] EvalDataHash(byte[] message)
        {
            var alg = new ObjectToken();
            alg.CreateObject(GetPublicKeyOID());
            if (alg.getObject() is Signer)
            {
                var sign = (Signer)alg.getObject();
                if (sign.ValidateParameters(pkinfo.alg.getObject()))
                    return sign.getHasher().EvalHash(message);
                throw new CryptoLibException(2022, "Certificate::EvalDataHash: invalid hash parameters");
            }
            throw new CryptoLibException(2027, "Certificate::EvalDataHash: unknown signature algorithm");

        }

        /// <summary>
        /// Verifies a signature over arbitrary data using this certificate's own public key and key
        /// algorithm.
        /// </summary>
        public virtual bool VerifyDataSign(byte[] message, byte[] sign)
        {
            return pkinfo.VerifyDataSign(message, sign, GetPublicKeyAlgorithm(), null);
        }

        /// <summary>
        /// The key identifier check runs only when both the issuer's SKI and this certificate's AKI
        /// are known. If either is null, only the cryptographic check decides. A mismatch throws
        /// code 2010, with both ids in hex, rather than returning false.
        /// </summary>
        public bool VerifySignature(Certificate issuer_cert)
        {
            byte[] keyid = issuer_cert.getSubjectKeyId();
            byte[] aki = getAuthorityKeyId();
            //check AKI in our cert an SKI on issuer cert
            if (keyid != null
                && aki != null
                && !Codec.Equals(keyid, aki))
                throw new CryptoLibException(2010, "Certificate.VerifySignature: improper issuer. Needs:" + Codec.toHexString(aki) + ", got:" + Codec.toHexString(keyid));

            // tbsCertificate is re-encoded from the current field values, so a certificate changed
            // after decoding is checked over its changed bytes. The issuer's public key verifies
            // it using the outer signatureAlg.
            return issuer_cert.pkinfo.VerifyDataSign(tbsCertificate.getEncoded(), signature.value, signatureAlg, null);
        }

        public void SetSignature(PrivateKeyInfo sk)
        {
            // The cast sits outside the try block. A key whose algorithm object is not a Signer
            // therefore throws here, without being wrapped in code 2042.
            signatureAlg.CreateObject(((Signer)sk.getAlgObject()).getSignerOID());

            try
            {
                // An AKI is rewritten only when one already exists and differs from the signing
                // key's id; a certificate without an AKI gets none added. This runs before
                // tbsCertificate is encoded, so the signature covers the updated AKI.
                byte[] aki = getAuthorityKeyId();
                if (aki != null && !Codec.Equals(aki, sk.getPublicKeyId()))
                    setAuthorityKeyId(sk.getPublicKeyId());

                signature.value = sk.EvalDataSign(tbsCertificate.getEncoded(), signatureAlg, null);
            }
            catch (Exception se)
            {
                // Any failure in the block, from the AKI update or from signing, is rethrown as
                // code 2042 carrying the original exception text.
                throw new CryptoLibException(2042, "Certificate.SetSignature: " + se);
            }

        }

        /// <summary>
        /// Copies 13 name attributes of the subject into a new UASubjectInfo; Country is not read
        /// here.
        /// </summary>
        public static UASubjectInfo getUASubjectInfo(RDNSequence subject)
        {
            UASubjectInfo si = new UASubjectInfo();
            si.setCommonName(subject.getvalue(Codec.NameOID(NameOIDType.CN))); //2.5.4.3
            si.setProvince(subject.getvalue(Codec.NameOID(NameOIDType.Province))); //2.5.4.8
            si.setLocality(subject.getvalue(Codec.NameOID(NameOIDType.Locality))); //2.5.4.7
            si.setPostalCode(subject.getvalue(Codec.NameOID(NameOIDType.PostalCode))); //2.5.4.17
            si.setAddress(subject.getvalue(Codec.NameOID(NameOIDType.StreetAddress))); //2.5.4.9
            si.setTel(subject.getvalue(Codec.NameOID(NameOIDType.TelephoneNumber))); // 2.5.4.20
            si.setQualifier(subject.getvalue(Codec.NameOID(NameOIDType.DnQualifier))); //2.5.4.46
            si.setTitle(subject.getvalue(Codec.NameOID(NameOIDType.Title))); //2.5.4.12
            si.setSurname(subject.getvalue(Codec.NameOID(NameOIDType.Surname))); //2.5.4.4
            si.setGivenName(subject.getvalue(Codec.NameOID(NameOIDType.GivenName))); //2.5.4.42
            si.setSerialNumber(subject.getvalue(Codec.NameOID(NameOIDType.SerialNumber))); //2.5.4.5
            si.setOrganizationName(subject.getvalue(Codec.NameOID(NameOIDType.Organization))); //2.5.4.10
            si.setOrganizationalUnitName(subject.getvalue(Codec.NameOID(NameOIDType.OrganizationUnit))); //2.5.4.11

            return si;
        }

        /// <summary>
        /// Writes the same 13 attributes back through setvalue. ImportSubjectInfo writes the same
        /// set with setnewvalue and also handles country, identifiers and email.
        /// </summary>
        public static void setUASubjectInfo(UASubjectInfo si, RDNSequence subject)
        {
            subject.setvalue(Codec.NameOID(NameOIDType.CN), si.commonName); //2.5.4.3
            subject.setvalue(Codec.NameOID(NameOIDType.Province), si.province); //2.5.4.8
            subject.setvalue(Codec.NameOID(NameOIDType.Locality), si.locality); //2.5.4.7
            subject.setvalue(Codec.NameOID(NameOIDType.PostalCode), si.postalCode); //2.5.4.17
            subject.setvalue(Codec.NameOID(NameOIDType.StreetAddress), si.address); //2.5.4.9
            subject.setvalue(Codec.NameOID(NameOIDType.TelephoneNumber), si.tel); // 2.5.4.20
            subject.setvalue(Codec.NameOID(NameOIDType.DnQualifier), si.qualifier); //2.5.4.46
            subject.setvalue(Codec.NameOID(NameOIDType.Title), si.title); //2.5.4.12
            subject.setvalue(Codec.NameOID(NameOIDType.Surname), si.surname); //2.5.4.4
            subject.setvalue(Codec.NameOID(NameOIDType.GivenName), si.givenName); //2.5.4.42
            subject.setvalue(Codec.NameOID(NameOIDType.SerialNumber), si.serialNumber); //2.5.4.5
            subject.setvalue(Codec.NameOID(NameOIDType.Organization), si.organizationName); //2.5.4.10
            subject.setvalue(Codec.NameOID(NameOIDType.OrganizationUnit), si.organizationalUnitName); //2.5.4.11
        }

        /// <summary>
        /// Writes a UASubjectInfo into a subject name and, when extensions is non-null, into
        /// extensions as well. With extensions null, only the name attributes and country are
        /// written; Import calls it that way.
        /// </summary>
        public static void ImportSubjectInfo(UASubjectInfo si, RDNSequence subject, ObjectTokenList extensions)
        {
            subject.setnewvalue(Codec.NameOID(NameOIDType.CN), si.commonName); //2.5.4.3
            subject.setnewvalue(Codec.NameOID(NameOIDType.Province), si.province); //2.5.4.8
            subject.setnewvalue(Codec.NameOID(NameOIDType.Locality), si.locality); //2.5.4.7            
            subject.setnewvalue(Codec.NameOID(NameOIDType.PostalCode), si.postalCode); //2.5.4.17
            subject.setnewvalue(Codec.NameOID(NameOIDType.StreetAddress), si.address); //2.5.4.9
            subject.setnewvalue(Codec.NameOID(NameOIDType.TelephoneNumber), si.tel); // 2.5.4.20
            subject.setnewvalue(Codec.NameOID(NameOIDType.DnQualifier), si.qualifier); //2.5.4.46
            subject.setnewvalue(Codec.NameOID(NameOIDType.Title), si.title); //2.5.4.12
            subject.setnewvalue(Codec.NameOID(NameOIDType.Surname), si.surname); //2.5.4.4
            subject.setnewvalue(Codec.NameOID(NameOIDType.GivenName), si.givenName); //2.5.4.42
            subject.setnewvalue(Codec.NameOID(NameOIDType.SerialNumber), si.serialNumber);
            subject.setnewvalue(Codec.NameOID(NameOIDType.Organization), si.organizationName); //2.5.4.10
            subject.setnewvalue(Codec.NameOID(NameOIDType.OrganizationUnit), si.organizationalUnitName); //2.5.4.11 


            // An empty Country falls back to UA, so the written subject always ends up with a
            // Country attribute.
            string codecountry = subject.getvalue(Codec.NameOID(NameOIDType.Country));
            if (codecountry.Length == 0)
                codecountry = "UA";
            subject.setnewvalue(Codec.NameOID(NameOIDType.Country), codecountry);


            if (extensions != null)
            {
                if (!Utils.stringEmpty(si.EDRPOU) || !Utils.stringEmpty(si.DRFO) || !Utils.stringEmpty(si.EDDRU))
                {
                    if (UseETSI_319_Locations)
                    {

                        if (!Utils.stringEmpty(si.EDRPOU))
                            subject.setnewvalue("2.5.4.97", "NTRUA-" + si.EDRPOU);

                        // The else below binds to the inner if. DRFO is used first, EDDRU only
                        // when DRFO is empty, and neither when serialNumber is already set.
                        if (Utils.stringEmpty(si.serialNumber))
                            if (!Utils.stringEmpty(si.DRFO))
                                subject.setnewvalue(Codec.NameOID(NameOIDType.SerialNumber), "TINUA-" + si.DRFO);
                            else if (!Utils.stringEmpty(si.EDDRU))
                                subject.setnewvalue(Codec.NameOID(NameOIDType.SerialNumber), "PNOUA-" + si.EDDRU);
                    }
                    else
                    {
                        // Each non-empty identifier is stored under its own attribute OID in the
                        // subject directory attributes extension; ExportSubjectInfo reads back the
                        // same three OIDs.
                        SubjectDirectoryAttributesExt sdareq = (SubjectDirectoryAttributesExt)extensions.put(SubjectDirectoryAttributesExt.getoid());
                        if (sdareq != null)
                        {
                            if (!Utils.stringEmpty(si.EDRPOU))
                                sdareq.put("1.2.804.2.1.1.1.11.1.4.2.1", si.EDRPOU);
                            if (!Utils.stringEmpty(si.DRFO))
                                sdareq.put("1.2.804.2.1.1.1.11.1.4.1.1", si.DRFO);
                            if (!Utils.stringEmpty(si.EDDRU))
                                sdareq.put("1.2.804.2.1.1.1.11.1.4.11.1", si.EDDRU);
                        }
                    }
                }
                // A non-empty email becomes an RFC name entry in SubjectAltName; an encoding error
                // there is rethrown as code 2006.
                if (!Utils.stringEmpty(si.email))
                {
                    AltNameExt altNExt = (AltNameExt)extensions.put(Codec.ExtOID(17)); //SubjectAltName   2.5.29.17
                    if (altNExt != null)
                    {
                        try
                        {
                            altNExt.names.putvalue(GeneralNameType.RfcName, si.email);
                        }
                        catch (EEncode e)
                        {
                            throw new CryptoLibException(2006, "ImportSubjectInfo error: " + e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the certificate from scratch. The three lists are cleared first, so names and
        /// extensions from an earlier decode or import do not mix with the new ones. The result is
        /// self-issued: the issuer copies the subject, and both key identifiers equal the subject
        /// key id.
        /// </summary>
        public void Import(UACertificateInfo ci, PublicKeyInfo pki)
        {          

            subject.clear();
            issuer.clear();
            extensions.clear();
            // Version value 2 encodes X.509 version 3, the version that allows the extensions
            // field.
            version.value = 2;


            //serial number
            byte[] serNum = Codec.fromHexString(ci.serialNumber);
            // A null or empty parsed serial is replaced by 8 random bytes.
            if (serNum == null || serNum.Length == 0)
                serialNumber.value = new Dstu4145Rng().NextBytes(8);
            else
                serialNumber.value = serNum;


            // The tbs algorithm identifier comes from the subject key itself, matching the
            // self-issued layout.
            issuerPublicKeyOID.oid.value = pki.getSignerOID();

            notBefore.setValue(ci.getValidAfter());
            notAfter.setValue(ci.getValidBefore());



            // Passing null extensions means identifiers and email in ci.subject are not written;
            // only the names and the country are.
            ImportSubjectInfo(ci.subject, subject, null);
            // The issuer is copied after the subject is filled, so the two names are identical.
            issuer.CopyFrom(subject);

            pkinfo.CopyFrom(pki);

            // The same key id goes into both SKI and AKI; a later SetSignature with a different
            // key replaces the AKI because it then differs. KeyUsage then gets a single byte: the
            // cast keeps only the low 8 bits of ci.keyUsage, so 0x1C0 is stored as 0xC0.
            byte[] keyid = pkinfo.getKeyId();
            ((SubjectKeyIdentifierExt)extensions.put(SubjectKeyIdentifierExt.getoid())).id.setBytes(keyid);
            ((AuthorityKeyIdentifierExt)extensions.put(AuthorityKeyIdentifierExt.getoid())).id.setBytes(keyid);

            ((KeyUsageExt)extensions.put(KeyUsageExt.getoid())).par.setBytes(new byte[] { (byte)ci.keyUsage });


        }

        /// <summary>
        /// Decodes a UTF8String token and returns its text. Decoding errors propagate as EDecode,
        /// which ExportSubjectInfo turns into code 2006.
        /// </summary>
        internal static string decodeUtf8String(bytesource encodedToken) //throws EDecode
        {
            AnyString AS = AnyString.newUTF8String();
            AS.Decode(encodedToken);
            return AS.value;
        }

        /// <summary>
        /// Builds a UASubjectInfo from a name, then extracts identifiers. Prefixed name attributes
        /// are read first; the directory attributes extension only fills identifiers still empty,
        /// so name attributes take precedence.
        /// </summary>
        public static UASubjectInfo ExportSubjectInfo(RDNSequence subject, ObjectTokenList extensions)
        {
            UASubjectInfo si = getUASubjectInfo(subject);

            string t = subject.getvalue("2.5.4.97");
            // The prefix may sit anywhere in the value, and the text after it is taken. Example:
            // NTRUA-123 gives EDRPOU 123.
            int offset = t.IndexOf("NTRUA-", 0);
            if (offset >= 0)
                si.EDRPOU = t.Substring(offset + "NTRUA-".Length);

            // TINUA- and TAXUA- both fill DRFO and are tried in that order; PNOUA- fills EDDRU
            // only when neither is present. si.serialNumber still keeps the full prefixed text
            // read by getUASubjectInfo.
            t = subject.getvalue(Codec.NameOID(NameOIDType.SerialNumber)); //2.5.4.5
            offset = t.IndexOf("TINUA-", 0);
            if (offset >= 0)
                si.DRFO = t.Substring(offset + "TINUA-".Length);
            else
            {
                offset = t.IndexOf("TAXUA-", 0);
                if (offset >= 0)
                    si.DRFO = t.Substring(offset + "TAXUA-".Length);
                else
                {
                    offset = t.IndexOf("PNOUA-", 0);
                    if (offset >= 0)
                        si.EDDRU = t.Substring(offset + "PNOUA-".Length);
                }
            }

            // Null extensions, as passed for the issuer name, skips both extension lookups.
            if (extensions != null)
            {
                SubjectDirectoryAttributesExt sdareq = (SubjectDirectoryAttributesExt)extensions.get(SubjectDirectoryAttributesExt.getoid()); //"2.5.29.9"
                if (sdareq != null)
                {
                    string temp;
                    if (Utils.stringEmpty(si.EDRPOU))
                    {
                        temp = sdareq.get("1.2.804.2.1.1.1.11.1.4.2.1");
                        if (!Utils.stringEmpty(temp))
                            si.EDRPOU = temp;
                    }
                    if (Utils.stringEmpty(si.DRFO))
                    {
                        temp = sdareq.get("1.2.804.2.1.1.1.11.1.4.1.1");
                        if (!Utils.stringEmpty(temp))
                            si.DRFO = temp;
                    }
                    if (Utils.stringEmpty(si.EDDRU))
                    {
                        temp = sdareq.get("1.2.804.2.1.1.1.11.1.4.11.1");
                        if (!Utils.stringEmpty(temp))
                            si.EDDRU = temp;
                    }
                }

                // The first RFC name becomes the email. When present, two otherName entries
                // replace the address and phone taken from the subject attributes. Decoding errors
                // become code 2006.
                AltNameExt altNExt = (AltNameExt)extensions.get(Codec.ExtOID(17) /* SubjectAltName   2.5.29.17 */);
                if (altNExt != null)
                {
                    try
                    {
                        si.email = altNExt.names.getvalue(GeneralNameType.RfcName, 0);
                        bytesource otherName = altNExt.names.getOtherName("1.3.6.1.4.1.19398.1.1.4.2");
                        if (otherName != null) //get eaddress
                            si.address = decodeUtf8String(otherName);
                        otherName = altNExt.names.getOtherName("1.3.6.1.4.1.19398.1.1.4.1");
                        if (otherName != null) //get phone
                            si.tel = decodeUtf8String(otherName);
                    }
                    catch (EDecode e)
                    {
                        throw new CryptoLibException(2006, "ExportSubjectInfo error: " + e);
                    }
                }
            }

            return si;
        }

        //returns Extended KeyUsage flags; unknown usages are added to extKeyUsageExt
        public static int ExportExtendedKeyUsage(ObjectTokenList extensions, List<String> extKeyUsageExt)
        {
            // Each known OID sets one bit, and any other OID is appended to extKeyUsageExt, which
            // must then be non-null. Example: OIDs 1.3.6.1.5.5.7.3.9 and 1.3.6.1.5.5.7.3.1 give
            // 0x02 | 0x08 = 0x0A. A repeated OID sets its bit only once.
            int extKeyUsage = 0;
            if (extensions != null)
            {
                ExtKeyUsageExt eku = (ExtKeyUsageExt)extensions.get(Codec.ExtOID(37) /* ExtKeyUsage   2.5.29.37 */);
                if (eku != null)
                    for (int i = 0; i < eku.par.count(); i++)
                    {
                        string s = eku.get(i).value;
                        if (s.Equals("1.3.6.1.5.5.7.3.9"))
                            extKeyUsage |= 0x02;
                        else if (s.Equals("1.3.6.1.5.5.7.3.8"))
                            extKeyUsage |= 0x04;
                        else if (s.Equals("1.3.6.1.5.5.7.3.1"))
                            extKeyUsage |= 0x08;
                        else if (s.Equals("1.3.6.1.5.5.7.3.2"))
                            extKeyUsage |= 0x10;
                        else if (s.Equals("1.3.6.1.5.5.7.3.3"))
                            extKeyUsage |= 0x20;
                        else if (s.Equals("1.3.6.1.5.5.7.3.4"))
                            extKeyUsage |= 0x40;
                        else if (s.Equals("2.5.29.37.0"))
                            extKeyUsage |= 0x200;
                        else if (s.Equals("1.2.804.2.1.1.1.3.9"))
                            extKeyUsage |= 0x40000;
                        else if (s.Equals("1.2.804.2.1.1.1.11.36865753.1"))
                            extKeyUsage |= 0x10000;
                        else if (s.Equals("1.2.804.2.1.1.1.11.36865753.2"))
                            extKeyUsage |= 0x20000;
                        else if (s.Equals("1.2.804.2.1.1.1.11.36865753.3"))
                            extKeyUsage |= 0x80000;
                        else if (s.Equals("1.2.804.2.1.1.1.11.36865753.4"))
                            extKeyUsage |= 0x100000;
                        else if (s.Equals("1.2.804.2.1.1.1.11.36865753.5"))
                            extKeyUsage |= 0x200000;
                        else if (s.Equals("1.2.804.2.1.1.1.11.36865753.6"))
                            extKeyUsage |= 0x400000;
                        else if (s.Equals("1.2.804.2.1.1.1.11.36865753.7"))
                            extKeyUsage |= 0x800000;
                        else if (s.Equals("1.2.804.2.1.1.1.11.36865753.8"))
                            extKeyUsage |= 0x1000000;
                        else if (s.Equals("1.2.804.2.1.1.1.11.36865753.9"))
                            extKeyUsage |= 0x2000000;
                        else if (s.Equals("1.2.804.2.1.1.1.11.36865753.10"))
                            extKeyUsage |= 0x4000000;
                        else if (s.Equals("1.2.804.2.1.1.1.11.36865753.11"))
                            extKeyUsage |= 0x8000000;
                        else
                            extKeyUsageExt.Add(s);
                    }
            }
            // Returns 0, and leaves the list unchanged, when extensions is null or has no extended
            // key usage extension.
            return extKeyUsage;
        }

        /// <summary>
        /// Inverse of ExportExtendedKeyUsage: each set bit adds its OID, then the extra strings are
        /// added as given. Nothing is added when both inputs are empty; otherwise extensions must
        /// be non-null. Bits with no OID listed here are ignored, so 0x0B adds the same two OIDs as
        /// 0x0A.
        /// </summary>
        public static void ImportExtendedKeyUsage(int extKeyUsage, string[] extKeyUsageExt, CSPLibNET.ObjectTokenList extensions)
        {
            if (extKeyUsage != 0 || (extKeyUsageExt != null && extKeyUsageExt.Length != 0))
            {
                ExtKeyUsageExt ekuext = (ExtKeyUsageExt)extensions.put(ExtKeyUsageExt.getoid()); //"2.5.29.37"
                if (ekuext != null)
                {
                    if ((extKeyUsage & 0x02) != 0)
                        ekuext.put("1.3.6.1.5.5.7.3.9");
                    if ((extKeyUsage & 0x04) != 0)
                        ekuext.put("1.3.6.1.5.5.7.3.8");
                    if ((extKeyUsage & 0x08) != 0)
                        ekuext.put("1.3.6.1.5.5.7.3.1");
                    if ((extKeyUsage & 0x10) != 0)
                        ekuext.put("1.3.6.1.5.5.7.3.2");
                    if ((extKeyUsage & 0x20) != 0)
                        ekuext.put("1.3.6.1.5.5.7.3.3");
                    if ((extKeyUsage & 0x40) != 0)
                        ekuext.put("1.3.6.1.5.5.7.3.4");
                    if ((extKeyUsage & 0x200) != 0)
                        ekuext.put("2.5.29.37.0");
                    if ((extKeyUsage & 0x40000) != 0)
                        ekuext.put("1.2.804.2.1.1.1.3.9");
                    if ((extKeyUsage & 0x10000) != 0)
                        ekuext.put("1.2.804.2.1.1.1.11.36865753.1");
                    if ((extKeyUsage & 0x20000) != 0)
                        ekuext.put("1.2.804.2.1.1.1.11.36865753.2");
                    if ((extKeyUsage & 0x80000) != 0)
                        ekuext.put("1.2.804.2.1.1.1.11.36865753.3");
                    if ((extKeyUsage & 0x100000) != 0)
                        ekuext.put("1.2.804.2.1.1.1.11.36865753.4");
                    if ((extKeyUsage & 0x200000) != 0)
                        ekuext.put("1.2.804.2.1.1.1.11.36865753.5");
                    if ((extKeyUsage & 0x400000) != 0)
                        ekuext.put("1.2.804.2.1.1.1.11.36865753.6");
                    if ((extKeyUsage & 0x800000) != 0)
                        ekuext.put("1.2.804.2.1.1.1.11.36865753.7");
                    if ((extKeyUsage & 0x1000000) != 0)
                        ekuext.put("1.2.804.2.1.1.1.11.36865753.8");
                    if ((extKeyUsage & 0x2000000) != 0)
                        ekuext.put("1.2.804.2.1.1.1.11.36865753.9");
                    if ((extKeyUsage & 0x4000000) != 0)
                        ekuext.put("1.2.804.2.1.1.1.11.36865753.10");
                    if ((extKeyUsage & 0x8000000) != 0)
                        ekuext.put("1.2.804.2.1.1.1.11.36865753.11");
                    if (extKeyUsageExt != null && extKeyUsageExt.Length != 0)
                        for (int i = 0; i < extKeyUsageExt.Length; i++)
                            ekuext.put(extKeyUsageExt[i]);
                }
            }
        }

        //@throws CryptoLibException
        public UACertificateInfo toUACertificateInfo()
        {
            // Flattens the decoded certificate into a UACertificateInfo. Decoding failures in the
            // extensions are rethrown as code 2006, with the extension named in the message.
            UACertificateInfo ci = new UACertificateInfo();


            ci.subject = ExportSubjectInfo(subject, extensions);
            ci.serialNumber = Codec.toHexString(serialNumber.value);
            // SKI falls back to the key id from pkinfo, while the AKI is null when the extension
            // is missing.
            ci.subjectKeyIdentifier = Codec.toHexString(getSubjectKeyId());
            ci.authorityKeyIdentifier = Codec.toHexString(getAuthorityKeyId());
            // The issuer name and id come from the issuer's CN and serial number attributes;
            // issuerName below holds the whole parsed issuer, read without extensions.
            ci.issuer = issuer.getvalue(Codec.NameOID(NameOIDType.CN));
            ci.issuerID = issuer.getvalue(Codec.NameOID(NameOIDType.SerialNumber));
            ci.validAfter = notBefore.getTime();
            ci.validBefore = notAfter.getTime();

            ci.pkAlgOid = pkinfo.alg.getoid();
            ci.pkAlg = CSP.OidToAlg(pkinfo.alg.getSignerOID());
            ci.issuerName = ExportSubjectInfo(issuer, null);

            List<String> strExtKeyUsage = new List<String>();
            ci.extKeyUsage = ExportExtendedKeyUsage(extensions, strExtKeyUsage);
            // An empty list becomes null rather than an empty array.
            ci.extKeyUsageExt = strExtKeyUsage.Count > 0 ? strExtKeyUsage.ToArray() : null;

            ci.keyUsage = 0;
            KeyUsageExt keyusage = (KeyUsageExt)extensions.get(Codec.ExtOID(15)); //KeyUsage
            // Only the first byte of the key usage bits is read, so bits in later bytes are
            // dropped; an empty bit string gives 0.
            if (keyusage != null)
                ci.keyUsage = keyusage.par.value.Length == 0 ? 0 : Utils.byteToInt(keyusage.par.value[0]);

            // Reports the CA flag, and stays false when the extension is missing.
            ci.basicConstraints = false;
            BasicConstraintsExt bascon = (BasicConstraintsExt)extensions.get(Codec.ExtOID(19) /* BasicConstraints   2.5.29.19 */);
            if (bascon != null)
                ci.basicConstraints = bascon.ca.value;

            try
            {
                // Distribution point names are joined with ; into one string.
                FreshestCRLExt crlddp = (FreshestCRLExt)extensions.get(Codec.ExtOID(46)); //CRL_DD_PointsOID  2.5.29.46
                if (crlddp != null)
                    ci.crlDeltaDistributionPoints = crlddp.getFullNames(";");
            }
            catch (EDecode e)
            {
                throw new CryptoLibException(2006, "Certificate. Error decode CRLDistributionPointsExt: " + e);
            }
            try
            {
                CRLDistributionPointsExt crldp = (CRLDistributionPointsExt)extensions.get(Codec.ExtOID(31)); //CRLDistributionPointsExt   2.5.29.31
                if (crldp != null)
                    ci.crlDistributionPoints = crldp.getFullNames(";");
            }
            catch (EDecode e)
            {
                throw new CryptoLibException(2006, "Certificate. Error decode CRLDistributionPointsExt: " + e);
            }
            try
            {
                // The access fields are reset to null first, and only the first name (index 0) for
                // each access method is kept.
                ci.accessCaRepository = null;
                ci.accessTimeStamping = null;
                InfoAccessExt aia = (InfoAccessExt)extensions.get("1.3.6.1.5.5.7.1.11");//SubjectInfoAccessOID
                if (aia != null)
                {
                    GeneralName gname = aia.get("1.3.6.1.5.5.7.48.5", 0);
                    if (gname != null)
                        ci.accessCaRepository = gname.getString();

                    gname = aia.get("1.3.6.1.5.5.7.48.3", 0);
                    if (gname != null)
                        ci.accessTimeStamping = gname.getString();
                }
            }
            catch (EDecode e)
            {
                throw new CryptoLibException(2006, "Certificate. Error decode SubjectInfoAccessOID: " + e);
            }

            try
            {
                ci.accessOCSP = null;
                ci.accessCaIssuers = null;
                InfoAccessExt aia = (InfoAccessExt)extensions.get("1.3.6.1.5.5.7.1.1");//AuthorityInfoAccessOID
                if (aia != null)
                {
                    GeneralName gname = aia.get("1.3.6.1.5.5.7.48.1", 0);
                    if (gname != null)
                        ci.accessOCSP = gname.getString();

                    gname = aia.get("1.3.6.1.5.5.7.48.2", 0);
                    if (gname != null)
                        ci.accessCaIssuers = gname.getString();
                }
            }
            catch (EDecode e)
            {
                throw new CryptoLibException(2006, "Certificate. Error decode AuthorityInfoAccessOID: " + e);
            }



            // Set only by the presence of one policy OID; other policies leave it false.
            ci.qualified = false;
            CertificatePoliciesExt disc = (CertificatePoliciesExt)extensions.get(CertificatePoliciesExt.getoid()); //2.5.29.32
            if (disc != null)
                if (disc.par.hasOID("1.2.804.2.1.1.1.2.2"))
                    ci.qualified = true;

            // limitValue is true, and currency, amount and exponent are copied, only when a limit
            // value statement exists. keyInDevice is true when either of two statement OIDs is
            // present.
            ci.limitValue = false;
            ci.keyInDevice = false;
            QCStatementsExt qc = (QCStatementsExt)extensions.get(QCStatementsExt.getoid());
            if (qc != null)
            {
                QcEuLimitValue qcLimit = (QcEuLimitValue)qc.par.get(QcEuLimitValue.getoid());
                if (qcLimit != null)
                {
                    ci.currencyCode = qcLimit.currency.value;
                    ci.amount = qcLimit.amount.value;
                    ci.exponent = qcLimit.exponent.value;
                    ci.limitValue = true;
                }

                if (qc.par.hasOID("0.4.0.1862.1.4") || qc.par.hasOID("0.4.0.4"))
                    ci.keyInDevice = true;
            }

            return ci;
        }


        /// <summary>
        /// Static instance created when the type loads; its Clone gives new empty certificates.
        /// </summary>
        public static Certificate factory = new Certificate();
    }


    /// <summary>
    /// One OCSP single response: the certificate id, a status chosen from three tagged
    /// alternatives, thisUpdate, then an optional nextUpdate and optional extensions.
    /// </summary>
    public class SingleResponse : Sequence
    {
        //CertStatus
        public CertificateId certID = new CertificateId();
        public Choice certStatus = new Choice();
        public Null statusGood = new Null();
        public RevokedInfo statusRevoked = new RevokedInfo();
        public AnyToken statusUnknown = new AnyToken();
        //CertStatus;
        public Time thisUpdate = new Time(true);
        public Time nextUpdate = new Time(true);
        public ObjectTokenList extensions = new ObjectTokenList();


        public SingleResponse()
        {


            add(certID);

            // Only one alternative is present in any encoding. The tags given here decide which
            // field a decoded status lands in, so changing them changes which alternative matches.
            add(certStatus
             .add(Token.IMPLICIT(0x11F80, statusGood))
             .add(Token.IMPLICIT(0xA1, statusRevoked))
             .add(Token.IMPLICIT(0x1DF82, statusUnknown)));

            add(thisUpdate);
            // Both trailing fields are optional, so a response without them still decodes. The
            // extensions use the same element prototype as certificates.
            add(Token.EXPLICIT(0x80, nextUpdate.optional()));
            add(Token.EXPLICIT(0x81, extensions.of(Certificate.ExtensionToken).optional()));
        }

        /// <summary>
        /// Returns a new empty SingleResponse; field values are not carried over.
        /// </summary>
        public override Object Clone()
        {
            return new SingleResponse();
        }

        public static SingleResponse factory = new SingleResponse();
    }

    //BasicOCSPResponseToken := BasicOCSPResponse
    public class BasicOCSPResponseCache : AnyToken
    {
        public BasicOCSPResponseCache()
        {
            // 0x30 is the DER SEQUENCE tag. The token holds the raw encoded content without
            // parsing its fields.
            initialize(0x30);
        }

        /// <summary>
        /// Takes the encoded form of a BasicOCSPResponse; when GetData returns null, the token
        /// stays empty.
        /// </summary>
        public BasicOCSPResponseCache(BasicOCSPResponse bresp)
        {
            initialize(0x30);
            byte[] encoded = bresp.GetData();
            if (encoded != null)
                DecodeByteArray(encoded);
        }

        /// <summary>
        /// Copy constructor used by Clone; the copying itself is delegated to the AnyToken base
        /// constructor.
        /// </summary>
        protected internal BasicOCSPResponseCache(BasicOCSPResponseCache a)
            : base(a)
        {
        }

        /// <summary>
        /// Content whose first byte is 0x0A is treated as a full OCSP response; null or empty
        /// content counts as basic.
        /// </summary>
        protected internal bool isFullResponse() //throws ECoderException ,EDecode
        {
            return value != null && value.Length > 0 && value[0] == 0x0A;
        }

        /// <summary>
        /// A full response is encoded as held, and a basic one is wrapped in a new OCSPResponse, so
        /// the output is a full OCSP response in both cases.
        /// </summary>
        public void EncodeOCSPResponse(bytesink sink)
        {
            if (isFullResponse()) //full OCSP response, not basic
                Encode(sink);
            else
            {
                var oresp = new OCSPResponse();
                oresp.setBasicOCSPResponseData(EncodeByteArray());
                oresp.Encode(sink);
            }
        }

        public byte[] getEncodedOCSPResponse()
        {
            // Encodes into a fresh sink and returns its bytes.
            bytesink snk = new bytesink();
            EncodeOCSPResponse(snk);
            return snk.getBytes();
        }

        /// <summary>
        /// Unlike Certificate and SingleResponse, this Clone passes this instance to the copy
        /// constructor.
        /// </summary>
        public override Object Clone()
        {
            return new BasicOCSPResponseCache(this);
        }
    }
}
