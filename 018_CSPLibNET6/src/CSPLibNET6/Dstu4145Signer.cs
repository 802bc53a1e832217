using System;

namespace CSPLibNET
{
    /// <summary>
    /// Format-specific class, based on <see cref="Sequence"/> for DSTU 4145-2002 signatures.
    /// 
    /// Class export strings with blank-separated content \e &lt;signerFormatOS, OID, EC params&gt;
    /// - signerFormatOS is "DSTU","BigEndian"
    /// - OID is DSTU 4145 signature algorithm OID, by default: "UKR.DATAPROT.5.11.INTERNET-DSTU4145SIGN"
    /// - EC parameters, are encoded as \e ECParameters
    /// 
    /// ECParameters :=
    ///   '1' NamedCurve
    ///   '2' Cb m f a b SEQ {Fb0 .. Fbm} n BP
    /// 
    /// Where:
    /// - NamedCurve is OID of EC parameters
    ///   OID is given as relative to ".PARAM" section of signature OID.
    /// - The number before point is odd.
    /// - Some OIDs are containing ".1.1" section after ".2" (see \ref isDstu4145oid())
    /// - Cb - order of base group
    /// - m, f, a, b as defined at \cite SouthEast2
    /// - BP base EC point
    /// - SEQ {Fb0 .. Fbm} defines base group polynomial. Maybe SEQ {i} or SEQ {i,j} - three or five polynom.
    /// 
    /// </summary>
    public class Dstu4145Signer : Sequence, Interface.Signer, Interface.AsymmetricKeyGenerator, Interface.StoreOid, Interface.StoreDKE
    {
        /// <summary>
        /// This flag is passed to Codec.reverse for parB, parBP and public keys, and makes getOID
        /// append DSTU_FORMAT_SUFFIX. Change it only through ConvertToFormat so the stored arrays
        /// follow.
        /// </summary>
        protected internal bool dstuformat = true;

        protected internal HashType hashType;
        /// <summary>
        /// DSTU4145 object
        /// </summary>
        public Choice curveNamedOrCommon = new Choice();
        public ObjectIdentifier namedCurve = new ObjectIdentifier();
        public Sequence ECBinary = new Sequence();
        public ShortInteger version = new ShortInteger();
        public ShortInteger parA = new ShortInteger();
        public ShortInteger parM = new ShortInteger();
        public OctetString parB = new OctetString();
        public LongInteger parN = new LongInteger();
        public Choice bpChoice = new Choice();

        public OctetString parBP = new OctetString();
        public Sequence binaryField = new Sequence();
        public Choice poly3or5 = new Choice();
        public ShortInteger trinomial = new ShortInteger();
        public Sequence pentanomial = new Sequence();
        public ShortInteger polyk = new ShortInteger();
        public ShortInteger polyj = new ShortInteger();
        public ShortInteger polyi = new ShortInteger();

        /// <summary>
        /// Worked example: DSTU4145OID + ".1.1" = "1.2.804.2.1.1.1.1.3.1.1.1.1", which is
        /// DSTU4145OID_DSTU.
        /// </summary>
        public static readonly string DSTU_FORMAT_SUFFIX = ".1.1";

        /// <summary>
        /// Base OID of DSTU4145 signature algorithm named parameters, preceding paramsid.
        /// </summary>
		public static readonly string DSTU4145OID = "1.2.804.2.1.1.1.1.3.1.1";

        /// <summary>
        /// Base OID of DSTU based parameters
        /// </summary>
        public static readonly string DSTU4145OID_DSTU = "1.2.804.2.1.1.1.1.3.1.1.1.1";

        /// <summary>
        /// Base OID of DSTU4145 signature with kupina256 algorithm named parameters, preceding paramsid.
        /// </summary>
		public static readonly string DSTU4145_7564_256OID = "1.2.804.2.1.1.1.1.3.6.1.1";

        /// <summary>
        /// Base OID of DSTU4145 signature with kupina256 algorithm named parameters, preceding paramsid.
        /// </summary>
		public static readonly string DSTU4145_7564_256OID_DSTU = "1.2.804.2.1.1.1.1.3.6.1.1.1.1";

