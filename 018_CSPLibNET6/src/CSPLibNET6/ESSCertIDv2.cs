using System;

namespace CSPLibNET
{
    // Certificate identification v2 (ESS-certificate-identifier)
    /// <summary>
    /// Certificate identification v2 (ESS-certificate-identifier)
    /// </summary>
    public class ESSCertIDv2 : Sequence
    {
        public ObjectToken hashAlgorithm = new ObjectToken();
        public OctetString certHash = new OctetString();
        //issuerSerial
        public Sequence issuerSerial = new Sequence();
        public GeneralNames issuer = new GeneralNames(); // on verifying
        public UaSerialNumber serialNumber = new UaSerialNumber();

        public ESSCertIDv2() : base()
        {
            add(hashAlgorithm.NoParams());
            add(certHash);
            // issuerSerial is optional and is encoded only after it is marked updated.
            add(issuerSerial.add(issuer).add(serialNumber).optional());
        }

        public override object Clone()
        {
            ESSCertIDv2 copy = new ESSCertIDv2();
            return copy;
        }

        internal ESSCertIDv2 SetCertificateHash(Certificate s, Interface.Hasher hasher)
        {
            try
            {
                hashAlgorithm.CreateObject(hasher.getHasherOID());
                // The digest covers the whole encoded certificate.
                certHash.value = hasher.EvalHash(s.EncodeByteArray());
                issuer.putDirectoryName(s.issuer);
                serialNumber.value = s.serialNumber.value;
            }
            catch (Exception e)
            {
                throw new CryptoLibException(2025, "Can't set ESSCertIDv2 CertificateHash: " + e);
            }
            return this;
        }

        /// <summary>
        /// Sets issuer and serial number from certificate and set
        /// certHash value as hash of encoded certificate, evaluated by
        /// the hasher of the certificate's signature algorithm.
        /// @return this.
        /// </summary>
        /// <param name="s"></param>
        internal ESSCertIDv2 SetCertificate(Certificate s)
        {
            // The hasher comes from the algorithm in the certificate's pkinfo. It must be a
            // Signer, otherwise code 2026 is thrown.
            if (s.pkinfo.alg.hasObject() && s.pkinfo.alg.getObject() is Interface.Signer)
            {
                try
                {
                    Interface.Hasher hasher = ((Interface.Signer)s.pkinfo.alg.getObject()).getHasher();
                    hashAlgorithm.CreateObject(hasher.getHasherOID());
                    certHash.value = hasher.EvalHash(s.EncodeByteArray());
                    issuer.putDirectoryName(s.issuer);
                    serialNumber.value = s.serialNumber.value;
                    // Marking issuerSerial as updated makes the optional issuer and serial part of
                    // the encoding.
                    issuerSerial.updated();
                }
                catch (Exception e)
                {
                    throw new CryptoLibException(2025, "Can't set ESSCertIDv2 Certificate: " + e);
                }
            }
            else
            {
                throw new CryptoLibException(2026, "Can't get signature algorithm from certificate");
            }
            return this;
        }

        /// <summary>
        /// Verify the objects equality. The certificate object is used as info source.
        /// Digests of HashAlgorithm from this object is compared with
        /// the encoded hashAlgorithm if it's Interface.Hasher and
        /// from the signature algorithm of the certificate, if the last is Interface.Signer.
        /// </summary>
        /// <param name="s"></param>
        /// <returns>true if this object is equal to value of the certificate or false otherwise.</returns>
        internal bool VerifyCertificate(Certificate s)
        {
            try
            {
                Codec objHA = hashAlgorithm.getObject();
                Codec objCA = s.pkinfo.alg.getObject();
                Interface.Hasher hasherHA = null;
                Interface.Signer signerCA = null;


                // If either side is not a Hasher or a Signer, the method returns false rather than
                // throwing.
                if (objHA is Interface.Hasher && objCA is Interface.Signer)
                {
                    hasherHA = (Interface.Hasher)objHA;
                    signerCA = (Interface.Signer)objCA;
                }
                if (hasherHA != null && signerCA != null)
                {
                    // Only the first directory name of issuer is compared with the certificate.
                    if (!CMSContent.Same(issuer.getDirectoryName(0), serialNumber.value, s))
                    {
                        return false;
                    }
                    else if (Codec.Equals(hashAlgorithm.getoid(), signerCA.getHasher().getHasherOID()))
                    {
                        // When both hash OIDs are equal, a digest match from either hasher is
                        // accepted.
                        return Codec.Equals(hasherHA.EvalHash(s.getEncoded()), certHash.value) ||
                          Codec.Equals(signerCA.getHasher().EvalHash(s.getEncoded()), certHash.value);
                    }
                    else
                    {
                        return Codec.Equals(hasherHA.EvalHash(s.getEncoded()), certHash.value);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception during the check is reported as code 2043.
                throw new CryptoLibException(2043, "Can't verify ESSCertIDv2 Certificate: " + e);
            }
            return false;
        }
    }
}
