/*
 * Builds and opens CMS enveloped data. Content is encrypted once under a generated symmetric key,
 * and that key is then wrapped for each recipient in one of two ways: key transport encrypts it
 * with the recipient's public key, and key agreement derives a wrapping from an originator private
 * key and the recipient's public key. To encrypt, SymmetricEncryptData must run first: it stores
 * the ciphertext and marks it updated, and the EncryptKey overloads refuse an envelope without
 * that content. EncryptData chains the two steps for a single recipient. DecryptData walks the
 * RecipientInfo entries, recovers the symmetric key for the matching one and hands it to
 * SymmetricDecrypt, while the Enum methods and enumExchanges only read identifiers out of the
 * ASN.1 layout the later classes declare.
 */
using System;
using System.Collections.Generic;
using CSPLibNET.Interface;

namespace CSPLibNET {

/// <summary>
/// Root ASN.1 object for enveloped data. The public fields are the objects passed to add in the
/// constructor, so the static methods below build and read the encoding by writing and reading
/// these fields.
/// </summary>
public class CMSEnvelopedData : CMSContent
{
    public Sequence contentseq = new Sequence();
    public ShortInteger version = new ShortInteger();
    public OriginatorInfo originatorInfo = new OriginatorInfo();
    public Set recipientInfos = new Set();
    public EncryptedContentInfo encryptedContentInfo = new EncryptedContentInfo();
    public ObjectTokenList unprotectedAttrs = new ObjectTokenList();

    /// <summary>
    /// Shared instance exposed as factory, like the other classes here; Clone hands out a fresh
    /// empty object rather than a copy of this one.
    /// </summary>
    public static CMSEnvelopedData factory = new CMSEnvelopedData();

    public CMSEnvelopedData() :
        base()
    {
	// Registers the enveloped-data OID and makes contentseq the payload of this content object.
	oid = envelopedDataOID;
	content = contentseq;
	// The add order fixes the encoding order: version, optional originatorInfo under implicit tag
	// 160, a set whose elements come from RecipientInfo.factory, encryptedContentInfo, then
	// optional unprotectedAttrs under implicit tag 161.
	contentseq.add(version).
	           add(Token.IMPLICIT(160, originatorInfo.optional())).
	           add(recipientInfos.of(RecipientInfo.factory)).
	           add(encryptedContentInfo).
	           add(Token.IMPLICIT(161, unprotectedAttrs.optional()));
    }

    public static string getoid()
    { return envelopedDataOID; }

    /// <summary>
    /// Returns a new empty envelope; no field values are carried over.
    /// </summary>
    public override Object Clone()
    {
		return new CMSEnvelopedData();
    }

    public override string getName()
    { return "EnvelopedData"; }

    /// <summary>
    /// Creates the CMSEnvelopedData inside envelope, encrypts data under a freshly generated key
    /// and returns that raw key, which the caller must pass to EncryptKey because it is not stored
    /// in the envelope. The object created from dataEncryptorOID must be both a Cypher and a
    /// SymmetricKeyGenerator; otherwise error 2008 is thrown after the envelope object already
    /// exists.
    /// </summary>
    public static byte[] SymmetricEncryptData(ObjectToken envelope, CMSContent data, byte[]encrdke, string dataEncryptorOID)
    {
        var enveloped_data = (CMSEnvelopedData)envelope.CreateObject(getoid());

        // Version 2 is written for key transport; the key agreement overload of EncryptKey later
        // raises it to 3.
        enveloped_data.version.value = 2;
        // Records the OID of the plaintext content so SymmetricDecrypt can recreate an object of
        // the same type.
        enveloped_data.encryptedContentInfo.type.value = data.getOID();
        /* Create Content Encryptor */
        Codec encrobj = enveloped_data.encryptedContentInfo.encrAlg.CreateObject(dataEncryptorOID);
        if (encrobj is Cypher && encrobj is SymmetricKeyGenerator) {
            var data_encr = (Cypher)encrobj;
            // Called with a null argument; the returned bytes serve both as the encryption key and
            // as this method's result.
            var key = ((SymmetricKeyGenerator)data_encr).GenerateKey(null);
            // When encrdke is null or the cipher is not a StoreDKE, this step is skipped without
            // error; the same pattern repeats for every encryptor in this file.
            if (data_encr is StoreDKE && encrdke != null) {
                ((StoreDKE)data_encr).setDKE(encrdke);
            }
            // The ciphertext covers the bytes returned by data.getBytes().
            enveloped_data.encryptedContentInfo.encrContent.value = data_encr.Encrypt(data.getBytes(), key);
            // Marking the content updated is what lets EncryptKey accept this envelope; it checks
            // isupdated and throws 2013 otherwise.
            enveloped_data.encryptedContentInfo.encrContent.updated();
            return key;
        } /* encrobj */ 
        else {
            throw new CryptoLibException(2008, "SymmetricEncryptData: Can't create Symmetric Cypher with oid " + dataEncryptorOID);
        }
    }

