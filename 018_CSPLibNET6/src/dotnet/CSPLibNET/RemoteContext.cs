using CSPLibNET.quicklib2.asn;
using CSPLibNET.quicklib2.asn.dsig;
using CSPLibNET.quicklib2.asn.remote;

namespace CSPLibNET
{
	/// <summary>
	/// Remote signing mode (with data streaming)
	/// </summary>
	public class RemoteContext
	{
		/// <summary>
		/// Built once in the constructor from the certificate; every request and result below goes
		/// through this object.
		/// </summary>
		private RemoteKeyInfo key = null;
		private Certificate cert = null;

		/// <summary>
		/// Create new RemoteContext using Certificate
		/// </summary>
		/// <param name="encodedCert">DER encoded certificate</param>
		public RemoteContext(byte[] encodedCert)
		{
			cert = new Certificate();
			try
			{
				// A decode failure is rethrown as CryptoLibException code 2006, so callers only
				// see that exception type.
				cert.DecodeByteArray(encodedCert);
			}
			catch (EDecode e)
			{
				throw new CryptoLibException(2006, "RemoteContext.DecodeCertificate error: " + e);
			}

			// The key is identified by the certificate's subject key id and carries the
			// certificate's public key info.
			key = new RemoteKeyInfo(cert.getSubjectKeyId());
			key.set(null, cert.pkinfo);
		}

		/// <summary>
		/// Get loaded Certificate
		/// </summary>
		/// <returns>certificate object</returns>
		public Certificate GetCertificate()
		{
			return cert;
		}

		/// <summary>
		/// Get signing request
		/// </summary>
		/// <returns></returns>
		public byte[] GetRequest()
		{
			return key.GetRequests();
		}

		/// <summary>
		/// Get the answer to signing request
		/// </summary>
		/// <param name="remote_response">Candidate's answer from signing device</param>
		public void LoadResponse(byte[] remote_response)
		{
			key.LoadResponses(remote_response);
		}

		/// <summary>
		/// Get the internal key object
		/// </summary>
		public RemoteKeyInfo getKey()
		{
			return key;
		}

		/// <summary>
		/// Create CADES remote signing request, fill UACADESInfo signing attribuites 
		/// </summary>
		/// <param name="data">Data to be signed</param>
		/// <param name="info">Signing attributes</param>
		/// <returns></returns>
		public byte[] RequestCADES(byte[] data, UACADESInfo info)
		{
			// The CADES instance is not kept; the id returned is whatever the key reports as
			// active right after construction.
			new CADES(data, this, info);
			return key.GetActiveRequestId();
		}

		/// <summary>
		/// Create CADES cosign / countersign remote signing request, update UACADESInfo attribuites
		/// </summary>
		/// <param name="c">CADES object to co/countersign</param>
		/// <param name="info">Signing attributes</param>
		/// <returns>request id</returns>
		public byte[] RequestCADESAddSignature(CADES c, UACADESInfo info)
		{
			return c.addSignatureRemote(this, info);
		}

		/// <summary>
		/// Create OCSP request
		/// </summary>
		/// <param name="targetCerts">target certificates</param>
		/// <returns>request id</returns>
		public byte[] RequestOCSPRequest(byte[][] targetCerts)
		{
			return CSP.CreateOCSPRequestRemote(this, targetCerts);
		}

		/// <summary>
		/// Create encryption remote request
	    /// </summary>
		/// <param name="data">Data to be enveloped</param>
		/// <param name="recipientCerts">Recipients of the envelope</param>
		/// <param name="dke">data key entropy</param>
		/// <param name="encryptionScheme">symmetric algoritm to use</param>
		/// <param name="spOptions">PKCS7 settings</param>
		/// <returns>request id</returns>
		public byte[] RequestEncrypted(byte[] data, byte[][] recipientCerts,
			byte[] dke, int encryptionScheme,
			int spOptions)
		{
			return CSP.EncryptDataRemote(data, this, recipientCerts, dke,
				encryptionScheme, spOptions);
		}