        /// <summary>
        /// Base OID of DSTU4145 signature algorithm
        /// </summary>
        public static readonly string DSTU4145_OID_BASE = "1.2.804.2.1.1.1.1.3.";
        /// <summary>
        /// Base OID of DSTU4145 signature algorithm
        /// </summary>
        public static readonly string DSTU4145_7564_OID_BASE = "1.2.804.2.1.1.1.1.3.6.";

        /// <summary>
        /// DSTU 4145 signature with DSTU standard OID values
        /// </summary>
        static public Dstu4145Signer dstuFactory = new Dstu4145Signer(HashType.WithGost34311, true);

        /// <summary>
        /// DSTU 4145 signature with little endian OID values
        /// </summary>
        static public Dstu4145Signer bigEndianFactory = new Dstu4145Signer(HashType.WithGost34311, false);

        /// <summary>
        /// kupina256 hash signature with DSTU standard OID values
        /// </summary>
        static public Dstu4145Signer dstuKupina256Factory = new Dstu4145Signer(HashType.WithDstu7564_256, true);

        /// <summary>
        /// kupina256 hash signature with little endian OID values
        /// </summary>
        static public Dstu4145Signer bigEndianKupina256Factory = new Dstu4145Signer(HashType.WithDstu7564_256, false);

        /// <summary>
        /// Default factory variable
        /// </summary>
        static public Dstu4145Signer factory = dstuFactory;

        /// <summary>
        /// Hash type abstraction
        /// </summary>
        public enum HashType
        {
            WithGost34311,
            WithDstu7564_256
        };

        public Dstu4145Signer(HashType hashType, bool _dstuformat) : base()
        {
            dstuformat = _dstuformat;
            // Layout: CHOICE { namedCurve OID, ECBinary SEQ { [0] version opt, SEQ { m, CHOICE {
            // k, SEQ { k, j, i } } }, a, b, n, CHOICE { BP, NULL } } }. curveNamedOrCommon index 0
            // means a named curve and index 1 means explicit parameters.
            add
            (curveNamedOrCommon
              .add(namedCurve)
              .add(ECBinary
                .add(Token.EXPLICIT(128, version.optional()))
                .add(binaryField
                  .add(parM)
                  .add(poly3or5
                    .add(trinomial)
                    .add(pentanomial
                      .add(polyk)
                      .add(polyj)
                      .add(polyi))
                    .optional()
                    )
                 )
                .add(parA)
                .add(parB)
                .add(parN)
                .add(bpChoice
                  .add(parBP)
                  .add(new Null())
                )
              )
            );
            this.hashType = hashType;
            // Only these two values set hasher_ and signerOid_. A new HashType needs its own case,
            // or hasherObject() below is added as null.
            switch (this.hashType)
            {
                case HashType.WithGost34311:
                    hasher_ = new Gost34311Hasher();
                    signerOid_ = DSTU4145OID;
                    break;
                case HashType.WithDstu7564_256:
                    hasher_ = new Dstu7564Hash256();
                    signerOid_ = DSTU4145_7564_256OID;
                    break;
            }
            // hasher_ is cast to Token, so every hasher assigned above must derive from Token.
            add(hasherObject());
            // The whole parameter sequence may be absent in an encoding.
            optional();
        }

        public static new bool isDstu(string oid)
        {
            // Only these four base OIDs match. An OID with a ".2.<id>" curve arc appended does
            // not.
            return Codec.Equals(oid, DSTU4145OID) || Codec.Equals(oid, DSTU4145OID_DSTU) || Codec.Equals(oid, DSTU4145_7564_256OID) || Codec.Equals(oid, DSTU4145_7564_256OID_DSTU);
        }

        protected internal Interface.Hasher hasher_;

        public Token hasherObject()
        {
            return (Token)hasher_;
        }

        public byte[] getDKE()
        {
            // A DKE exists only when the hasher implements StoreDKE. Otherwise get returns null
            // and set does nothing.
            if (hasherObject() is Interface.StoreDKE)
            {
                return ((Interface.StoreDKE)hasherObject()).getDKE();
            }
            return null;
        }

        public void setDKE(byte[] dke)
        {
            if (hasherObject() is Interface.StoreDKE)
            {
                ((Interface.StoreDKE)hasherObject()).setDKE(dke);
            }
        }

