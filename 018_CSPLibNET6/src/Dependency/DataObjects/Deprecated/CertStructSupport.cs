/*
 * Handles OID-tagged ASN.1 objects. ObjectToken encodes a SEQUENCE of an OID followed by an
 * optional parameters object, and ObjectTokenList is a sequence of such tokens that can be
 * searched by OID. When a token is decoded, or when CreateObject is called, the OID is looked up
 * in a static registry of prototype codecs, the prototype is cloned, and the clone becomes the
 * token's object; unknown OIDs fall back to a default prototype. The registry is filled once by
 * the initializer of regerrors, and CreateObject refuses to run if that sum is nonzero.
 */
using System.Text;
using System.Collections.Generic;

namespace CSPLibNET
{
    /// <summary>
    /// Object tokens, placed in container list
    /// </summary>
    public class ObjectTokenList : Sequence
    {
        public ObjectTokenList() : base()
        {
            // ObjectToken.factory is given as the item prototype, so the casts to ObjectToken in
            // findObject expect every item to be one.
            of(ObjectToken.factory);
        }
        
        public override object Clone()
        {
            return new ObjectTokenList();
        }
        
        /// <summary>
        /// Search object oid, move to found object.
        /// <param name="skipcount">Skip just first instances of oid</param>
        /// </summary>
        internal ObjectToken findObject(string _oid, int skipcount)
        {
            // This is a linear scan in list order; null items are skipped and OIDs are compared as
            // exact strings.
            for (int i = 0; i < count(); i++)
            {
                ObjectToken ot = (ObjectToken)at(i);
                
                if (ot != null && ot.oid.value.Equals(_oid))
                {
                    // skipcount is tested before it is decremented. With skipcount 1, the first
                    // match turns it to 0 and is passed over, and the second match is returned. A
                    // negative skipcount never reaches 0, so nothing is found.
                    if (skipcount-- == 0) return ot;
                }
            }
            // null means fewer than skipcount + 1 tokens with this OID exist.
            return null;
        }
        
        /// <summary>
        /// Get found object
        /// </summary>
        public Codec get(string _oid)
        {
            return get(_oid, 0);
        }
        
        /// <summary>
        /// Get found object, throw away the first 'skipcount' firing
        /// </summary>
        public Codec get(string _oid, int skipcount)
        {
            ObjectToken ot = findObject(_oid, skipcount);
            // A found token can still have no object, for example one added by addOID. A null
            // result therefore does not prove the OID is absent; hasOID answers that.
            if (ot != null) return ot.@object;
            return null;
        }
        
        /// <summary>
        /// create object according to object ID
        /// </summary>
        public Codec put(string _oid)
        {
            // put always appends, even when the OID is already listed, so repeated calls create
            // duplicates that get(_oid, n) tells apart.
            ObjectToken ot = new ObjectToken();
            add(ot);
            // The returned object is the registry clone held by the new token, so filling it in
            // fills the list entry.
            return ot.CreateObject(_oid);
        }
        
        /// <summary>
        /// Checks if objectlist contains object
        /// </summary>
        public bool hasOID(string _oid)
        {
            // This checks only that a token is present; that token may have no object.
            return (findObject(_oid, 0) != null);
        }
        
        /// <summary>
        /// Add extension or doesn't if listed.
        /// </summary>
        public void addOID(string _oid)
        {
            // The new token has a null object, so on encoding it writes only the OID.
            if (! hasOID(_oid)) add(new ObjectToken(_oid, null));
        }
		
        public static ObjectTokenList factory = new ObjectTokenList();
    }

    /// <summary>
    /// Tagged object with complete coded content
    /// oid, []params
    /// </summary>
    public class ObjectToken : Token
    {
        /// <summary>
        /// object oid name
        /// </summary>
        protected internal ObjectIdentifier oid = new ObjectIdentifier();
         
        /// <summary>
        /// parameters object
        /// </summary>
        protected internal Codec @object;
        
        /// <summary>
        /// default object
        /// </summary>
        protected internal Codec defaultObject;
        
        /// <summary>
        /// flag if parameters are exported
        /// </summary>
        protected internal bool exportParams = true;
        