    /// <summary>
    /// Key transport: wraps key with the recipient certificate's public key and appends a new
    /// RecipientInfo. Calling it again on the same envelope with another certificate adds another
    /// recipient for the same content. The recipient is named only by subject key identifier here,
    /// never by issuer and serial number.
    /// </summary>
    public static ObjectToken EncryptKey(ObjectToken envelope, byte[] key, Certificate recipient, byte[]encrdke, string keyEncryptorOID)
    {
        var pki = recipient.pkinfo;

	if (!(envelope.getObject() is CMSEnvelopedData))
	    throw new CryptoLibException(2006, "EncryptKey: envelope isn't a CMSEnvelopedData");

	var enveloped_data = (CMSEnvelopedData)envelope.getObject();

        if (!enveloped_data.encryptedContentInfo.encrContent.isupdated())
	    throw new CryptoLibException(2013, "EncryptKey: envelope doesn't have content");

        /* Set up the RecipientInfo */
        var recipient_info = new RecipientInfo();
        // Index 0 selects the KeyTransRecipientInfo alternative, the first one added in the
        // RecipientInfo constructor.
        recipient_info.select(0);
        var key_trans = recipient_info.ktri;

        key_trans.version.value = 2;
        // rid alternative 1 is the implicitly tagged subjectKeyIdentifier; alternative 0 would be
        // issuerAndSerialNumber.
        key_trans.rid.select(1);
        key_trans.subjectKeyIdentifier.value = Utils.getCopy(recipient.getSubjectKeyId());
        /* Create Key Encryptor */
        Codec encrobj = key_trans.encrAlg.CreateObject(keyEncryptorOID);
        // The key encryptor must be both a Cypher and an AsymmetricKeyGenerator; the second role
        // supplies the ValidateParameters and DropParameters calls around the encryption.
        if (encrobj is Cypher && encrobj is AsymmetricKeyGenerator) {
            var key_encr = (Cypher)encrobj;
            if (key_encr is StoreDKE && encrdke != null) {
                ((StoreDKE)key_encr).setDKE(encrdke);
            }
            ((AsymmetricKeyGenerator)key_encr).ValidateParameters(pki.alg.getObject());
            // ValidateParameters is given the recipient key's algorithm object before Encrypt uses
            // the recipient public key bytes, and DropParameters follows right after, so the pair
            // brackets this single Encrypt call.
            key_trans.encryptedKey.value = key_encr.Encrypt(key, pki.getBytes());
            ((AsymmetricKeyGenerator)key_encr).DropParameters();
            // The RecipientInfo is appended only after the key was wrapped, so a failing
            // encryption leaves the recipient set unchanged.
            enveloped_data.recipientInfos.add(recipient_info);
        } /* encrobj */ 
        else {
            throw new CryptoLibException(2008, "Can't create Asymmetric Cypher with oid " + keyEncryptorOID);
        }
        return envelope;
    }

