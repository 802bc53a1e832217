/*
 * Builds, signs, verifies and summarizes an OCSP request. Import fills the to-be-signed part from
 * one or more certificates and an optional random nonce. SetSignature then signs the encoding of
 * tbsRequest as it stands at that moment, so it must run after Import. VerifySignature checks that
 * signature with a given certificate or with the embedded ones, and getUAOCSPRequestInfo and
 * getUAOCSPRequestInfos read the same fields back into plain UAOCSPRequestInfo objects holding hex
 * strings. The flags includeCert, includeVersion and includeNonce control what Import and
 * SetSignature write.
 */
using System;

namespace CSPLibNET
{
    public class OCSPRequest : Sequence {

        public static OCSPRequest factory = new OCSPRequest();

        /// <summary>
        /// Read by SetSignature: when true, a copy of the signer certificate is embedded in certs.
        /// </summary>
        public bool							includeCert = false;
        /// <summary>
        /// Read by Import: true writes version 0, while false leaves the version field optional.
        /// </summary>
        public bool							includeVersion = false;
        
        public Sequence                         tbsRequest = new Sequence();
        public Sequence                         optSignature = new Sequence();
        public ShortInteger						version = new ShortInteger();
        public GeneralNames						requestorName = new GeneralNames();
        public Sequence							requestList = new Sequence();
        public ObjectTokenList 	                extensions = new ObjectTokenList();
        public ObjectToken						signatureAlg = new ObjectToken();
        public BitString						signature = new BitString();
        public Sequence							certs = new Sequence();
        /// <summary>
        /// Read by Import: when true, each Import adds a nonce extension with 20 fresh random
        /// bytes.
        /// </summary>
        public bool							includeNonce = true;

        /// <summary>
        /// Lays out tbsRequest as an optional tagged version, a tagged requestor name, the list of
        /// Request items and optional tagged extensions. The signature part (algorithm without
        /// parameters, signature bits and an optional certificate list) is itself optional and
        /// tagged, so an unsigned request encodes only tbsRequest.
        /// </summary>
        public OCSPRequest(){
            tbsRequest.add(
                Token.EXPLICIT(128, version.optional()).optional()
                   ).add(
                Token.IMPLICIT(161, requestorName.optional())
                   ).add(
                requestList.of(Request.factory)
                   ).add(
                Token.EXPLICIT(130, extensions.of(Certificate.ExtensionToken).optional())
                   );
            optSignature.add(signatureAlg.NoParams()
                    ).add(signature)
                        .add(
                            Token.EXPLICIT(128, certs.of(Certificate.factory).optional())
                        );
            add(tbsRequest);
            add(
                Token.EXPLICIT(128, optSignature.optional()).optional()
            );
        }

        public override object Clone() {
            return new OCSPRequest();
        }

        /// <summary>
        /// Replaces the request list with a single entry for cert. issuerKeyHash is taken from the
        /// certificate's authority key id. issuerNameHash is computed by the certificate's own key
        /// info over the encoded issuer name, and the hash algorithm field is set to the
        /// Gost34311Hasher OID.
        /// </summary>
        public void Import(Certificate cert) {
            if(includeVersion){
                version.value = 0;
            } else {
                version.optional();
            }

            requestList.clear();
            // The requestor name is cleared as well, so a value from an earlier request is not
            // carried over.
            requestorName.clear();
            Request rr = new Request();
            rr.reqCert.hashAlgorithm.CreateObject(Gost34311Hasher.getoid());
            rr.reqCert.issuerKeyHash.value = cert.getAuthorityKeyId();
            rr.reqCert.issuerNameHash.value = cert.pkinfo.EvalDataHash(cert.issuer.getEncoded());
            rr.reqCert.serialNumber.value = cert.serialNumber.value;
            requestList.add(rr);
            // Extensions are rebuilt from empty on every call, so each Import gets its own nonce.
            extensions.clear();
            extensions.optional();
            if(includeNonce){
                OcspNonceExt ocspExt = (OcspNonceExt)extensions.put(OcspNonceExt.getoid());
                if(ocspExt != null){
                    ocspExt.setNonce(new Dstu4145Rng().NextBytes(20));
                }
            }
            // Sets the signature part back to optional. Call SetSignature afterwards if a signed
            // request is wanted.
            optSignature.optional();
        }

        /// <summary>
        /// Works like Import(Certificate) but adds one Request per certificate, in array order. An
        /// empty array leaves requestList empty while version and nonce handling stay the same; a
        /// null array throws when its Length is read.
        /// </summary>
        public void Import(Certificate[] certs) {
            if(includeVersion){
                version.value = 0;
            } else {
                version.optional();
            }

            requestList.clear();
            requestorName.clear();
            for (Int32 i = 0; i < certs.Length; i++) {
                Certificate cert = certs[i];
                Request rr = new Request();
                rr.reqCert.hashAlgorithm.CreateObject(Gost34311Hasher.getoid());
                rr.reqCert.issuerKeyHash.value = cert.getAuthorityKeyId();
                rr.reqCert.issuerNameHash.value = cert.pkinfo.EvalDataHash(cert.issuer.getEncoded());
                rr.reqCert.serialNumber.value = cert.serialNumber.value;
                requestList.add(rr);
            }
            extensions.clear();
            extensions.optional();
            if(includeNonce){
                OcspNonceExt ocspExt = (OcspNonceExt)extensions.put(OcspNonceExt.getoid());
                if(ocspExt != null){
                    ocspExt.setNonce(new Dstu4145Rng().NextBytes(20));
                }
            }
            optSignature.optional();
        }

