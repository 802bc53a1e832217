/*
 * Builds and reads an OCSP response, the ASN.1 sequence of a status and an optional explicit [0]
 * responseBytes that holds a BasicOCSPResponse. The two set methods create a fresh
 * BasicOCSPResponse inside responseBytes from UA info objects. They fill one or many
 * SingleResponse entries, each with a Gost34311 hash algorithm, hex-decoded IDs, a status and
 * thisUpdate. They add a nonce extension when one is given and default producedAt to the current
 * UTC time. The two get methods reverse this and throw CryptoLibException when there is no
 * BasicOCSPResponse or no responder identification. Signing and verifying hand off to the inner
 * BasicOCSPResponse, so responseBytes must be filled first, by a set call or by decoding.
 * includeCert, includeVersion and signerIdent are copied into the inner response only during a set
 * call, so they must be changed before it.
 */
using System;
namespace CSPLibNET
{
	using IdentificationMode = Interface.IdentificationMode;

	/// <summary>
	///  OCSPResponse ::= SEQUENCE {
	///     status                  OCSPResponseStatus,
	///     responseBytes           [0] EXPLICIT ResponseBytes OPTIONAL }
	/// </summary>
	/// 
	public class OCSPResponse : Sequence
	{
		/// <summary>
		/// The constructor adds status and then responseBytes, and that order is the encoding order
		/// of the sequence.
		/// </summary>
		public Enumerated status = new Enumerated();
		public ObjectToken responseBytes = new ObjectToken();

		/// <summary>
		/// Copied into the BasicOCSPResponse only inside the set methods; changing them afterwards
		/// does not touch an already built inner response.
		/// </summary>
		public bool includeCert = true;
		public bool includeVersion = true;
		public Interface.IdentificationMode signerIdent = Interface.IdentificationMode.imBySerialNumber;


		public OCSPResponse()
		{
			add(status);
			// Tag 0x80 marks context-specific [0] with explicit tagging; optional() lets a
			// response with no bytes encode as the status alone.
			add(EXPLICIT(0x80, responseBytes.optional()));
		}

		/// <summary>
		/// Returns a new empty response, not a copy of this one's contents.
		/// </summary>
		public override object Clone()
		{
			return new OCSPResponse();
		}

		/// <summary>
		/// Copies an answer data to new response.
		/// </summary>
		/// <param name="ri"> source answer data </param>
		public void setUAOCSPResponseInfo(UAOCSPResponseInfo ri)
		{
			
			status.value = ri.status;
			
			// Creates the inner object by its OID; the cast on the next line depends on the object
			// being a BasicOCSPResponse.
			responseBytes.CreateObject(BasicOCSPResponse.getoid());
			BasicOCSPResponse bor = (BasicOCSPResponse) responseBytes.getObject();

			// Index -1 leaves the responder ID with no choice made, so this single-entry path
			// names no responder by name or key.
			bor.responderID.select(-1);
			// Cleared so that the response ends up with exactly the one entry built below.
			bor.responses.clear();
			bor.includeCert = includeCert;
			bor.includeVersion = includeVersion;
			bor.signerIdent = signerIdent;

			SingleResponse s = new SingleResponse();
			// The hash algorithm is always the Gost34311 OID. The three hex strings from ri are
			// decoded to raw bytes as given.
			s.certID.hashAlgorithm.CreateObject(Gost34311Hasher.getoid());
			s.certID.serialNumber.value = Codec.fromHexString(ri.certID);
			s.certID.issuerNameHash.value = Codec.fromHexString(ri.issuerNameHash);
			s.certID.issuerKeyHash.value = Codec.fromHexString(ri.issuerKeyHash);
			// Status index 1 is the one branch that also fills the revocation time and reason;
			// updated() is called after the reason value is assigned.
			s.certStatus.select(ri.certStatus);
			if (s.certStatus.index == 1)
			{
				s.statusRevoked.time.setTime(ri.revocationDate);
				s.statusRevoked.reason.value = ri.crlReason;
				s.statusRevoked.reason.updated();
			}
			// Checked only after status and responseBytes have already been changed, so a failure
			// here leaves this object half filled.
			if (ri.thisUpdate == null)
			{
				throw new CryptoLibException(2003, "OCSPResponse.setUAOCSPResponseInfo: thisUpdate field must be set");
			}
			s.thisUpdate.setTime(ri.thisUpdate);
			bor.responses.add(s);

			if (ri.nonce != null)
			{
				// The nonce extension is added only when a nonce is supplied; put's result is
				// checked for null before the nonce is set.
				OcspNonceExt nonce = (OcspNonceExt) bor.extensions.put(OcspNonceExt.getoid());
				if (nonce != null)
				{
					nonce.setNonce(ri.nonce);
				}
			}

			if (ri.producedAt == null)
			{
				// The generated time is written back into the caller's ri, so the caller can see
				// which producedAt was used.
				ri.producedAt = getNow();
			}
			bor.producedAt.setTime(ri.producedAt);

		} // end of method setUAOCSPResponseInfo