    /// <summary>
    /// Key agreement: derives a wrapping from the originator private key sk and the recipient's
    /// public key, stores a random ukm, and appends one KeyAgreeRecipientInfo that holds a single
    /// RecipientEncryptedKey. The options bit with value 2 copies the originator certificate into
    /// originatorInfo, and only when originator is non-null.
    /// </summary>
    public static ObjectToken EncryptKey(ObjectToken envelope, byte[] key, Certificate originator, Interface.PrivateKeyInfo sk, Certificate recipient, byte[]encrdke, string keyAgreementOID, Int32 options)
    {
        var prki = sk;
	if (!(envelope.getObject() is CMSEnvelopedData))
	    throw new CryptoLibException(2006, "EncryptKey: envelope isn't a CMSEnvelopedData");
	var enveloped_data = (CMSEnvelopedData)envelope.getObject();
        if (!enveloped_data.encryptedContentInfo.encrContent.isupdated())
	    throw new CryptoLibException(2013, "EncryptKey: envelope doesn't have content");
        // Version 3 is written on the envelope as a whole, even if earlier recipients were added
        // by key transport.
        enveloped_data.version.value = 3;
        /* Set up the RecipientInfo */
        var recip_info = new RecipientInfo();
        // Index 1 selects the KeyAgreeRecipientInfo alternative, tagged implicitly with 161.
        recip_info.select(1);
        KeyAgreeRecipientInfo key_agree = recip_info.kari;
        /* Create Key Encryptor */
        Codec encrobj = key_agree.encrAlg.CreateObject(keyAgreementOID);
        if (!(encrobj is KeyExchanger)) {
            throw new CryptoLibException(2008, "Can't create KeyExchanger with oid " + keyAgreementOID);
        }
        var key_encr = (KeyExchanger)encrobj;
        // The || short-circuits: if sk's parameters fail, the recipient's are not checked. Either
        // failure leads into the branch that makes a fresh originator key pair.
        if (!key_encr.ValidateParameters(sk.getAlgObject()) || !key_encr.ValidateParameters(recipient.pkinfo.alg.getObject())) {
            /* Parameters doesn't match - we try to create new originator PubKeyInfo */
            key_agree.encrAlg.FreeObject();
            // Originator alternative 2 is originatorKey, a public key carried in the message
            // itself, so no originator certificate is needed. DecryptData detects this case and
            // validates against the recipient side's parameters instead.
            key_agree.originator.select(2);
            // The new key takes the recipient's key algorithm and its parameters, which makes the
            // exchanger's parameters match the recipient.
            key_agree.originatorKey.alg.CreateObject(recipient.pkinfo.alg.getoid());
            key_agree.originatorKey.alg.CopyFrom(recipient.pkinfo.alg);
            if (key_agree.originatorKey.alg.getObject() is AsymmetricKeyGenerator) {
                // The generated pair replaces sk for this recipient. Its public half goes into the
                // message, and its private half, wrapped as prki, performs the agreement below; sk
                // is not used again in this branch.
                var keys = ((AsymmetricKeyGenerator)key_agree.originatorKey.alg.getObject()).GenerateKeyPair(new byte[3] {1, 2, 3});
                key_agree.originatorKey.setBytes(keys.publicKey);
                prki = new PrivateKeyInfo(keys.privateKey, key_agree.originatorKey);
                // The exchanger is created again after FreeObject on encrAlg, and now only the
                // recipient's parameters are validated.
                encrobj = key_agree.encrAlg.CreateObject(keyAgreementOID);
                if (!(encrobj is KeyExchanger)) {
                    throw new CryptoLibException(2008, "Can't create KeyExchanger with oid " + keyAgreementOID);
                }
                key_encr = (KeyExchanger)encrobj;
                key_encr.ValidateParameters(recipient.pkinfo.alg.getObject());
                ((Signer)key_agree.originatorKey.alg.getObject()).DropParameters();
            } /* alg.getObject() is AsymmetricKeyGenerator */ 
            else {
                // Reached when the recipient's key algorithm object cannot generate key pairs, so
                // no originator key can be made.
                throw new CryptoLibException(2028, "Wrong recipient asymmetric key algorithm ");
            }
        } /* if Parameters doesn't match */
        else {
            // Parameters matched, so sk is used as is. The originator is named by the
            // certificate's issuer and serial number or, without a certificate, by sk's public key
            // id.
            if (originator != null) {
                key_agree.originator.select(0);
                key_agree.issuerAndSerialNumber.issuer.CopyFrom(originator.issuer);
                key_agree.issuerAndSerialNumber.sn.value = originator.serialNumber.value;
            } else {
                key_agree.originator.select(1);
                key_agree.subjectKeyIdentifier.value = sk.getPublicKeyId();
            }
        }
        key_agree.version.value = 3;
	// The ukm is random bytes from Dstu4145Rng, sized by the exchanger's sizeofUKM. It is kept in
	// the message because DecryptData passes the same value to DecryptKeyAgree.
	key_agree.ukm.setValue(new Dstu4145Rng().NextBytes(key_encr.sizeofUKM()));
        if (key_encr is StoreDKE && encrdke != null) {
            ((StoreDKE)key_encr).setDKE(encrdke);
        }
        // Ensures the structure holds exactly the one RecipientEncryptedKey added below.
        key_agree.keys.clear();
        var key_recip = new RecipientEncryptedKey();
        // The recipient identifier follows the originator. With an originator certificate, the
        // recipient is named by issuer and serial number; otherwise it is named by subject key id
        // through alternative 1, the tagged rKeyId sequence.
        if (originator != null) {
            key_recip.rid.select(0);
            key_recip.issuerAndSerialNumber.issuer.CopyFrom(recipient.issuer);
            key_recip.issuerAndSerialNumber.sn.value = recipient.serialNumber.value;
            /* Include the originator certificate in the message */
            if ((options & 2) != 0) {
                // Runs only when options has the bit with value 2 set: for example, options 2 or
                // 3, not 1. The stored certificate lets DecryptData find the originator without it
                // being passed in.
                enveloped_data.originatorInfo.certs.add(originator);
                enveloped_data.originatorInfo.updated();
            }
        } else {
            key_recip.rid.select(1);
            key_recip.subjectKeyIdentifier.value = recipient.getSubjectKeyId();
        }
        // prki is either sk or the freshly generated private key; the agreement uses the
        // recipient's public key bytes and the ukm written above.
        key_recip.encryptedKey.value = prki.EncryptKeyAgree((KeyExchanger)key_encr, key, recipient.pkinfo.getBytes(), key_agree.ukm.value);
        key_agree.keys.add(key_recip);
        enveloped_data.recipientInfos.add(recip_info);
        return envelope;
    }

    /// <summary>
    /// Single-recipient key transport: new envelope, content encrypted, key wrapped for recipient.
    /// The same encrdke is offered to both the content and the key encryptor.
    /// </summary>
    public static ObjectToken EncryptData(CMSContent data, Certificate recipient, byte[]encrdke, string dataEncryptorOID, string keyEncryptorOID)
    {
        ObjectToken envelope = new ObjectToken();
        var key = SymmetricEncryptData(envelope, data, encrdke, dataEncryptorOID);
        return EncryptKey(envelope, key, recipient, encrdke, keyEncryptorOID);
    }

    /// <summary>
    /// Single-recipient key agreement: new envelope, content encrypted, then the key wrapped
    /// through the key agreement overload of EncryptKey with the same encrdke and options.
    /// </summary>
    public static ObjectToken EncryptData(CMSContent data, Certificate originator, Interface.PrivateKeyInfo sk, Certificate recipient, byte[]encrdke, string dataEncryptorOID, string keyAgreementOID, Int32 options)
    {
        ObjectToken envelope = new ObjectToken();
        var key = SymmetricEncryptData(envelope, data, encrdke, dataEncryptorOID);
        return EncryptKey(envelope, key, originator, sk, recipient, encrdke, keyAgreementOID, options);
    }

