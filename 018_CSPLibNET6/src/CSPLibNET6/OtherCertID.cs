using System;

namespace CSPLibNET
{
    // For CompleteCertificateRefs
    public class OtherCertID : Sequence
    {
        public OtherHash certHash = new OtherHash();
        public Sequence issuerSerial = new Sequence();
        public UaSerialNumber serialNumber = new UaSerialNumber();
        /// <summary>
        /// Index 0 takes the issuer as a bare RDNSequence. Index 1 takes it as GeneralNames.
        /// </summary>
        public HeuristicChoice choiceIssuer = new HeuristicChoice();
        // same as Certificate.issuer
        public GeneralNames generalIssuer = new GeneralNames();
        public RDNSequence issuer = new RDNSequence();

        public OtherCertID() : base()
        {
            add(certHash);
            // by PKISTANDARD!!!
            add(issuerSerial.add(choiceIssuer).add(serialNumber).optional());

            // OtherCertID.issuerSerial.issuer IS InternationalName
            // InternationalName IS GeneralNames
            // GeneralNames IS CHOICE { SEQ [RDN], ...}

            // in PKISTANDARD OtherCertID.issuerSerial.issuer IS GeneralNames
            // GeneralNames IS [directoryName SEQ { [ SET { ATTR {TYPE, VALUE} } ], ...},...}
            // in common CMS ETSI 102 823 OtherCertID.issuerSerial.issuer IS SEQ, what is get by [directoryName]

            // semantics same as Certificate.issuer
            choiceIssuer.add(issuer);  // by CMS_ETSI
            choiceIssuer.add(generalIssuer); // violate PKI standard a little
            // New instances encode the issuer in the bare RDNSequence form.
            actualize();
        }

        public override void DecodeBody(bytesource src)
        {
            base.DecodeBody(src);
            if (choiceIssuer.index == 1)
            {
                /* by standard A1 SEQ {A5 SEQ {c-seq} */
                RDNSequence dir = generalIssuer.getDirectoryName(0);
                if (dir != null)
                {
                    issuer.CopyFrom(dir);
                    actualize();
                }
                else
                {
                    // With no directoryName present, issuer is left empty and the choice stays on
                    // generalIssuer, so IsCertID cannot match the issuer.
                    issuer.clear();
                }
            }
        }

        public void actualize()
        {
            choiceIssuer.select(issuer);
        }

        public override object Clone()
        {
            OtherCertID copy = new OtherCertID();
            return copy;
        }

        /// <summary>
        /// Set ESSCertId by using certHash=sha256(cert) and issuerSerial as issuerAndSerialNumber of cert.
        /// </summary>
        /// <param name="cert">Certificate as CryptoCertificate instance.</param>
        public void setCertID(Certificate cert)
        {
            certHash.EvalHash(cert.EncodeByteArray());
            // issuer is cleared before CopyFrom so that no RDNs from an earlier certificate
            // remain.
            issuer.clear();
            issuer.CopyFrom(cert.issuer);
            serialNumber.setValue(cert.serialNumber.getValue());
            // Without this the optional issuerSerial is not encoded.
            issuerSerial.updated();
        }

        /// <summary>
        /// Set ESSCertId by using certHash=sha256(cert) and issuerSerial as issuerAndSerialNumber of cert.
        /// </summary>
        /// <param name="cert">Octets encoded certificate.</param>
        public void setCertID(byte[] cert)
        {
            Certificate ct = new Certificate();
            ct.DecodeByteArray(cert);
            setCertID(ct);
        }

        /// <summary>
        /// Compare to cert.
        /// </summary>
        /// <param name="cert">Certificate.</param>
        /// <returns>False if this differs from cert in field encoding, true otherwise.</returns>
        public bool IsCertID(Certificate cert)
        {
            // The hash is checked first. The issuer and serial are compared only when the digest
            // matches.
            if (!certHash.VerifyHash(cert.EncodeByteArray()))
            {
                return false;
            }
            else
            {
                RDNSequence certIssuer = issuer;
                if (certIssuer == null)
                {
                    return false;
                }
                else
                {
                    return CMSContent.Same(certIssuer, serialNumber.getValue(), cert);
                }
            }
        }

        /// <summary>
        /// Compare to cert^, where cert is decoded from octets.
        /// </summary>
        /// <param name="cert">Certificate.</param>
        /// <returns>False if this differs from cert in field encoding, true otherwise.</returns>
        public bool IsCertID(byte[] cert)
        {
            try
            {
                Certificate ct = new Certificate();
                ct.DecodeByteArray(cert);
                return IsCertID(ct);
            }
            catch (Exception)
            {
                // Decoding and comparison errors give false, so malformed input cannot be told
                // apart from a different certificate.
                return false;
            }
        }
    }
}