		/// <summary>
		/// Multi-entry form of setUAOCSPResponseInfo that also fills the responder ID. It also
		/// rewrites this object's own signerIdent field, which later set calls then copy.
		/// </summary>
		public void setUAOCSPResponseInfos(UAOCSPResponseInfos responseInfos)
		{
			UAOCSPBasicResponseInfo basicInfo = responseInfos.basicInfo;
			UAOCSPCertInfo[] certInfos = responseInfos.certInfos;

            status.value = basicInfo.status;

			responseBytes.CreateObject(BasicOCSPResponse.getoid());
			BasicOCSPResponse bor = (BasicOCSPResponse) responseBytes.getObject();

            // A key identifier wins over a subject. If neither is given, the responder ID is left
            // unchosen (index -1) and imAsIs is used.
            if (basicInfo.signerKeyIdentifier != null)
            {
				bor.responderID.select(1);
				bor.byKey.setBytes(Codec.fromHexString(basicInfo.signerKeyIdentifier));
				signerIdent = IdentificationMode.imByKeyId;
			}
            else if (basicInfo.signerSubject != null)
            {
				bor.responderID.select(0);
				Certificate.setUASubjectInfo(basicInfo.signerSubject, bor.byName);
				signerIdent = IdentificationMode.imBySerialNumber;
			}
            else
            {
				bor.responderID.select(-1);
				signerIdent = IdentificationMode.imAsIs;
			}
			bor.responses.clear();
			bor.includeCert = includeCert;
			bor.includeVersion = includeVersion;
			bor.signerIdent = signerIdent;
            
            // A null certInfos array yields a response with no entries. If entry i lacks
            // thisUpdate, entries 0 to i-1 are already added when the exception is thrown.
            if (certInfos != null)
            {
                for (int i = 0; i < certInfos.Length; i++)
                {
                    UAOCSPCertInfo certInfo = certInfos[i];
                    SingleResponse s = new SingleResponse();
                    s.certID.hashAlgorithm.CreateObject(Gost34311Hasher.getoid());
                    s.certID.serialNumber.value = Codec.fromHexString(certInfo.certID);
                    s.certID.issuerNameHash.value = Codec.fromHexString(certInfo.issuerNameHash);
                    s.certID.issuerKeyHash.value = Codec.fromHexString(certInfo.issuerKeyHash);
                    s.certStatus.select(certInfo.certStatus);
                    if (s.certStatus.index == 1)
                    {
                        s.statusRevoked.time.setTime(certInfo.revocationDate);
                        s.statusRevoked.reason.value = certInfo.crlReason;
                        s.statusRevoked.reason.updated();
                    }
                    if (certInfo.thisUpdate == null)
                    {
                        throw new CryptoLibException(2003, "OCSPResponse.setUAOCSPResponseInfo: thisUpdate field must be set");
                    }
                    s.thisUpdate.setTime(certInfo.thisUpdate);
                    bor.responses.add(s);
                }
			}
            if (basicInfo.nonce != null)
            {
				OcspNonceExt nonce = (OcspNonceExt) bor.extensions.put(OcspNonceExt.getoid());
				if (nonce != null)
				{
					nonce.setNonce(basicInfo.nonce);
				}
			}

            if (basicInfo.producedAt == null)
            {
				// As in the single form, the default time is stored back into the caller's
				// basicInfo.
				basicInfo.producedAt = getNow();
			}
			bor.producedAt.setTime(basicInfo.producedAt);

		} // end of method setUAOCSPResponseInfos