		/**
		 * Creae decryption request
		 * @param envelope encrypted data
		 * @param optional originator certificate
		 * @param dke optional DataKeyEntropy attribute
		 * @return request id
		 * @throws CryptoLibException
		 */
		public byte[] RequestDecrypted(byte[] envelope, byte[] certOriginator, byte[] dke)
		{
			return CSP.DecryptDataRemote(envelope, this, certOriginator, dke);
		}

		/// <summary>
		/// retrieve CADES result
		/// CADES must have been created with remote signing request
		/// </summary>
		/// <param name="requestId">request id</param>
		/// <returns>CADES object</returns>
		public CADES GetCADES(byte[] requestId)
		{
			SignatureRequest r = getKey().findSignatureRequest(requestId);

			// A nonzero status from the device becomes the exception code itself.
			if (r.response_status != 0)
				throw new CryptoLibException(r.response_status, "error remote response status");

			// Going through object lets the type test and cast compile between unrelated static
			// types; the check happens at run time.
			if (!((object)r.token is CADES))
				throw new CryptoLibException(2005, "requested id is not a CADES");

			// Removal comes after both checks, so a failed retrieval leaves the request
			// registered.
			getKey().removeSignatureRequest(requestId);

			return (CADES)(object)(r.token);
		}

		/// <summary>
		/// retrieve encoded OCSP request result
		/// OCSP result must have been created with remote signing request
		/// </summary>
		/// <param name="requestId">request id</param>
		/// <returns>encoded OCSP request object</returns>
		public byte[] GetOCSPRequest(byte[] requestId)
		{
			SignatureRequest r = getKey().findSignatureRequest(requestId);

			if (r.response_status != 0)
				throw new CryptoLibException(r.response_status, "error remote response status");

			// Unlike GetCADES, the test is on the wrapped object, not on the token itself.
			if (!(r.token.getObject() is OCSPRequest))
				throw new CryptoLibException(2005, "requested id is not a OCSPRequest");

			try
			{
				// Encoding runs before removal, so an encoding error keeps the request registered.
				byte[] result = r.token.getObject().EncodeByteArray();
				getKey().removeSignatureRequest(requestId);
				return result;
			}
			catch (EEncode e)
			{
				throw new CryptoLibException(2000, "OCSPRequest encoding:" + e);
			}
		}

		/// <summary>
		/// retrieve encoded envelope data
		/// encryption must have been created with remote request
		/// </summary>
		/// <param name="requestId">request id</param>
		/// <returns>encoded envelope</returns>
		public byte[] GetEncrypted(byte[] requestId)
		{
			KeyExchangeRequest r = getKey().findKeyExchangeRequest(requestId);

			if (r.response_status != 0)
				throw new CryptoLibException(r.response_status, "error remote response status");

			// Encryption and decryption both use KeyExchangeRequest; the encryption flag tells
			// them apart and must be true here.
			if (!(r.token.getObject() is CMSEnvelopedData && r.encryption.value == true))
				throw new CryptoLibException(2005, "requested id is not encrypted data");

			byte[] result = r.token.getEncoded();
			getKey().removeKeyExchangeRequest(requestId);
			return result;
		}

		/// <summary>
		/// retrieve decrypted data
		/// encryption must have been created with remote request
		/// </summary>
		/// <param name="requestId">request id</param>
		/// <returns>decrypted data</returns>
		/// <throws>CryptoLibException</throws>
		public byte[] GetDecrypted(byte[] requestId)
		{
			KeyExchangeRequest r = getKey().findKeyExchangeRequest(requestId);

			if (r.response_status != 0)
				throw new CryptoLibException(r.response_status, "error remote response status");

			// Same request type as GetEncrypted, but the encryption flag must be false.
			if (!(r.token.getObject() is CMSEnvelopedData && r.encryption.value == false))
				throw new CryptoLibException(2005, "requested id is not decrypted data");

			CMSEnvelopedData m = (CMSEnvelopedData)(object)r.token.getObject();
			// Decrypts with the key and entropy stored on the request; the request is removed only
			// once this succeeds.
			byte[] result = CMSEnvelopedData.SymmetricDecrypt(r.token, r.decryptionKey, r.decryptionDKE).getBytes();
			getKey().removeKeyExchangeRequest(requestId);
			return result;
		}
	}
}
