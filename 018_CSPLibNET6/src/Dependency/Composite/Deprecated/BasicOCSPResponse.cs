namespace CSPLibNET
{
    /// <summary>
    /// OCSP BasicOCSPResponse structure. Builds OCSP responses.
    /// </summary>
    public class BasicOCSPResponse : Constructed
    {
        /// <summary>
        /// Basic OCSP included
        /// </summary>
        public Sequence basicOCSPResponse = new Sequence();
        
        /// <summary>
        /// tbsResponseData part
        /// </summary>
        public Sequence tbsResponseData = new Sequence();
        
        /// <summary>
        /// Response version
        /// </summary>
        public ShortInteger version = new ShortInteger();
        
        /// <summary>
        /// Different responderID variants
        /// </summary>
        public Choice responderID = new Choice();
        
        /// <summary>
        /// byName rnd
        /// </summary>
        public RDNSequence byName = new RDNSequence();
        
        /// <summary>
        /// byKey sequence
        /// </summary>
        public OctetString byKey = new OctetString();
        
        /// <summary>
        /// response production time
        /// </summary>
        public Time producedAt = new Time();
        
        /// <summary>
        /// responses sequence
        /// </summary>
        public Sequence responses = new Sequence();
        
        /// <summary>
        /// extensinon list
        /// </summary>
        public ObjectTokenList extensions = new ObjectTokenList();
        
        /// <summary>
        /// signature algorithm
        /// </summary>
        public ObjectToken signatureAlg = new ObjectToken();
        
        /// <summary>
        /// signature value
        /// </summary>
        public BitString signature = new BitString();
        
        /// <summary>
        /// supplied certificates
        /// </summary>
        public Sequence certs = new Sequence();

        public bool includeCert = true;
        public bool includeVersion = true;

        public Interface.IdentificationMode signerIdent = Interface.IdentificationMode.imByKeyId;

        /// <summary>
        /// Constructor
        /// </summary>
        public BasicOCSPResponse() : base()
        {
            @in(Codec.BER_UNIVERSAL | Codec.BER_OCTET_STRING);
            @add(basicOCSPResponse); // sequence
            basicOCSPResponse
                .add(tbsResponseData)
                .add(signatureAlg.NoParams())
                .add(signature)
                .add(EXPLICIT(0x80, certs.of(Certificate.factory).optional()))
                ;
            tbsResponseData
                .add(EXPLICIT(0x80, version.optional()).optional())
                .add(
                    responderID
                        .add(EXPLICIT(0x81, byName))
                        .add(EXPLICIT(0x82, byKey))
                )
                .add(producedAt)
                .add(responses.of(SingleResponse.factory))
                .add(EXPLICIT(0x81, extensions.optional()).optional())
            ;
            version.value = 1; // default value
        }
        
        #region data setting and getting
        /// <summary>
        /// Set response cache
        /// </summary>
        public void SetData(BasicOCSPResponseCache data)
        {
            basicOCSPResponse.DecodeByteArray(data.getValue());
        }
        
        /// <summary>
        /// Set response binary data
        /// </summary>
        public void SetData(byte[] data)
        {
            basicOCSPResponse.DecodeByteArray(data);
        }
        
        /// <summary>
        /// returns response as binary string
        /// </summary>
        public byte[] GetData()
        {
            return basicOCSPResponse.getEncoded();
        }
        #endregion
        
        #region signing
        /// <summary>
        /// Sign OCSP response with specified certificate/prkey.
        /// </summary>
        /// <param name="sk">private key</param>
        /// <param name="signer">certificate with the same key/key id</param>
        public void SetSignature(Interface.PrivateKeyInfo sk, Certificate signer)
        {
            certs.clear();
            
            if (signer != null) 
            {
                certs.add((Token)Codec.copy(signer));
            }
            
            if (signerIdent == Interface.IdentificationMode.imBySerialNumber && signer != null)
            {
                byName.CopyFrom(signer.subject);
                responderID.select(0);
            }
            else
            {
                byKey.value = sk.getPublicKeyId();
                responderID.select(1);
            }
            
            signatureAlg.CreateObject(signer != null ? signer.GetPublicKeyOID() : ((Interface.Signer)sk.getAlgObject()).getSignerOID());
            
            try
            {
                byte[] signedData = tbsResponseData.EncodeByteArray();

                signature.value = sk.EvalDataSign(signedData, signer != null ? signer.GetPublicKeyAlgorithm() : signatureAlg, null);
            }
            catch (System.Exception e)
            {
                throw new CryptoLibException(2042,
                                 "BasicOCSPResponse.SetSignature: " + e);
            }
        }
		
        /// <summary>
        /// Verify response signature
        /// </summary>
        /// <param name="signer">signer certificate or null if embedded</param>
        /// <returns>true if ok</returns>
        public bool VerifySignature(Certificate signer)
        {
            if (signer != null) return signer.pkinfo.VerifyDataSign(
                tbsResponseData.getEncoded(),
                signature.value, 
                signatureAlg,
                null);

            // find cerificate within sequence
            for (int i = 0; i < certs.count(); i++)
            {
                Certificate c = (Certificate)certs.at(i);
                if (c == null) continue;

                if (responderID.index == 0 && ! byName.EqualsTo(c.subject))
                    continue;
                if (responderID.index == 1 && ! Codec.Equals(byKey.value, c.getSubjectKeyId()))
                    continue;
                if (responderID.index == -1)
                    break;

                return c.pkinfo.VerifyDataSign(
                    tbsResponseData.getEncoded(),
                    signature.value, 
                    signatureAlg,
                    null);
            }

            throw new Interface.ENoInfo("BasicOCSPResponse.VerifySignature: can't find signer. ");
        }
        #endregion
        
        public static string getoid()
        {
            return CP.id_pkix_ocsp_basic;
        }
        
        public override object Clone()
        {
            return new BasicOCSPResponse();
        }
        
        /// <summary>
        /// Singleton for parser registration
        /// </summary>
        public static BasicOCSPResponse factory = new BasicOCSPResponse();
    }
}