		/// <summary>
		/// Returns an answer data.
		/// </summary>
		/// <returns> the answer data </returns>
		public UAOCSPResponseInfo getUAOCSPResponseInfo()
		{
			// Reverses setUAOCSPResponseInfo and requires exactly one SingleResponse; a response
			// with zero or two entries throws, with the count in the message.
			UAOCSPResponseInfo ri = new UAOCSPResponseInfo();
			ri.status = status.value;
			if (responseBytes.getObject() is BasicOCSPResponse)
			{
				BasicOCSPResponse bor = (BasicOCSPResponse) responseBytes.getObject();

				ri.signerKeyIdentifier = null;
				ri.signerName = null;


				// Responder index 0 fills signerName and index 1 fills signerKeyIdentifier (left
				// null if the key bytes are null); an unchosen ID (-1) throws.
				switch (bor.responderID.index)
				{
					case 0: // byName
						ri.signerName = Certificate.getUASubjectInfo(bor.byName);
						break;

					case 1: // byKey
						if (bor.byKey.value != null)
						{
							ri.signerKeyIdentifier = Codec.toHexString(bor.byKey.value);
						}
						break;

					default:
						throw new CryptoLibException(2006, "OCSPResponse.getUAOCSPResponseInfo: No signer identification in Ocsp response");
				} // end of switch

				ri.producedAt = bor.producedAt.getTime();

				if (bor.responses.count() != 1)
				{
					throw new CryptoLibException(2003, "OCSPResponse.getUAOCSPResponseInfo: can't export request list of size: " + bor.responses.count());
				}

				SingleResponse s = (SingleResponse)bor.responses.at(0);
				// A null entry still returns ri, with the status and time already set and the
				// certificate fields left unset.
				if (s != null)
				{
					ri.certID = Codec.toHexString(s.certID.serialNumber.value);
					ri.issuerNameHash = Codec.toHexString(s.certID.issuerNameHash.value);
					ri.issuerKeyHash = Codec.toHexString(s.certID.issuerKeyHash.value);
					ri.certStatus = s.certStatus.index;
					if (s.certStatus.index == 1)
					{
						ri.revocationDate = s.statusRevoked.time.getTime();
						ri.crlReason = s.statusRevoked.reason.value;
					}
					ri.thisUpdate = s.thisUpdate.getTime();
				}
				return ri;
			}
			else
			{
				throw new CryptoLibException(2006, "OCSPResponse.getUAOCSPResponseInfo: no BasicOCSPResponse");
			}
		} // end of method getUAOCSPResponseInfo

		/// <summary>
		/// Reverses setUAOCSPResponseInfos for any number of entries and also reads the nonce,
		/// which the single form does not return.
		/// </summary>
		public UAOCSPResponseInfos getUAOCSPResponseInfos()
		{
			UAOCSPBasicResponseInfo basicInfo = new UAOCSPBasicResponseInfo();
			basicInfo.status = status.value;
			if (responseBytes.getObject() is BasicOCSPResponse)
			{
				BasicOCSPResponse bor = (BasicOCSPResponse) responseBytes.getObject();

				switch (bor.responderID.index)
				{
					case 0: // byName
						basicInfo.signerSubject = Certificate.getUASubjectInfo(bor.byName);
						break;

					case 1: // byKey
						if (bor.byKey.value != null)
						{
							basicInfo.signerKeyIdentifier = Codec.toHexString(bor.byKey.value);
						}
						break;

					default:
						throw new CryptoLibException(2006, "OCSPResponse.getUAOCSPResponseInfos: No signer identification in Ocsp response");
				} // end of switch

				basicInfo.producedAt = bor.producedAt.getValue();

				// The nonce is read only when the extensions field is present, so a response with
				// no extensions yields a null nonce.
				if (!bor.extensions.isoptional())
				{
					OcspNonceExt nonce = (OcspNonceExt) bor.extensions.get(OcspNonceExt.getoid());
					if (nonce != null)
					{
						basicInfo.nonce = nonce.getNonce();
					}
				}

                // Stays null when there are no responses. A null entry still produces an empty
                // UAOCSPCertInfo at its index, so indexes line up with the responses.
                UAOCSPCertInfo[] certInfos = null;
                if (bor.responses.count() > 0) {
					certInfos = new UAOCSPCertInfo[bor.responses.count()];
					for (int i = 0; i < bor.responses.count(); i++)
                    {
						SingleResponse s = (SingleResponse) bor.responses.at(i);
						UAOCSPCertInfo ci = new UAOCSPCertInfo();
                        if (s != null)
                        {
							ci.certID = Codec.toHexString(s.certID.serialNumber.value);
							ci.issuerNameHash = Codec.toHexString(s.certID.issuerNameHash.value);
							ci.issuerKeyHash = Codec.toHexString(s.certID.issuerKeyHash.value);
							ci.certStatus = s.certStatus.index;
                            if (s.certStatus.index == 1)
                            {
								ci.revocationDate = s.statusRevoked.time.getTime();
								ci.crlReason = s.statusRevoked.reason.value;
							}
							ci.thisUpdate = s.thisUpdate.getTime();
						}
						certInfos[i] = ci;
					}
				}

				return new UAOCSPResponseInfos(basicInfo, certInfos);
			}
			else
			{
				throw new CryptoLibException(2006, "OCSPResponse.getUAOCSPResponseInfo: no BasicOCSPResponse");
			}
		} // end of method getUAOCSPResponseInfos