    /// <summary>
    /// Decrypts the envelope's content with an already recovered symmetric key and rebuilds the
    /// inner object from the stored content type OID. Keys shorter than 4 bytes, including an empty
    /// array, are rejected with 2012 before the envelope is examined.
    /// </summary>
    public static CMSContent SymmetricDecrypt(ObjectToken envelope, byte[] key, byte[]encrdke)
    {
        if (key == null || key.Length < 4) {
            throw new CryptoLibException(2012, "No encryption key ");
        }
        if (envelope == null || !(envelope.getObject() is CMSEnvelopedData)) {
            throw new CryptoLibException(2006, "DecryptData: Wrong envelope format! must be CMSEnvelopedData token");
        }
        var enveloped_data = (CMSEnvelopedData)envelope.getObject();
        // The content algorithm object must already be a Cypher; the OID is shown in error 2029
        // otherwise.
        if (!(enveloped_data.encryptedContentInfo.encrAlg.getObject() is Cypher)) {
            throw new CryptoLibException(2029, "DecryptData: Unknown encryption algorithm " + enveloped_data.encryptedContentInfo.encrAlg.getoid());

        }
        var encr = (Cypher)enveloped_data.encryptedContentInfo.encrAlg.getObject();
        if (encr is StoreDKE && encrdke != null) {
            ((StoreDKE)encr).setDKE(encrdke);
        }
        byte[] data = null;
        try {
            // Any exception from Decrypt is rethrown as error 2044 carrying the inner exception's
            // text.
            data = encr.Decrypt(enveloped_data.encryptedContentInfo.encrContent.value, key);
        } catch (Exception e) {
            throw new CryptoLibException(2044, "Can't decrypt Object: " + e.ToString());
        }
        ObjectToken ctoken = new ObjectToken();
        // A fresh ObjectToken builds an empty object of the recorded content type, which then
        // receives the decrypted bytes through setBytes.
        var res = (CMSContent)ctoken.CreateObject(enveloped_data.encryptedContentInfo.type.value);
        res.setBytes(data);
        return res;
    }