        /// <summary>
        /// Summarizes only the first request in the list. signed reflects whether the signature
        /// part was marked updated. The signer key id comes from the first embedded certificate and
        /// stays null if reading its subject key id throws.
        /// </summary>
        public UAOCSPRequestInfo getUAOCSPRequestInfo() {
            UAOCSPRequestInfo info = new UAOCSPRequestInfo();
            info.signed = optSignature.isupdated();
            if(info.signed && certs.count() > 0 && certs.at(0) is Certificate) {
                Certificate crt = (Certificate)certs.at(0);
                try{
                    info.signerKeyIdentifier = Codec.toHexString(crt.getSubjectKeyId());
                } catch(Exception){
                }
            }
            // With an empty list, the hash and certID fields stay null.
            if(requestList.count() >= 1 && requestList.at(0) is Request){
                Request rr = (Request)requestList.at(0);
                info.issuerNameHash = Codec.toHexString(rr.reqCert.issuerNameHash.value);
                info.issuerKeyHash = Codec.toHexString(rr.reqCert.issuerKeyHash.value);
                info.certID = Codec.toHexString(rr.reqCert.serialNumber.value);
            }
            // The nonce is read only when the extensions were marked updated. A request without a
            // nonce extension leaves it null.
            if(extensions.isupdated()){
                OcspNonceExt ocspExt = (OcspNonceExt)extensions.get(OcspNonceExt.getoid());
                if(ocspExt != null){
                    info.nonce = ocspExt.getNonce();
                }
            }
            return info;
        }

        /// <summary>
        /// Builds one UAOCSPRequestInfo per list position. Signing and nonce data are gathered once
        /// for the whole container rather than per entry.
        /// </summary>
        public UAOCSPRequestInfos getUAOCSPRequestInfos() {
            UAOCSPRequestInfos infos = new UAOCSPRequestInfos(requestList.count());
            if(optSignature.isupdated()){
                infos.signed = true;
                if(certs.count() > 0 && certs.at(0) is Certificate) {
                    Certificate crt = (Certificate)certs.at(0);
                    try{
                        infos.signerKeyIdentifier = Codec.toHexString(crt.getSubjectKeyId());
                    } catch(Exception) {
                    }
                }
            }
            if(extensions.isupdated()){
                OcspNonceExt ocspExt = (OcspNonceExt)extensions.get(OcspNonceExt.getoid());
                if(ocspExt != null){
                    infos.nonce = ocspExt.getNonce();
                }
            }

            for(int i = 0; i < requestList.count(); i++) {
                // An entry that is not a Request leaves its slot unset, so positions stay aligned
                // with requestList.
                if(requestList.at(i) is Request) {
                    Request rr = (Request)requestList.at(i);
                    UAOCSPRequestInfo info = new UAOCSPRequestInfo();
                    info.issuerNameHash = Codec.toHexString(rr.reqCert.issuerNameHash.value);
                    info.issuerKeyHash = Codec.toHexString(rr.reqCert.issuerKeyHash.value);
                    info.certID = Codec.toHexString(rr.reqCert.serialNumber.value);
                    infos.certInfos[i] = info;
                }
            }
            return infos;
        }

        /// <summary>
        /// Embeds the signer certificate if includeCert is set, takes the algorithm from the
        /// signer's public key OID, and signs the encoded tbsRequest with sk using the signer's key
        /// algorithm. Marking optSignature updated is what makes getUAOCSPRequestInfo report the
        /// request as signed. Any failure is rethrown as CryptoLibException 2042 with the original
        /// text appended.
        /// </summary>
        public void SetSignature(Certificate signer, Interface.PrivateKeyInfo sk) {
            try {
                // Clearing first keeps repeated calls from adding a certificate each time.
                certs.clear();
                if(includeCert) {
                    // own copy to resolve cross-reference
                    certs.add((Certificate)Codec.copy(signer));
                }else{
                    certs.optional();
                }

                signatureAlg.CreateObject(signer.GetPublicKeyOID());
                signature.value = sk.EvalDataSign(tbsRequest.EncodeByteArray(), signer.GetPublicKeyAlgorithm(), null);
                optSignature.updated();
            }catch(Exception ex){
                throw new CryptoLibException(2042, "OCSPRequest.SetSignature:"+ex);
            }
        }

        /// <summary>
        /// Throws ENoSignature when the signature part was never marked updated. If a signer is
        /// given, its key checks the signature directly and its exceptions pass through. Otherwise
        /// the embedded certificates are tried in order: the first that completes without
        /// CryptoLibException decides the result, even when that result is false. If every one
        /// throws or is null, ENoInfo is thrown.
        /// </summary>
        public bool VerifySignature(Certificate signer) {
            bool bres = false;
            if(optSignature.isupdated()){

                if(signer != null) {
                    return signer.pkinfo.VerifyDataSign(tbsRequest.getEncoded(),
                                                        signature.value,
                                                        signatureAlg,
                                                        null
                                                       );
                } else {
                    for(Int32 i = 0; i < certs.count(); i++) {
                        Certificate crt = (Certificate)certs.at(i);
                        if(crt != null) {
                            try {
                                bres = crt.pkinfo.VerifyDataSign(tbsRequest.getEncoded(),
                                                                 signature.value,
                                                                 signatureAlg,
                                                                 null
                                                                );
                                return bres;
                            }catch(CryptoLibException){
                                continue;
                            }
                        }
                    } throw new Interface.ENoInfo("OCSPRequest.VerifySignature: can't find signer. ");

                }
            }throw new Interface.ENoSignature("OCSPRequest.VerifySignature:");
        }
    }
}