        public void ConvertToFormat(bool newDstuFormat)
        {
            if (dstuformat != newDstuFormat)
            {
                // Only explicit parameters hold format-dependent byte arrays. A named curve only
                // flips the flag.
                if (curveNamedOrCommon.index == 1)
                {
                    // The arrays are reversed in place. The inequality check above keeps a
                    // repeated call from undoing the reversal.
                    Codec.reverseArray(parB.value);
                    Codec.reverseArray(parBP.value);
                }
                dstuformat = newDstuFormat;
            }
        }

        /// <summary>
        /// Modifying OID of scanned signer's parameters with respect if it in DSTU or little-endian format.
        /// </summary>
        /// <param name="_oid">Value of object id is ignored in this implementation.</param>
        public virtual void setOID(string _oid)
        {
        }

        protected internal string signerOid_;

        /// <summary>
        /// Returns signer OID i.e. SIGNER_OID
        /// </summary>
        /// <returns>signer OID</returns>
        public virtual string getOID()
        {
            if (!dstuformat)
                return signerOid_;
            else
                return signerOid_ + DSTU_FORMAT_SUFFIX;
        }

        public override object Clone()
        {
            Dstu4145Signer copy = new Dstu4145Signer(hashType, dstuformat);
            return copy;
        }

        /// <summary>
        /// Validate object ASN1 "imported class"
        /// </summary>
        /// <param name="params">Packed signed (dstu4145) object</param>
        /// <returns>true if object  is DSTU4145 signed object with same content.</returns>
        public virtual bool ValidateParameters(Codec @params)
        {
            if (@params is Dstu4145Signer)
            {
                // If no curve is chosen yet, this object adopts the format and content of params
                // and accepts them. Otherwise format and content must both match.
                if (curveNamedOrCommon.index < 0)
                {
                    dstuformat = ((Dstu4145Signer)@params).dstuformat;
                    CopyFrom(@params);
                    return true;
                }
                else
                {
                    return dstuformat == ((Dstu4145Signer)@params).dstuformat &&
                        EqualsTo(@params);
                }
            }
            else
            {
                return false;
            }
        }

        public virtual void DropParameters()
        {
            optional();
        }

        /// <summary>
        /// Signs message. Private key is set by setPrivateKey().
        /// Based on template method pattern.
        /// 
        /// @see signInternal()
        /// @return hasher.hash() || sign 
        /// </summary>
        /// <param name="message">Message to sign</param>
        /// <param name="exthasher">External hasher for processing message</param>
        /// <param name="privateKey">Private key</param>
        /// <returns>Value of DSTU4145 signature</returns>
        public virtual byte[] EvalDataSign(byte[] message, Interface.Hasher exthasher, byte[] privateKey)
        {
            return EvalSign(getHasher().EvalHash(message), privateKey);
        }

        /// <summary>
        /// Validate signature using message and public key.
        /// Based on template method pattern.
        /// 
        /// @see validateInternal() 
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="exthasher">External hasher for processing message</param>
        /// <param name="sign">Signature to validate</param>
        /// <param name="publicKey">Public key</param>
        /// <returns>True if signature and message are valid, false otherwise</returns>
        public virtual bool VerifyDataSign(byte[] message, Interface.Hasher exthasher, byte[] sign, byte[] publicKey)
        {
            return VerifySign(getHasher().EvalHash(message), sign, publicKey);
        }


        /// <summary>
        /// Class for transforming PublicKey in little-endian'ed form to dstu form.
        /// 
        /// @see DSTU 4145
        /// </summary>
        internal class PublicKey : OctetString
        {
            private readonly Dstu4145Signer outerInstance;

            public bool rev;

            /// <summary>
            /// By default the key follows the signer's format.
            /// </summary>
            public PublicKey(Dstu4145Signer outerInstance) : this(outerInstance, outerInstance.dstuformat)
            {
            }

            public PublicKey(Dstu4145Signer outerInstance, bool _dstuformat)
            {
                this.outerInstance = outerInstance;
                rev = _dstuformat;
            }

            public byte[] decode(byte[] encodedValue)
            {
                DecodeByteArray(encodedValue);
                // The OCTET STRING is parsed first, then its bytes are reversed when rev is set.
                // encode applies the same steps in the opposite order.
                return Codec.reverse(value, rev);
            }

            public byte[] encode(byte[] rawValue)
            {
                value = Codec.reverse(rawValue, rev);
                return EncodeByteArray();
            }
        }

