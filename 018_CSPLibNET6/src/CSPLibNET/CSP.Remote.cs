namespace CSPLibNET
{
	/// <summary>
	/// Requests to a remote signer (RemoteContext): each gives the id of its request.
	/// </summary>
	public static partial class CSP
	{
		/// <summary>
		/// The content ciphers of EncryptDataRemote's encryptionScheme: 0 GOST 28147 CFB, 1 DSTU 7624 CFB (256),
		/// 2 AES-256-CBC.
		/// </summary>
		public static readonly string[] EncryptionSchemes = { Gost28147Cypher.CFBOID, Dstu7624G256.CFBOID, AESCypher.OID256[Constants.MODE_CBC] };

		static Certificate Decode(byte[] encoded)
		{
			Certificate cert = new Certificate();
			cert.DecodeByteArray(encoded);
			return cert;
		}

		/// <summary>An OCSP request for the certificates, signed by the remote key.</summary>
		public static byte[] CreateOCSPRequestRemote(RemoteContext ctx, byte[][] targetCerts)
		{
			Certificate[] certs = new Certificate[targetCerts.Length];
			for (int i = 0; i < certs.Length; i++)
				certs[i] = Decode(targetCerts[i]);
			OCSPRequest request = new OCSPRequest();
			request.Import(certs);
			ctx.getKey().setActiveToken(new ObjectToken(Constants.ad_ocspOID, request));
			request.SetSignature(ctx.GetCertificate(), ctx.getKey());
			return ctx.getKey().GetActiveRequestId();
		}

		/// <summary>
		/// Envelopes the data for the recipients by key agreement with the remote key (DSTU 4145 with GOST 34.311,
		/// or EC with SHA-256); spOptions are the options of CMSEnvelopedData.EncryptKey (2: include the certificate).
		/// </summary>
		public static byte[] EncryptDataRemote(byte[] data, RemoteContext ctx, byte[][] recipientCerts, byte[] dke, int encryptionScheme, int spOptions)
		{
			ObjectToken envelope = new ObjectToken();
			ctx.getKey().setActiveToken(envelope);
			byte[] key = CMSEnvelopedData.SymmetricEncryptData(envelope, new CMSContent(data), dke, EncryptionSchemes[encryptionScheme]);
			string keyAgreement = ctx.GetCertificate().pkinfo.alg.getObject() is Dstu4145Signer ? "1.2.804.2.1.1.1.1.3.4" : "1.3.132.1.11.1";
			foreach (byte[] recipient in recipientCerts)
				CMSEnvelopedData.EncryptKey(envelope, key, ctx.GetCertificate(), ctx.getKey(), Decode(recipient), dke, keyAgreement, spOptions);
			return ctx.getKey().GetActiveRequestId();
		}

		/// <summary>
		/// Asks the remote key for the content key of the envelope: the key agreed with the originator (its
		/// certificate, the one in the envelope, or its key there) or sent by key transport.
		/// </summary>
		public static byte[] DecryptDataRemote(byte[] envelope, RemoteContext ctx, byte[] certOriginator, byte[] dke)
		{
			ObjectToken token = new ObjectToken();
			token.DecodeByteArray(envelope);
			if (!(token.getObject() is CMSEnvelopedData))
				throw new CryptoLibException(2006, "DecryptDataRemote: not an enveloped data");
			CMSEnvelopedData data = (CMSEnvelopedData)token.getObject();
			Certificate own = ctx.GetCertificate();
			Certificate originator = certOriginator != null ? Decode(certOriginator)
				: data.originatorInfo.certs.count() > 0 ? (Certificate)data.originatorInfo.certs.at(0) : null;
			quicklib2.asn.dsig.RemoteKeyInfo key = ctx.getKey();
			key.setActiveToken(token);
			for (int i = 0; i < data.recipientInfos.count(); i++)
			{
				RecipientInfo recip = (RecipientInfo)data.recipientInfos.at(i);
				if (recip.index == 0)
				{
					KeyTransRecipientInfo ktri = recip.ktri;
					if (ktri.rid.index == 0 ? CMSContent.Same(ktri.issuerAndSerialNumber, own) : CMSContent.Same(ktri.subjectKeyIdentifier, own))
						return key.DecryptKeyTrans(ktri.encrAlg, ktri.encryptedKey.value, dke);
					continue;
				}
				KeyAgreeRecipientInfo kari = recip.kari;
				PublicKeyInfo pki = kari.originator.index == 2 ? kari.originatorKey : originator?.pkinfo;
				if (pki == null || !(kari.encrAlg.getObject() is Interface.KeyExchanger))
					continue;
				for (int j = 0; j < kari.keys.count(); j++)
				{
					RecipientEncryptedKey rk = (RecipientEncryptedKey)kari.keys.at(j);
					if (rk.rid.index == 0 ? CMSContent.Same(rk.issuerAndSerialNumber, own) : CMSContent.Same(rk.subjectKeyIdentifier, own))
					{
						key.DecryptKeyAgree((Interface.KeyExchanger)kari.encrAlg.getObject(), rk.encryptedKey.value, pki.getBytes(), kari.ukm.value);
						key.findKeyExchangeRequest(key.GetActiveRequestId()).decryptionDKE = dke;
						return key.GetActiveRequestId();
					}
				}
			}
			throw new CryptoLibException(2012, "DecryptDataRemote: no recipient with the key of " + Codec.toHexString(own.getSubjectKeyId()));
		}
	}
}