		/// <summary>
		/// Sets the signature in OCSP response.
		/// </summary>
		/// <param name="sk"> The private key. </param>
		/// <param name="signer"> Signer certificate. </param>
		/// <exception cref="CryptoLibException"> in case of error </exception>
		public void SetSignature(Interface.PrivateKeyInfo sk, Certificate signer)
		{
			// Needs a BasicOCSPResponse already inside responseBytes; call a set method or decode
			// first.
			if (responseBytes.getObject() is BasicOCSPResponse)
			{
				((BasicOCSPResponse) responseBytes.getObject()).SetSignature(sk, signer);
			}
			else
			{
				throw new CryptoLibException(2006, "OCSPResponse.SetSignature: no BasicOCSPResponse");
			}
		}

		/// <summary>
		/// Verifies the signature in OCSP response.
		/// </summary>
		/// <param name="signer"> Signer certificate. </param>
		/// <returns> true, if signature is verified </returns>
		/// <exception cref="CryptoLibException"> in case of error </exception>
		public bool VerifySignature(Certificate signer)
		{
			// Checks hasObject before the type test, so an absent optional responseBytes throws
			// CryptoLibException here.
			if (responseBytes.hasObject() && responseBytes.getObject() is BasicOCSPResponse)
			{
				return ((BasicOCSPResponse) responseBytes.getObject()).VerifySignature(signer);
			}
			else
			{
				throw new CryptoLibException(2006, "OCSPResponse.VerifySignature: no BasicOCSPResponse");
			}
		}

		public BasicOCSPResponse getBasicOCSPResponse()
		{
			// Unlike the methods above, this does no type check; an inner object of another type
			// makes the cast throw InvalidCastException.
			return (BasicOCSPResponse) responseBytes.getObject();
		}

		/// <summary>
		/// Copies an basic response data to new response.
		/// </summary>
		/// <param name="data"> source answer data </param>
		internal void setBasicOCSPResponseData(BasicOCSPResponseCache data)
		{
			setBasicOCSPResponseData(data.getValue());

		} // end of method setBasicOCSPResponseData

		internal void setBasicOCSPResponseData(byte[] data)
		{
			
			// Status is forced to 0 before the inner object is created and filled with the given
			// encoded bytes through SetData.
			status.value = 0;
			
			responseBytes.CreateObject(BasicOCSPResponse.getoid());
			((BasicOCSPResponse) responseBytes.getObject()).SetData(data);

		} // end of method setBasicOCSPResponseData

		internal string getNow()
		{
			// Builds a 15-character UTC time, four year digits followed by two digits each for
			// month, day, hour, minute and second, then 'Z'.
			DateTime calendar = DateTime.UtcNow;
			string year = calendar.Year.ToString();
			char[] date = new char[15]; // Format YYYYMMDDHHMMSSZ

			// Copies the first four characters of the year text, which assumes a four-digit year.
			date[0] = year[0];
			date[1] = year[1];
			date[2] = year[2];
			date[3] = year[3];
			add00(date, 4, (calendar.Month));
			add00(date, 6, calendar.Day);
			add00(date, 8, calendar.Hour);
			add00(date, 10, calendar.Minute);
			add00(date, 12, calendar.Second);
			date[14] = 'Z';
			return new string(date);
		} // end of method getNow

		internal void add00(char[] date, int offset, int value)
		{
			// Writes two digits at offset and pads one-digit values with '0': 7 gives "07" and 45
			// gives "45". The callers pass values from 1 to 59 at most, so two digits always fit.
			string str = value.ToString();
			date[offset] = (str.Length > 1 ? str[0] : '0');
			date[offset + 1] = str[str.Length - 1];
		}
	} // end of class OCSPResponse
}