        virtual public string getSignerOID()
        {
            return signerOid_;
        }

        virtual public Interface.Hasher getHasher()
        {
            return hasher_;
        }

        protected internal virtual Dstu4145 getCryptoContext()
        {
            Dstu4145 cryptoCtx = null;

            // With no curve chosen there is nothing to build a context from, so this fails with
            // code 2048.
            if (!curveNamedOrCommon.isupdated())
            {
                throw new CryptoLibException(2048, "Dstu4145Signer.getCryptoContext: no parameters available");
            }
            try
            {
                if (curveNamedOrCommon.index == 0)
                {
                    // The parameter id is the last OID arc. For example, init(6) under DSTU4145OID
                    // gives "1.2.804.2.1.1.1.1.3.1.1.2.6", which is read back as 6.
                    cryptoCtx = new Dstu4145(new Dstu4145Params((int)namedCurve.getValues().getLastElement()));
                }
                else
                {
                    BinaryBuffer rb = new BinaryBuffer(Codec.reverse(parB.value, dstuformat));
                    if (poly3or5.index == 0)
                    {
                        // A trinomial passes only k and zeroes j and i.
                        cryptoCtx = new Dstu4145(parM.value, trinomial.value, 0, 0, parA.value, rb);
                    }
                    else
                    {
                        cryptoCtx = new Dstu4145(parM.value, polyk.value, polyj.value,
                          polyi.value, parA.value, rb);
                    }
                    cryptoCtx.setN(new BinaryBuffer(parN.value));
                    // BP is stored compressed and in the current format, so it is reversed as
                    // needed before decompressPoint.
                    cryptoCtx.setBP(cryptoCtx.decompressPoint(
                      new BinaryBuffer(Codec.reverse(parBP.value, dstuformat))));
                }
                return cryptoCtx;
            }
            catch (Exception fail)
            {
                // Any failure while building the context, including bad parameters, is reported as
                // code 2048.
                throw new CryptoLibException(2048, "Dstu4145Signer.getCryptoContext: " + fail);
            }
        }

        /// <summary>
        /// Private signature predicate.
        /// 
        /// @see DSTU 4145 3.2.4
        /// @invariant DSTU4145Signer.signatureFormat is initialized
        /// </summary>
        /// <param name="hash">Message hash value</param>
        /// <param name="privateKey">Private key</param>
        /// <returns>Value of signature for given message hash value or privateKey. null if failed.</returns>
        public virtual byte[] EvalSign(byte[] hash, byte[] privateKey)
        {
            // Called outside the try, so a parameter error keeps code 2048 instead of being
            // rewrapped as 2042.
            Dstu4145 cryptoCtx = getCryptoContext();
            try
            {
                byte[] signValue = cryptoCtx.calcSignature(hash,
                    new BinaryBuffer(privateKey));
                return new Signature(this).encode(signValue);
            }
            catch (Exception fail)
            {
                throw new CryptoLibException(2042, "Dstu4145Signer.EvalSign: " + fail);
            }
        }

        /// <summary>
        /// Validate internal implementation
        /// </summary>
        /// <param name="hash">Hashed version of message</param>
        /// <param name="sign">DSTU4145 signature</param>
        /// <param name="publicKey">Public key</param>
        /// <returns>True if signature is valid for message</returns>
        public virtual bool VerifySign(byte[] hash, byte[] sign, byte[] publicKey)
        {
            Dstu4145 cryptoCtx = getCryptoContext();
            try
            {
                // Key bytes follow the signer's format, while Signature always passes false, so
                // signature bytes are never reversed.
                byte[] kComp = new PublicKey(this).decode(publicKey);
                byte[] s = new Signature(this).decode(sign);

                return cryptoCtx.checkSignature(hash,
                    cryptoCtx.decompressPoint(new BinaryBuffer(kComp)), s);
            }
            catch (Exception fail)
            {
                throw new CryptoLibException(2043, "Dstu4145Signer.VerifySign: " + fail);
            }
        }

        internal class Signature : PublicKey
        {
            private readonly Dstu4145Signer outerInstance;

            /// <summary>
            /// rev is always false here, whatever the signer's format.
            /// </summary>
            internal Signature(Dstu4145Signer outerInstance) : base(outerInstance, false)
            {
                this.outerInstance = outerInstance;
            }
        }