    /// <summary>
    /// Finds the RecipientInfo addressed to the caller, recovers the symmetric key with sk and
    /// decrypts the content. recipient may be null, and then subject key id matching compares
    /// against sk's public key id. originator may be null, and then the first certificate in
    /// originatorInfo is used if present. Throws 2012 when no entry matches.
    /// </summary>
    public static CMSContent DecryptData(ObjectToken envelope, Certificate originator, Interface.PrivateKeyInfo sk, Certificate recipient, byte[]encrdke)
    {
        if (envelope == null || !(envelope.getObject() is CMSEnvelopedData)) {
            throw new CryptoLibException(2006, "DecryptData: Wrong envelope format! must be CMSEnvelopedData token");
        }
        var enveloped_data = (CMSEnvelopedData)envelope.getObject();
        // Requires the inner content type OID to begin with the CMS prefix; any other type is
        // error 2006.
        if (!enveloped_data.encryptedContentInfo.type.value.Substring(0, CMS.Length).Equals(CMS)) {
            throw new CryptoLibException(2006, "DecryptData: Unexpected encryptedContent " + enveloped_data.encryptedContentInfo.type.value + ", expected: " + CMSContent.getoid());
        }
        if (!(enveloped_data.encryptedContentInfo.encrAlg.getObject() is Cypher)) {
            throw new CryptoLibException(2029, "DecryptData: Unknown encryption algorithm " + enveloped_data.encryptedContentInfo.encrAlg.getoid());
        }
        // Lets a caller omit originator when the sender included its certificate through options
        // bit 2 of EncryptKey; only the first entry is considered.
        if (originator == null && enveloped_data.originatorInfo.certs.count() > 0 && enveloped_data.originatorInfo.certs.at(0) is Certificate) {
            originator = (Certificate)enveloped_data.originatorInfo.certs.at(0);
        }
        byte[] key = null;
        // Stops at the first entry that yields a non-null key. Entries for other recipients are
        // skipped with continue, which moves to the next RecipientInfo.
        for (int i = 0; i < enveloped_data.recipientInfos.count(); i++) {
            var recip = (RecipientInfo)enveloped_data.recipientInfos.at(i);
            switch (recip.index) {
            case 0: /* KeyTransRecipientInfo */
                var keyTransInfo = recip.ktri;
                // rid 0 matches issuer and serial number against the recipient certificate, so it
                // needs recipient. rid 1 compares the subject key id with the recipient or, when
                // recipient is null, with sk's public key id.
                switch (keyTransInfo.rid.index)
                {
                case 0:
                    if (recipient == null || !Same(keyTransInfo.issuerAndSerialNumber, recipient))
                        continue;
                    break;
                case 1:
                    if (recipient != null) {
                        if (!Same(keyTransInfo.subjectKeyIdentifier, recipient)) {
                            continue;
                        }
                    } else if (!Codec.Equals(keyTransInfo.subjectKeyIdentifier.value, sk.getPublicKeyId())) {
                        continue;
                    }
                    break;
                default:
                    continue;
                }
                // Both the private key's algorithm and the entry's algorithm must be Cyphers that
                // report the same cipher OID. A mismatch throws 2028 rather than skipping, so a
                // matching entry with a different algorithm ends the search.
                if (!(sk.getAlgObject() is Cypher)) {
                    throw new CryptoLibException(2030, "DecryptData: can't decrypt key with algorithm  " + sk.getAlgOid());
                }
                var skencr = (Cypher)sk.getAlgObject();
                if (!(keyTransInfo.encrAlg.getObject() is Cypher)) {
                    throw new CryptoLibException(2029, "DecryptData: unknown keyTransport algorithm  " + keyTransInfo.encrAlg.getoid());
                }
                if (!Codec.Equals(skencr.getCypherOID(), ((Cypher)keyTransInfo.encrAlg.getObject()).getCypherOID())) {
                    throw new CryptoLibException(2028, "DecryptData: needs another algorithm to decrypt key Required:" + keyTransInfo.encrAlg.getoid() + ", privateKey provide:" + sk.getAlgOid());
                }
                if (skencr is StoreDKE && encrdke != null) {
                    ((StoreDKE)skencr).setDKE(encrdke);
                }
                // Key transport unwraps directly with the private key bytes; no originator is
                // involved.
                key = skencr.Decrypt(keyTransInfo.encryptedKey.value, sk.getBytes());
                break;

            case 1: /* KeyAgreeRecipientInfo */
                var keyAgreeInfo = recip.kari;
                PublicKeyInfo pki = null;
                bool IsAgreeKeyPairWasCreated = false;
                // Determines the originator public key. Alternatives 0 and 1 need an originator
                // certificate that matches the entry, and the entry is skipped otherwise.
                // Alternative 2 takes the key carried in the message and records that it was made
                // for this message.
                switch (keyAgreeInfo.originator.index)
                {
                case 0:
                    if (originator == null || !Same(keyAgreeInfo.issuerAndSerialNumber, originator)) {
                        continue;
                    }
                    pki = originator.pkinfo;
                    break;
                case 1:
                    if (originator == null || !Same(keyAgreeInfo.subjectKeyIdentifier, originator)) {
                        continue;
                    }
                    pki = originator.pkinfo;
                    break;
                case 2:
                    pki = keyAgreeInfo.originatorKey;
                    IsAgreeKeyPairWasCreated = true;
                    break;
                default:
                    // An unknown originator index throws 2011 instead of skipping to the next
                    // entry.
                    throw new CryptoLibException(2011, "DecryptData: Originator skipped !");
                }
                if (!(keyAgreeInfo.encrAlg.getObject() is KeyExchanger)) {
                    throw new CryptoLibException(2028, "DecryptData: Can't decrypt with algorithm " + keyAgreeInfo.encrAlg.getoid());
                }
                // Inside this inner loop, continue moves to the next RecipientEncryptedKey, and
                // break after an unwrap leaves it. If no key entry matches, key stays null and the
                // outer loop moves on.
                for (int j = 0; j < keyAgreeInfo.keys.count(); j++) {
                    var recipKey = (RecipientEncryptedKey)keyAgreeInfo.keys.at(j);
                    switch (recipKey.rid.index)
                    {
                    case 0:	
                        if (recipient == null || !Same(recipKey.issuerAndSerialNumber, recipient))
                            continue;
                        break;
                    case 1:
                        if (recipient != null) {
                            if (!Same(recipKey.subjectKeyIdentifier, recipient)) {
                                continue;
                            }
                        }
                        else if (!Same(recipKey.subjectKeyIdentifier, sk)) {
                            continue;
                        }
                        break;
                    default:
                        continue;
                    }
                    var encr = (KeyExchanger) keyAgreeInfo.encrAlg.getObject();
                    // With a carried originator key, the parameters come from the recipient side
                    // (the recipient certificate, or sk when recipient is null), because
                    // EncryptKey created that key with the recipient's algorithm. Otherwise they
                    // come from the originator certificate's key.
                    if (!encr.ValidateParameters(IsAgreeKeyPairWasCreated ? (recipient != null ? recipient.pkinfo.alg.getObject() : sk.getAlgObject()) : pki.alg.getObject())) {
                        throw new CryptoLibException(2023, "DecryptData: KeyExchanger parameters doesn't match ! " + keyAgreeInfo.encrAlg.getoid());
                    }
                    if (encr is StoreDKE && encrdke != null) {
                        ((StoreDKE)encr).setDKE(encrdke);
                    }
                    // Combines sk with the originator public key and the ukm from the message,
                    // matching EncryptKeyAgree on the sending side.
                    key = sk.DecryptKeyAgree(encr, recipKey.encryptedKey.value, pki.getBytes(), keyAgreeInfo.ukm.value);
                    break; /* Keys loop */
                }
                break; /* Originators loop */

            default:
                continue; /* Recipients loop */
            } /* Recipient Info */
            if (key != null) {
                break; /* Recipient loop */
            }
        } /* for RecipientInfo */
        if (key == null) {
            // The error message names sk's public key id in hex.
            throw new CryptoLibException(2012, "Can't find recipient with key id: " + Codec.toHexString(sk.getPublicKeyId()));
        }
        // A recovered key shorter than 4 bytes yields an empty CMSContent instead of reaching
        // SymmetricDecrypt, which would reject it with 2012; for example, a 2-byte key returns
        // empty content.
        if (key.Length < 4) {
            return new CMSContent();
        }

        return SymmetricDecrypt(envelope, key, encrdke);
    }