        /// <summary>
        /// returns true if object can export parameters, 
        /// and vice versa
        /// </summary>
        public bool canExportParams()
        {
            return exportParams;
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        public ObjectToken() : base()
        {
            flags |= 8;
            @in(Codec.BER_CONSTRUCTED | Codec.BER_SEQUENCE);
            // OIDs not found in the registry get a clone of UnknownObject.factory as their object.
            defaultObject = UnknownObject.factory;
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_defaultObject">Object to create if not know specified</param>
        public ObjectToken(Codec _defaultObject) : base()
        {
            flags |= 8;
            @in(Codec.BER_CONSTRUCTED | Codec.BER_SEQUENCE);
            // This codec is cloned for any OID the registry does not know; it is not stored as the
            // object itself.
            defaultObject = _defaultObject;
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_oid">oid content</param>
        /// <param name="_object">parameters content</param>
        public ObjectToken(string _oid, Codec _object) : base()
        {
            flags |= 8;
            @in(Codec.BER_CONSTRUCTED | Codec.BER_SEQUENCE);
            defaultObject = UnknownObject.factory;
            // setObject keeps _object as given, without cloning it.
            setObject(_oid, _object);
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="o">source object</param>
        public ObjectToken(ObjectToken o) : this(o.defaultObject)
        {
            // If the source has an object, a fresh registry clone is created for the same OID and
            // filled by CopyFrom, so the copy does not share the source's object. If it has none,
            // only the OID string is copied.
            if (o.@object != null)
                CreateObject(o.getoid()).CopyFrom(o.getObject());
            else 
                oid.value = o.oid.value;
            
            // The export flag is copied last, since CreateObject does not touch it.
            exportParams = o.canExportParams();
        }
        
        /// <summary>
        /// Set NO parameters
        /// </summary>
        public ObjectToken NoParams()
        {
            // Encoding then writes only the OID. If such a token is decoded without parameters,
            // DecodeBody still creates an empty object for the OID.
            exportParams = false;
            return this;
        }
        
        public override object Clone()
        {
            // This returns a blank token with the UnknownObject default; the OID, object, custom
            // default and export flag are not copied.
            return new ObjectToken();
        }
        
        /// <summary>
        /// get token oid value
        /// </summary>
        public string getoid()
        {
            return this.oid.value;
        }
        
        public override void DecodeBody(bytesource src)
        {
            // The OID is decoded first, and any previous object is dropped before the parameters
            // are looked at.
            oid.Decode(src);
            @object = null;

            // Any bytes left are the parameters. An object is built from the registry for the
            // decoded OID and decodes them, and exportParams becomes true, so they are written
            // back on encoding even if NoParams was set earlier.
            if (!src.eof())
            {
                CreateObject(oid.value);
                @object.Decode(src);
                exportParams = true;
                return;
            }
            
            // With no parameters, the object stays null unless the token was marked NoParams. In
            // that case an empty object is created, so getObject does not throw.
            if (!exportParams)
            {
                // create empty object. 
                // May be updated in other place, later
                CreateObject(oid.value);
            }
        }
        
        public override void EncodeBody(bytesink buf)
        {
            oid.Encode(buf);
            if (@object != null && exportParams)
            {
                // Comparing the sink length before and after shows whether the object wrote any
                // bytes. If it wrote none, a NULL is written so the parameters field is still
                // present.
                int l = buf.length();
                @object.Encode(buf);
                if (l == buf.length()) new Null().Encode(buf);
            }
        }
        
        /// <summary>
        /// Print object contents
        /// </summary>
        public override void Print(StringBuilder buf, string indent)
        {
            // This overrides the whole Print, so no tag or length header is printed. The OID is
            // printed through its body only, and the object one TAB deeper.
            buf.Append("Object(");
            oid.PrintBody(buf, indent);
            buf.Append(") ");
            if (@object != null)
            {
                @object.Print(buf, indent + TAB);
            }
            else buf.Append(" not available ");
        }
        
        #region Object management functions
        
        /// <summary>
        /// Create object contents according to oid value
        /// </summary>
        public Codec CreateObject(string _oid)
        {
            // regerrors is the sum computed when the registry was filled, and any nonzero value
            // blocks every object creation.
            if (regerrors > 0)
                throw new System.Exception("Registry initialization error");
                
            Codec o = null;
                
            // external function provides more specific class
            try
            {
                // Dictionary indexing throws for an unknown or null key. The exception is
                // swallowed, so o stays null and the default prototype is used instead.
                o = registry[_oid];
            }
            catch (System.Exception) { }

            if (o == null)
            {
                // The prototype is cloned so the token gets its own object rather than the
                // registered instance.
                @object = (Codec)defaultObject.Clone();
            }
            else
            {
                @object = (Codec)o.Clone();
            }

            // Objects that implement StoreOid are told the OID they were created for. This matters
            // where one prototype is registered under several OIDs, as several are below.
            if (@object is Interface.StoreOid)
            {
                ((Interface.StoreOid)@object).setOID(_oid);
            }

            // The token's own OID is overwritten with the requested one, even if it held a
            // different OID before.
            oid.value = _oid;
            
            base.updated();
            
            return @object;
        }
        
        /// <summary>
        /// Free object contents, in the case of using decoded data
        /// </summary>
        public void FreeObject()
        {
            // Afterwards hasObject is false, getObject throws, and encoding writes only the OID.
            @object = null;
        }
        
        /// <summary>
        /// Checks if codec can be got using getObject()
        /// </summary>
        public bool hasObject()
        {
            return @object != null;
        }

        /// <summary>
        /// Get object, ensuring what the object is not null.
        /// If not, throw CryptoLibException.
        /// </summary>
        public Codec getObject()
        {
            // Error code 2006 is shared with getObjectAnyway.
            if (@object == null)
                throw new CryptoLibException(2006, "ObjectToken.getObject: no object created on " + oid);

            return @object;
        }
        
        /// <summary>
        /// Returns existing object. If object null creates it according oid.
        /// </summary>
        public Codec getObjectAnyway()
        {
            // The object is created lazily from the stored OID through the registry. A token whose
            // OID is null throws 2006 instead.
            if (@object == null)
            {
                if (oid.value == null)
                    throw new CryptoLibException(2006, "ObjectToken.getObjectAnyway: null oid");
                return CreateObject(oid.value);
            }
            return @object;
        }
        
        /// <summary>
        /// Set codec to specific value
        /// </summary>
        public ObjectToken setObject(string _oid, Codec _object)
        {
            this.oid.value = _oid;
            // The object is kept by reference, not cloned, and exportParams is left as it was.
            this.@object = _object;
            updated();
            return this;
        }
        
        public ObjectToken setObject(Interface.StoreOid _object)
        {
            // The OID is taken from the object itself, so the object must already know its OID.
            this.oid.value = _object.getOID();
            this.@object = (Codec)_object;
            updated();
            return this;
        }
        #endregion
        
        #region casting helpers
        /// <summary>
        /// Get hasher oid from the types. Cast may throw exception.
        /// </summary>
        public string getSignerHasherOID()
        {
            // Any failure is reported as 2025, whether there is no object, the object is not a
            // Signer, or the hasher is missing.
            try
            {
                return ((Interface.Signer)getObject()).getHasher().getHasherOID();
            }
            catch (System.Exception)
            {
                throw new CryptoLibException(2025, "PublicKeyInfo: no Hasher in object: " + getoid());
            }
        }

        /// <summary>
        /// Get signer oid from the type
        /// </summary>
        public string getSignerOID()
        {
            try
            {
                // Any failure, including a missing object or one that is not a Signer, becomes
                // 2027.
                return ((Interface.Signer)getObject()).getSignerOID();
            }
            catch (System.Exception)
            {
                throw new CryptoLibException(2027, "PublicKeyInfo: no Signer in object: " + getoid());
            }
        }
        
        /// <summary>
        /// returns object oid according to parameters object, or self oid
        /// </summary>
        public string getObjectOID()
        {
            // getObject throws 2006 when there is no object, so the fallback to the token's own
            // OID applies only to objects that do not implement StoreOid.
            if (getObject() is Interface.StoreOid)
                return ((Interface.StoreOid)getObject()).getOID();
            return oid.value;
        }
        #endregion

        #region oid registry

        /// <summary>
        /// Registered oids
        /// </summary>
        protected internal static Dictionary<string, Codec> registry = new Dictionary<string,Codec>();
        
        /// <summary>
        /// Register specified oid.
        /// </summary>
        /// <param name="_oid">oid to register</param>
        /// <param name="o">object value registered</param>
        public static int register(string _oid, Codec o)
        {
            Codec existing = null;
            try
            {
                registry.TryGetValue(_oid, out existing);
                // Dictionary.Add throws on a duplicate OID, and that exception is passed on.
                // Listing an OID twice in the initializer below therefore makes ObjectToken's
                // static initialization fail.
                registry.Add(_oid, o);
            }
            catch(System.Exception)
            {
                throw;
            }

            // Failures are thrown rather than counted, so every call that completes adds 0 to
            // regerrors.
            return 0;
        }
        
        /// <summary>
        /// Register specified extension oid
        /// </summary>
        public static int registerExt(int id, Codec o)
        {
            // Extension ids are turned into OID strings by Codec.ExtOID before they are
            // registered.
            register(Codec.ExtOID(id), o);
            return 0;
        }

        /// <summary>
        /// This is the default prototype, also used as the item prototype of ObjectTokenList.
        /// </summary>
        public static ObjectToken factory = new ObjectToken();

        #endregion
        
        #region oid registry initialization

        /// <summary>
        /// This runs once, during ObjectToken's static initialization. C# runs static field
        /// initializers in text order, so registry and factory, declared above, exist before these
        /// calls. The operands are evaluated left to right, so entries are added in the listed
        /// order. Some prototypes are registered under more than one OID, such as
        /// GeneralName.factory, InfoAccessExt.factory and EcdsaSigner.factory. Any exception here
        /// surfaces as a TypeInitializationException on first use of ObjectToken.
        /// </summary>
        internal static int regerrors = register(Extension.Ext_Oid, Extension.factory)
              + registerExt(ExtNames.id_ce_subjectKeyIdentifier, SubjectKeyIdentifierExt.factory)
              + registerExt(ExtNames.id_ce_keyUsage, KeyUsageExt.factory)
              + registerExt(ExtNames.id_ce_authorityKeyIdentifier, AuthorityKeyIdentifierExt.factory)
              + registerExt(ExtNames.id_ce_basicConstraints, BasicConstraintsExt.factory)
              + registerExt(ExtNames.id_ce_subjectDirectoryAttributes, SubjectDirectoryAttributesExt.factory)
              + registerExt(ExtNames.id_ce_subjectAltName, AltNameExt.factory)
              + registerExt(ExtNames.id_ce_issuerAltName, AltNameExt.factory)
              + registerExt(ExtNames.id_ce_cRLDistributionPoints, CRLDistributionPointsExt.factory)
              + registerExt(ExtNames.id_ce_freshestCRL, FreshestCRLExt.factory)
              + registerExt(ExtNames.id_ce_extKeyUsage, ExtKeyUsageExt.factory)
              + registerExt(ExtNames.id_ce_certificatePolicies, CertificatePoliciesExt.factory)

              + register(BasicOCSPResponse.getoid(), BasicOCSPResponse.factory)
              + register(TSTInfo.getoid(), TSTInfo.factory)

              + register(CrlNumberExt.getoid(), CrlNumberExt.factory)
              + register(BaseCrlNumberExt.getoid(), BaseCrlNumberExt.factory)
              + register(CrlReasonsExt.getoid(), CrlReasonsExt.factory)
              + register(InvalidityDateExt.getoid(), InvalidityDateExt.factory)

              + register(ExtensionReq.getoid(), ExtensionReq.factory)

              + register(CP.id_pe_subjectInfoAccess         , InfoAccessExt.factory)
              + register(CP.id_pe_authorityInfoAccess       , InfoAccessExt.factory)
              + register("1.2.804.2.1.1.1.11.1.4.2.1"       , AttributeValues.factory)
              + register("1.2.804.2.1.1.1.11.1.4.1.1"       , AttributeValues.factory)
              + register("1.2.804.2.1.1.1.11.1.4.11.1"      , AttributeValues.factory)
              
              + register(CP.id_pkix_ad_ocsp                 , GeneralName.factory)
              + register(CP.id_pkix_ad_caIssuers            , GeneralName.factory)
              + register(CP.id_pkix_ad_timeStamping         , GeneralName.factory)
              + register(CP.id_pkix_ad_caRepository         , GeneralName.factory)

              + register(PublicKeyIdentifierAttribute.getoid(), PublicKeyIdentifierAttribute.factory)
              + register(PublicKeyIdentifierAttributeP9.getoid(), new PublicKeyIdentifierAttributeP9())

              + register(Gost34311Hasher.getoid(), Gost34311Hasher.factory)
              + register(Gost28147Cypher.ECBOID_OLD, Gost28147Cypher.ECBOptDke)
              + register(Gost28147Cypher.CFBOID_OLD, Gost28147Cypher.CFBOptDke)
              + register(Gost28147Cypher.ECBOID, Gost28147Cypher.ECB)
              + register(Gost28147Cypher.OFBOID, Gost28147Cypher.OFB)
              + register(Gost28147Cypher.CFBOID, Gost28147Cypher.CFB)
              + register(Dstu7624G256.OFBOID, Dstu7624G256.OFB)
              + register(Dstu7624G256.CFBOID, Dstu7624G256.CFB)

              + register(Dstu4145Signer.DSTU4145OID_DSTU, Dstu4145Signer.dstuFactory)
              + register(Dstu4145Signer.DSTU4145OID, Dstu4145Signer.bigEndianFactory)
              + register(Dstu4145Signer.DSTU4145_7564_256OID_DSTU, Dstu4145Signer.dstuKupina256Factory)
              + register(Dstu4145Signer.DSTU4145_7564_256OID, Dstu4145Signer.bigEndianKupina256Factory)

              + register(BaseHasher.SHA1OID, BaseHasher.SHA1)
              + register(BaseHasher.SHA256OID, BaseHasher.SHA256)
              + register(BaseHasher.SHA384OID, BaseHasher.SHA384)
              + register(BaseHasher.SHA512OID, BaseHasher.SHA512)
              + register(BaseHasher.MD2OID, BaseHasher.MD2)
              + register(BaseHasher.MD4OID, BaseHasher.MD4)
              + register(BaseHasher.MD5OID, BaseHasher.MD5)
              + register(BaseHasher.DSTU256OID, BaseHasher.DSTU256)
              + register(BaseHasher.DSTU384OID, BaseHasher.DSTU384)
              + register(BaseHasher.DSTU512OID, BaseHasher.DSTU512)

              + register(Gost28147Wrapper.getoid(), Gost28147Wrapper.factory)
              + register(Dstu7624Wrapper.getoid(), Dstu7624Wrapper.factory)
              + register(TDEAKeyWrapper.getoid(), TDEAKeyWrapper.factory)

              + register(CP.rsaEncryption, new RSASigner())
              + register(CP.md2withRSAEncryption, new RSASigner(BaseHasher.MD2))
              + register(CP.md4withRSAEncryption, new RSASigner(BaseHasher.MD4))
              + register(CP.md5withRSAEncryption, new RSASigner(BaseHasher.MD5))
              + register(CP.sha1withRSAEncryption, new RSASigner(BaseHasher.SHA1))
              + register(CP.sha256WithRSAEncryption, new RSASigner(BaseHasher.SHA256))
              + register(CP.sha384WithRSAEncryption, new RSASigner(BaseHasher.SHA384))
              + register(CP.sha512WithRSAEncryption, new RSASigner(BaseHasher.SHA512))

              + register(ECDHKeyExchanger.getoid(), ECDHKeyExchanger.factory)
              + register("1.2.840.10045.4.1", EcdsaSigner.factory)
              + register(CP.id_ecPublicKey, EcdsaSigner.factory)
              + register(CP.ecdsa256, new EcdsaSigner(MessageDigest.DigestType.SHA256, CP.ecdsa256))
              + register(CP.ecdsa384, new EcdsaSigner(MessageDigest.DigestType.SHA384, CP.ecdsa384))
              + register(CP.ecdsa512, new EcdsaSigner(MessageDigest.DigestType.SHA512, CP.ecdsa512))

              + register(CMSContent.dataOID, CMSContent.factory)
              + register(CMSContent.signedDataOID, CMSSignedData.factory)
              + register(CMSContent.envelopedDataOID, CMSEnvelopedData.factory)

              + register(DESCypher.OID[0], new DESCypher(0, false))
              + register(DESCypher.TDEAOID[0], new DESCypher(0, true))
              + register(AESCypher.OID128[0], new AESCypher(0, 128))
              + register(AESCypher.OID192[0], new AESCypher(0, 192))
              + register(AESCypher.OID256[0], new AESCypher(0, 256))
              + register(DESCypher.OID[1], new DESCypher(1, false))
              + register(DESCypher.TDEAOID[1], new DESCypher(1, true))
              + register(AESCypher.OID128[1], new AESCypher(1, 128))
              + register(AESCypher.OID192[1], new AESCypher(1, 192))
              + register(AESCypher.OID256[1], new AESCypher(1, 256))
              + register(DESCypher.OID[2], new DESCypher(2, false))
              + register(DESCypher.TDEAOID[2], new DESCypher(2, true))
              + register(AESCypher.OID128[2], new AESCypher(2, 128))
              + register(AESCypher.OID192[2], new AESCypher(2, 192))
              + register(AESCypher.OID256[2], new AESCypher(2, 256))
              + register(DESCypher.OID[3], new DESCypher(3, false))
              + register(DESCypher.TDEAOID[3], new DESCypher(3, true))
              + register(AESCypher.OID128[3], new AESCypher(3, 128))
              + register(AESCypher.OID192[3], new AESCypher(3, 192))
              + register(AESCypher.OID256[3], new AESCypher(3, 256))
              + register(DESCypher.OID[4], new DESCypher(4, false))
              + register(DESCypher.TDEAOID[4], new DESCypher(4, true))
              + register(AESCypher.OID128[4], new AESCypher(4, 128))
              + register(AESCypher.OID192[4], new AESCypher(4, 192))
              + register(AESCypher.OID256[4], new AESCypher(4, 256))

              + register("1.2.804.2.1.1.1.1.3.4", EcdhKeyExchanger.CofactorGostFactory)
              + register("1.2.804.2.1.1.1.1.3.5", EcdhKeyExchanger.StdGostFactory)
              + register("1.2.804.2.1.1.1.1.3.7", EcdhKeyExchanger.CofactorDstuFactory)
              + register("1.2.804.2.1.1.1.1.3.8", EcdhKeyExchanger.StdDstuFactory)
              + register("1.3.133.16.840.63.0.3", EcdhKeyExchanger.CofactorSha1Factory)
              + register("1.3.133.16.840.63.0.2", EcdhKeyExchanger.StdSha1Factory)
              + register("1.3.132.1.14.1", EcdhKeyExchanger.CofactorSha256Factory)
              + register("1.3.132.1.11.1", EcdhKeyExchanger.StdSha256Factory)
              + register("1.3.132.1.14.2", EcdhKeyExchanger.CofactorSha384Factory)
              + register("1.3.132.1.11.2", EcdhKeyExchanger.StdSha384Factory)
              + register("1.3.132.1.14.3", EcdhKeyExchanger.CofactorSha512Factory)
              + register("1.3.132.1.11.3", EcdhKeyExchanger.StdSha512Factory)

              + register(MessageDigestEx.getoid(), new MessageDigestEx())
              + register(ContentType.getoid(), new ContentType())
              + register(SigningCertificateV2.getoid(), new SigningCertificateV2())
              + register(SPUserNotice.getoid(), new SPUserNotice())
              + register(SPuri.getoid(), new SPuri())
              + register(SignaturePolicyIdentifier.getoid(), new SignaturePolicyIdentifier())
              + register(SigningTime.getoid(), new SigningTime())
              + register(TimeStamp.ContentTSFactory.getOID(), TimeStamp.ContentTSFactory)
              + register(TimeStamp.SignatureTSFactory.getOID(), TimeStamp.SignatureTSFactory)
              + register(CompleteCertificateRefs.getoid(), new CompleteCertificateRefs())
              + register(CompleteRevocationRefs.getoid(), new CompleteRevocationRefs())
              + register(CertificateValues.getoid(), new CertificateValues())
              + register(RevocationValues.getoid(), new RevocationValues())

              + register(QcEuLimitValue.getoid(), new QcEuLimitValue())
              + register(QCStatementsExt.getoid(), new QCStatementsExt())

              + register(OcspNonceExt.getoid(), new OcspNonceExt())

              + register(CMSEncryptedData.getoid(), new CMSEncryptedData())

              + register(HMACGost34311.getoid(), new HMACGost34311())

              + register(PBES2.getoid(), new PBES2())
              + register(PBESha3DESCBC.getoid(), new PBESha3DESCBC())
              + register(PBKDF2.getoid(), new PBKDF2())

              + register(ShroudedKeyBag.getoid(), new ShroudedKeyBag())
              + register(CertificateBag.getoid(), new CertificateBag())
              + register(CrlBag.getoid(), new CrlBag())

              + register(DALNEZAPrivateKeyPRNGParameters.getoid(), new DALNEZAPrivateKeyPRNGParameters())
              + register(DALNEZAPrivateKey2Parameters.getoid(), new DALNEZAPrivateKey2Parameters())
              + register(DALNEZAPrivateKey2Key.getoid(), new DALNEZAPrivateKey2Key())

              + register(DALNEZAPublicKeyIdentifierAttribute.getoid(), new DALNEZAPublicKeyIdentifierAttribute())
              + register(DALNEZAPublicKey2IdentifierAttribute.getoid(), new DALNEZAPublicKey2IdentifierAttribute())

              + register(PrimeFieldId.getoid(), new PrimeFieldId())
              ;
              
        #endregion
    }
}