        /// <summary>
        /// Verifies is keypair related.
        /// </summary>
        /// <param name="privateKey">Private key to verify.</param>
        /// <param name="publicKey">Public key to verify.</param>
        /// <returns></returns>
        public virtual bool VerifyKeyPair(byte[] privateKey, byte[] publicKey)
        {
            Dstu4145 cryptoCtx = getCryptoContext();

            try
            {
                // The private key is checked by recomputing Q from it and comparing it with the
                // decompressed stored public key.
                ECPointBB QA = cryptoCtx.calcPublicKey(new BinaryBuffer(privateKey));
                byte[] publicKeyDecoded = new PublicKey(this).decode(publicKey);

                return cryptoCtx.decompressPoint(new BinaryBuffer(publicKeyDecoded))
                    .Equals(QA);

            }
            catch (Exception fail)
            {
                throw new CryptoLibException(2003, "Dstu4145Signer.VerifyKeyPair: " + fail);
            }
        }

        public virtual Interface.KeyPair GenerateKeyPair(byte[] enthropy)
        {
            Dstu4145 context = getCryptoContext();
            try
            {
                // The entropy is hashed with this signer's hasher before it reaches initRNG.
                context.initRNG(null, null, null, hasher_.EvalHash(enthropy));

                BinaryBuffer privateKey = context.genSecretKey();
                BinaryBuffer publicKey = context.compressPoint(context.calcPublicKey(privateKey));

                // The public key is stored compressed and, like other keys, encoded in the
                // signer's format.
                return new Interface.KeyPair(context.toByteArray(privateKey), new PublicKey(this).encode(context.toByteArray(publicKey)));
            }
            catch (Exception fail)
            {
                throw new CryptoLibException(2003, "Dstu4145Signer.GenerateKeyPair: " + fail);
            }
        }

        public static byte[] encodeStdAlgorithm(int paramsid, byte[] dke, string dstuOid)
        {
            ObjectToken ot = new ObjectToken();
            // The object type comes from dstuOid. Anything other than a Dstu4145Signer is
            // rejected.
            Codec obj = ot.CreateObject(dstuOid);

            if (obj is Dstu4145Signer)
            {
                Dstu4145Signer signer = (Dstu4145Signer)obj;
                // init selects the named curve before the DKE is set, and the token encoding then
                // includes both.
                signer.init(paramsid);
                signer.setDKE(dke);
                return ot.getEncoded();
            }
            throw new CryptoLibException("can't create DSTU4145signer object");
        }


        /// <summary>
        /// Evaluate DSTU 4145 based shared secret.
        /// </summary>
        /// <param name="privateKey">Privat key</param>
        /// <param name="publicKey">Public key</param>
        /// <returns>Shared secret = H(x * P2)</returns>
        public virtual byte[] EvalSharedSecret(byte[] publicKey, byte[] privateKey, int kf)
        {
            Dstu4145 context = getCryptoContext();
            try
            {
                // Note that publicKey comes first in the parameter list. Only EDecode is wrapped
                // as code 2006; other exceptions pass through unchanged.
                byte[] P2 = new PublicKey(this).decode(publicKey);
                return context.ECDHCalculateSharedSecret(new BinaryBuffer(privateKey),
                    context.decompressPoint(new BinaryBuffer(P2)), kf);
            }
            catch (EDecode wrongPublicKey)
            {
                throw new CryptoLibException(2006, "Dstu4145Signer.EvalSharedSecret: WrongPublicKey " + wrongPublicKey);
            }
        }

        /// <summary>
        /// Initializes DSTU 4145-2002 signer. Used prior to write.
        /// </summary>
        /// <param name="paramsid">Parameter set id</param>
        public void init(int paramsid)
        {
            curveNamedOrCommon.select(namedCurve);
            // Worked example: paramsid 6 with DSTU4145OID gives "1.2.804.2.1.1.1.1.3.1.1.2.6".
            // signerOid_ never carries DSTU_FORMAT_SUFFIX.
            namedCurve.value = signerOid_ + ".2." + Codec.IntToString(paramsid);
            // This marks the sequence as set, so the otherwise optional parameters are encoded.
            updated();
        }
    }
}