    /// <summary>
    /// Lists one UAExchangeInfo per key transport recipient and per RecipientEncryptedKey of each
    /// key agreement entry, with identifiers rendered as hex strings; nothing is decrypted. Key
    /// agreement entries whose algorithm object is not a KeyExchanger are left out.
    /// </summary>
    public static UAExchangeInfo[] enumExchanges(ObjectToken envelope)
    {
        var recepients = new List<UAExchangeInfo>();
        if (envelope == null || !(envelope.getObject() is CMSEnvelopedData)) {
            throw new CryptoLibException(2006, "EnumerateExchanges: Wrong envelope format! must be CMSEnvelopedData token");
        }
        var enveloped_data = (CMSEnvelopedData)envelope.getObject();
        for (int i = 0; i < enveloped_data.recipientInfos.count(); i++) {
            var recip = (RecipientInfo)enveloped_data.recipientInfos.at(i);
            if (recip.index == 0) {
                var keyTransInfo = recip.ktri;
                var recipient = new UAExchangeInfo();
                recipient.recipient = new UACertReference();
                // rid 0 gives serial number and issuer name, and rid 1 gives a key id; any other
                // index leaves the reference empty but still adds the entry.
                switch (keyTransInfo.rid.index)
                {
                case 0:
                    recipient.recipient.serialNumber = Codec.toHexString(keyTransInfo.issuerAndSerialNumber.sn.value);
                    recipient.recipient.issuerName = Certificate.getUASubjectInfo(keyTransInfo.issuerAndSerialNumber.issuer);
                    break;
                case 1:
                    recipient.recipient.keyId = Codec.toHexString(keyTransInfo.subjectKeyIdentifier.value);
                    break;
                }
                recepients.Add(recipient);

            } else if (recip.index == 1) {

                var keyAgreeInfo = recip.kari;
                // One UACertReference is shared by every entry built from this
                // KeyAgreeRecipientInfo. An originator of alternative 2 leaves it without serial
                // number, issuer or key id.
                var uaCert = new UACertReference();
                if (keyAgreeInfo.encrAlg.getObject() is KeyExchanger) {
                    switch (keyAgreeInfo.originator.index)
                    {
                    case 0:
                        uaCert.serialNumber = Codec.toHexString(keyAgreeInfo.issuerAndSerialNumber.sn.value);
                        uaCert.issuerName = Certificate.getUASubjectInfo(keyAgreeInfo.issuerAndSerialNumber.issuer);
                        break;
                    case 1:
                        uaCert.keyId = Codec.toHexString(keyAgreeInfo.subjectKeyIdentifier.value);
                        break;
                    }
                    for (int j = 0; j < keyAgreeInfo.keys.count(); j++) {
                        var recipient = new UAExchangeInfo();
                        recipient.originator = uaCert;
                        recipient.recipient = new UACertReference();
                        var recipKey = (RecipientEncryptedKey)keyAgreeInfo.keys.at(j);
                        switch (recipKey.rid.index)
                        {
                        case 0:
                            recipient.recipient.serialNumber = Codec.toHexString(recipKey.issuerAndSerialNumber.sn.value);
                            recipient.recipient.issuerName = Certificate.getUASubjectInfo(recipKey.issuerAndSerialNumber.issuer);
                            break;
                        case 1:
                            recipient.recipient.keyId = Codec.toHexString(recipKey.subjectKeyIdentifier.value);
                            break;
                        }
                        recepients.Add(recipient);
                    }
                }
            }
        }
        return recepients.ToArray();
    }

    /// <summary>
    /// Returns hex subject key ids of recipients named by key id: rid 1 of key transport entries,
    /// and of each RecipientEncryptedKey in key agreement entries with a KeyExchanger algorithm.
    /// Recipients named by issuer and serial number are left out; EnumRecipientsSN lists those.
    /// </summary>
    public static string[] EnumRecipientsPKID(ObjectToken envelope)
    {
        var recepients = new List<string>();

        if (envelope == null || !(envelope.getObject() is CMSEnvelopedData)) {
            throw new CryptoLibException(2006, "EnumRecipientsPKID: Wrong envelope format! must be CMSEnvelopedData token");
        }
        var enveloped_data = (CMSEnvelopedData)envelope.getObject();
        for (int i = 0; i < enveloped_data.recipientInfos.count(); i++) {
            var recip = (RecipientInfo)enveloped_data.recipientInfos.at(i);
            switch (recip.index) {
                case 0:
                    var keyTransInfo = recip.ktri;
                    if (keyTransInfo.rid.index != 1) {
                            continue;
                    }
                    recepients.Add(Codec.toHexString(keyTransInfo.subjectKeyIdentifier.value));
                    break;

                case 1:
                    var keyAgreeInfo = recip.kari;
                    if (!(keyAgreeInfo.encrAlg.getObject() is KeyExchanger)) {
                        continue;
                    } 
                    for (int j = 0; j < keyAgreeInfo.keys.count(); j++) {
                            var recipKey = (RecipientEncryptedKey)keyAgreeInfo.keys.at(j);
                            if (recipKey.rid.index != 1)
                                    continue;
                            recepients.Add(Codec.toHexString(recipKey.subjectKeyIdentifier.value));
                    }
                break;
            }
        }
        // Copies the list in insertion order, so ids follow the order of recipientInfos and,
        // within an entry, of keys.
        var res = new String[recepients.Count];
        int k = 0;
        foreach (var e in recepients) {
            res[k++] = e;
        }
        return res;
    }

    /// <summary>
    /// Counterpart of EnumRecipientsPKID for rid 0. Only the serial number is returned in hex,
    /// without the issuer, so two recipients with equal serials under different issuers yield
    /// identical strings.
    /// </summary>
    public static string[] EnumRecipientsSN(ObjectToken envelope)
    {
        var recepients = new List<string>();

        if (envelope == null || !(envelope.getObject() is CMSEnvelopedData)) {
            throw new CryptoLibException(2006, "EnumRecipientsSN: Wrong envelope format! must be CMSEnvelopedData token");
        }
        var enveloped_data = (CMSEnvelopedData)envelope.getObject();
        for (int i = 0; i < enveloped_data.recipientInfos.count(); i++) {
            var recip = (RecipientInfo)enveloped_data.recipientInfos.at(i);
            switch (recip.index) {
            case 0:
                var keyTransInfo = recip.ktri;
                if (keyTransInfo.rid.index != 0) {
                    continue;
                }
                recepients.Add(Codec.toHexString(keyTransInfo.issuerAndSerialNumber.sn.value));
                break;
            
            case 1:
                var keyAgreeInfo = recip.kari;
                if (!(keyAgreeInfo.encrAlg.getObject() is KeyExchanger)) {
                    continue;
                }
                for (int j = 0; j < keyAgreeInfo.keys.count(); j++) {
                    var recipKey = (RecipientEncryptedKey)keyAgreeInfo.keys.at(j);
                        if (recipKey.rid.index != 0)
                                continue;
                        recepients.Add(Codec.toHexString(recipKey.issuerAndSerialNumber.sn.value));
                }
                break;
            }
        }
	var res = new String[recepients.Count];
	int k = 0;
	foreach (var e in recepients) {
	    res[k++] = e;
	}
	return res;
    }

    /// <summary>
    /// Returns hex subject key ids of key agreement originators named by key id (alternative 1);
    /// key transport entries carry no originator and are skipped.
    /// </summary>
    public static string[] EnumOriginatorsPKID(ObjectToken envelope)
    {
	var originators = new List<string>();

        if (envelope == null || !(envelope.getObject() is CMSEnvelopedData)) {
            throw new CryptoLibException(2006, "EnumOriginatorsPKID: Wrong envelope format! must be CMSEnvelopedData token");
        }
        var enveloped_data = (CMSEnvelopedData)envelope.getObject();
        for (int i = 0; i < enveloped_data.recipientInfos.count(); i++) {
            var recip = (RecipientInfo)enveloped_data.recipientInfos.at(i);
            if (recip.index == 1) {
                var keyAgreeInfo = recip.kari;
                if (keyAgreeInfo.originator.index == 1)
                        originators.Add(Codec.toHexString(keyAgreeInfo.subjectKeyIdentifier.value));
            }
        }

	var res = new String[originators.Count];
	int k = 0;
	foreach (var e in originators) {
	    res[k++] = e;
	}
	return res;
    }

    /// <summary>
    /// Returns hex serial numbers of key agreement originators named by issuer and serial number
    /// (alternative 0). Originators carried as a public key (alternative 2) appear in neither this
    /// list nor EnumOriginatorsPKID.
    /// </summary>
    public static string[] EnumOriginatorsSN(ObjectToken envelope)
    {
	var originators = new List<string>();


        if (envelope == null || !(envelope.getObject() is CMSEnvelopedData)) {
            throw new CryptoLibException(2006, "EnumRecipientsPKID: Wrong envelope format! must be CMSEnvelopedData token");
        }
        CMSEnvelopedData enveloped_data = (CMSEnvelopedData)envelope.getObject();
        for (int i = 0; i < enveloped_data.recipientInfos.count(); i++) {
            RecipientInfo recip = (RecipientInfo)enveloped_data.recipientInfos.at(i);
            switch (recip.index) {
            case 1:
                KeyAgreeRecipientInfo keyAgreeInfo = recip.kari;
                if (keyAgreeInfo.originator.index == 0)
                        originators.Add(Codec.toHexString(keyAgreeInfo.issuerAndSerialNumber.sn.value));
                break;
            }
        }

	var res = new String[originators.Count];
	int k = 0;
	foreach (var e in originators) {
	    res[k++] = e;
	}
	return res;
    }

}

/// <summary>
/// Sender certificates and revocation info, both optional under implicit tags 160 and 161.
/// EncryptKey adds the originator certificate to certs, and DecryptData reads the first entry back.
/// </summary>
public class OriginatorInfo : Sequence
{
    public Set certs = new Set();
    public Set crls = new Set();

    public static OriginatorInfo factory = new OriginatorInfo();

    public OriginatorInfo() : base()
    {
        add(Token.IMPLICIT(160, certs.of(Certificate.factory).optional()));
            add(Token.IMPLICIT(161, crls.of(RevocationInfoChoice.factory).optional()));
    }

    public override Object Clone()
    { return new OriginatorInfo(); }
}
/// <summary>
/// Indexes follow the add order in the constructor, not the field declaration order: index 0 is
/// KeyTransRecipientInfo and index 1 is KeyAgreeRecipientInfo under implicit tag 161. The methods
/// above pick them with select and test them through index.
/// </summary>
public class RecipientInfo : Choice
{
    public KeyAgreeRecipientInfo kari = new KeyAgreeRecipientInfo();
    public KeyTransRecipientInfo ktri = new KeyTransRecipientInfo();
        
    public static RecipientInfo factory = new RecipientInfo();

    public RecipientInfo() : base()
    {
        add(ktri);
        add(Token.IMPLICIT(161, kari));

    }

    public override Object Clone()
    { return new RecipientInfo(); }
}

/// <summary>
/// Key transport entry: version; then rid, choosing issuerAndSerialNumber (0) or
/// subjectKeyIdentifier under implicit tag 0x80 (1); then the key encryption algorithm and the
/// wrapped key.
/// </summary>
public class KeyTransRecipientInfo : Sequence
{
    public ShortInteger version = new ShortInteger();
    public Choice rid = new Choice();
    public IssuerAndSerialNumber issuerAndSerialNumber = new IssuerAndSerialNumber();
    public OctetString subjectKeyIdentifier = new OctetString();
    public ObjectToken encrAlg = new ObjectToken();
    public OctetString encryptedKey = new OctetString();

    public KeyTransRecipientInfo() : base()
    {
        add(version);
        add(rid.add(issuerAndSerialNumber).
        add(Token.IMPLICIT(0x80, subjectKeyIdentifier)));
        add(encrAlg);
        add(encryptedKey);
    }

    public override Object Clone()
    {
		return new KeyTransRecipientInfo();
    }
    /// <summary>
    /// Another way to fill this entry. It names the recipient by subject key id, copies the
    /// algorithm from the recipient certificate's key instead of creating it from an OID, and lets
    /// the certificate's public key info wrap the key. Version 2 matches what EncryptKey writes.
    /// </summary>
    public void Import(byte[] key, Certificate recipient)
    {
        version.value = 2;
        rid.select(1);
        subjectKeyIdentifier.value = Utils.getCopy(recipient.getSubjectKeyId());
        encrAlg.CopyFrom(recipient.pkinfo.alg);
        encryptedKey.value = recipient.pkinfo.EncryptKey(key);
    }
}


/// <summary>
/// Key agreement entry: version; then the originator, an explicitly tagged choice of
/// issuerAndSerialNumber (0), subjectKeyIdentifier (1) or a carried originatorKey (2); then an
/// optional ukm, the agreement algorithm, and a sequence of RecipientEncryptedKey entries built
/// from its factory.
/// </summary>
public class KeyAgreeRecipientInfo : Sequence
{
    public ShortInteger version = new ShortInteger();
    public Choice originator = new Choice();
    public IssuerAndSerialNumber issuerAndSerialNumber = new IssuerAndSerialNumber();
    public OctetString subjectKeyIdentifier = new OctetString();
    public PublicKeyInfo originatorKey = new PublicKeyInfo();
    public OctetString ukm = new OctetString();
    public ObjectToken encrAlg = new ObjectToken();
    public Sequence keys = new Sequence();

    public static KeyAgreeRecipientInfo factory = new KeyAgreeRecipientInfo();

    public KeyAgreeRecipientInfo() : base()
    {
        add(version);
        add(Token.EXPLICIT(128, originator.
            add(issuerAndSerialNumber).
            add(Token.IMPLICIT(128, subjectKeyIdentifier)).
            add(Token.IMPLICIT(161, originatorKey))));
        add(Token.EXPLICIT(129, ukm.optional()));
        add(encrAlg);
        add(keys.of(RecipientEncryptedKey.factory));
    }

    public override Object Clone()
    { return new KeyAgreeRecipientInfo(); }
}

/// <summary>
/// One wrapped key per agreement recipient. rid 0 is issuerAndSerialNumber; rid 1 is the tagged
/// rKeyId sequence, whose subjectKeyIdentifier is the field the methods above compare, with
/// optional date and other. encryptedKey follows the choice.
/// </summary>
public class RecipientEncryptedKey : Sequence
{
    public Choice rid = new Choice();
    public IssuerAndSerialNumber issuerAndSerialNumber = new IssuerAndSerialNumber();
    public Sequence rKeyId = new Sequence();
    public OctetString subjectKeyIdentifier = new OctetString();
    public Time date = new Time(true);
    public ObjectToken other = new ObjectToken();
    public OctetString encryptedKey = new OctetString();

    public static RecipientEncryptedKey factory = new RecipientEncryptedKey();

    public RecipientEncryptedKey() : base()
    {
        add(rid.add(issuerAndSerialNumber).
            add(Token.IMPLICIT(0x11FA0,
            rKeyId.add(subjectKeyIdentifier).
            add(date.optional()).
            add(other.optional()))));

        add(encryptedKey);
    }

    public override Object Clone()
    { return new RecipientEncryptedKey(); }
}

}
