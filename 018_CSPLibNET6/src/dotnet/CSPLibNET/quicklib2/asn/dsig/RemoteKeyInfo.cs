using System.Collections.Generic;
using CSPLibNET.quicklib2.asn.remote;

namespace CSPLibNET.quicklib2.asn.dsig
{
	/// <summary>
	/// A request to the remote signer: RequestBase ::= SEQUENCE { id OCTET STRING, ... }. response_status is the
	/// status the remote signer answered with, RemoteKeyInfo.NoResponse until then.
	/// </summary>
	public class RequestBase : Sequence
	{
		public OctetString id = new OctetString();
		public int response_status = RemoteKeyInfo.NoResponse;

		public RequestBase() : base()
		{
			add(id);
		}

		public override object Clone() { return new RequestBase(); }
	}

	/// <summary>
	/// A key to wrap (encryption) or to unwrap (decryption) with the remote private key:
	/// KeyExchangeRequest ::= [1] IMPLICIT SEQUENCE { id, encryption BOOLEAN, exchanger AlgorithmIdentifier
	/// (key agreement with its wrap, or key transport), publicKey OCTET STRING (the other party's), ukm OCTET STRING,
	/// key OCTET STRING }.
	/// </summary>
	public class KeyExchangeRequest : RequestBase
	{
		public ObjectToken token; // the envelope
		public Boolean encryption = new Boolean();
		public ObjectToken exchanger = new ObjectToken();
		public OctetString publicKey = new OctetString();
		public OctetString ukm = new OctetString();
		public OctetString key = new OctetString();
		public byte[] decryptionKey; // the content key the remote signer answered
		public byte[] decryptionDKE;

		public KeyExchangeRequest() : base()
		{
			add(encryption).add(exchanger).add(publicKey).add(ukm).add(key);
			@in(0xA1);
		}

		public KeyExchangeRequest(byte[] _id) : this()
		{
			id.setValue(_id);
		}

		public override object Clone() { return new KeyExchangeRequest(); }
	}

	/// <summary>
	/// A private key held by a remote signer. Signing and key exchange with it make requests instead: each gives
	/// its request id in place of the result, and GetRequests gives the pending requests (SEQUENCE OF SignatureRequest
	/// or KeyExchangeRequest). The answer, LoadResponses, is SEQUENCE OF SEQUENCE { id OCTET STRING, status INTEGER,
	/// value OCTET STRING }: the signature (as the signer gives it), the wrapped key, or the unwrapped content key.
	/// Each answered value takes the place of its id in the object the request was made for.
	/// </summary>
	public class RemoteKeyInfo : PrivateKeyInfo, Interface.PrivateKeyInfo
	{
		public const int NoResponse = 2049;

		public byte[] keyId;
		readonly List<RequestBase> requests = new List<RequestBase>();
		ObjectToken activeToken;
		byte[] activeId;

		public RemoteKeyInfo(byte[] _keyId) : base()
		{
			keyId = _keyId;
		}

		/// <summary>The object the next requests are made for.</summary>
		public void setActiveToken(ObjectToken token)
		{
			activeToken = token;
		}

		public byte[] GetActiveRequestId()
		{
			return activeId;
		}

		byte[] add(RequestBase request)
		{
			request.id.setValue(new Dstu4145Rng().NextBytes(16));
			requests.Add(request);
			activeId = request.id.value;
			return activeId;
		}

		Interface.Signer signer(ObjectToken signerAlg)
		{
			ObjectToken pubkeyAlg = new ObjectToken(signerAlg);
			if (!(pubkeyAlg.getObjectAnyway() is Interface.Signer))
				throw new CryptoLibException(2026, "RemoteKeyInfo: no signer available");
			Interface.Signer s = (Interface.Signer)pubkeyAlg.getObject();
			if (!s.ValidateParameters((Codec)alg.getObject()))
				throw new CryptoLibException(2022, "RemoteKeyInfo: unacceptable signer parameters");
			return s;
		}

		byte[] signatureRequest(byte[] hash, ObjectToken signerAlg, Interface.Signer s)
		{
			SignatureRequest request = new SignatureRequest();
			request.token = activeToken;
			request.hash.setValue(hash);
			request.signerAlg.CopyFrom(signerAlg);
			byte[] id = add(request);
			// a DSTU 4145 signature comes as an encoded OCTET STRING
			return Dstu4145Signer.isDstu(s.getSignerOID()) ? encoded(id) : id;
		}

		/// <summary>The id as an encoded OCTET STRING, the form a DSTU 4145 signature takes.</summary>
		static byte[] encoded(byte[] id)
		{
			return new OctetString { value = id }.EncodeByteArray();
		}

		/// <summary>Hashes the data as the local key would and requests the signature of the hash.</summary>
		public override byte[] EvalDataSign(byte[] message, ObjectToken signerAlg, ObjectToken hasherAlg)
		{
			Interface.Signer s = signer(signerAlg);
			Interface.Hasher hasher = s.getHasher();
			if (hasherAlg != null)
			{
				ObjectToken h = new ObjectToken(hasherAlg);
				if (!(h.getObjectAnyway() is Interface.Hasher))
					throw new CryptoLibException(2025, "RemoteKeyInfo: no hasher available");
				hasher = (Interface.Hasher)h.getObject();
				if (hasher is Interface.StoreDKE && s.getHasher() is Interface.StoreDKE)
					((Interface.StoreDKE)hasher).setDKE(((Interface.StoreDKE)s.getHasher()).getDKE());
			}
			return signatureRequest(hasher.EvalHash(message), signerAlg, s);
		}

		public override byte[] EvalHashSign(byte[] hash, ObjectToken signerAlg)
		{
			return signatureRequest(hash, signerAlg, signer(signerAlg));
		}

		byte[] keyExchangeRequest(bool encryption, ObjectToken exchanger, byte[] key, byte[] publicKey, byte[] ukm, byte[] dke)
		{
			KeyExchangeRequest request = new KeyExchangeRequest();
			request.token = activeToken;
			request.encryption.value = encryption;
			request.exchanger.CopyFrom(exchanger);
			request.publicKey.setValue(publicKey);
			request.ukm.setValue(ukm ?? new byte[0]);
			request.key.setValue(key);
			request.decryptionDKE = dke;
			return add(request);
		}

		static ObjectToken agreement(Interface.KeyExchanger keyExchanger)
		{
			return new ObjectToken(((Interface.StoreOid)keyExchanger).getOID(), (Codec)keyExchanger);
		}

		/// <summary>Requests the key wrapped under the secret agreed with the public key.</summary>
		public new byte[] EncryptKeyAgree(Interface.KeyExchanger keyExchanger, byte[] key, byte[] publicKey, byte[] ukm)
		{
			return keyExchangeRequest(true, agreement(keyExchanger), key, publicKey, ukm, null);
		}

		/// <summary>Requests the key unwrapped under the secret agreed with the public key.</summary>
		public new byte[] DecryptKeyAgree(Interface.KeyExchanger keyExchanger, byte[] key, byte[] publicKey, byte[] ukm)
		{
			return keyExchangeRequest(false, agreement(keyExchanger), key, publicKey, ukm, null);
		}

		/// <summary>Requests the key decrypted by the key transport algorithm (exchanger) with the remote key.</summary>
		public byte[] DecryptKeyTrans(ObjectToken keyTransport, byte[] encryptedKey, byte[] dke)
		{
			return keyExchangeRequest(false, keyTransport, encryptedKey, new byte[0], null, dke);
		}

		/// <summary>The pending requests.</summary>
		public byte[] GetRequests()
		{
			Sequence list = new Sequence();
			foreach (RequestBase r in requests)
				if (r.response_status == NoResponse)
					list.add(r);
			return list.EncodeByteArray();
		}

		public void LoadResponses(byte[] remote_response)
		{
			Sequence response = new Sequence();
			OctetString id = new OctetString();
			ShortInteger status = new ShortInteger();
			OctetString value = new OctetString();
			response.add(id).add(status).add(value);
			Sequence list = new Sequence();
			list.of(response);
			list.DecodeByteArray(remote_response);
			for (int i = 0; i < list.count(); i++)
			{
				Sequence one = (Sequence)list.at(i);
				byte[] rid = ((OctetString)one.at(0)).value;
				RequestBase r = requests.Find(q => Utils.Equals(q.id.value, rid));
				if (r == null)
					throw new CryptoLibException(2012, "RemoteKeyInfo.LoadResponses: no request " + toHexString(rid));
				r.response_status = ((ShortInteger)one.at(1)).value;
				if (r.response_status != 0)
					continue;
				byte[] answer = ((OctetString)one.at(2)).value;
				if (r is SignatureRequest)
				{
					bool dstu = Dstu4145Signer.isDstu(((SignatureRequest)r).signerAlg.getoid());
					Replace(((SignatureRequest)r).token, rid, dstu ? encoded(rid) : null, answer);
				}
				else if (((KeyExchangeRequest)r).encryption.value)
					Replace(((KeyExchangeRequest)r).token, rid, null, answer);
				else
					((KeyExchangeRequest)r).decryptionKey = answer;
			}
		}

		/// <summary>
		/// Puts the answer in place of the id in the object: the encoded form where the encoded id stands, the
		/// inner value (of a DSTU signature) where the id stands.
		/// </summary>
		static void Replace(Codec c, byte[] id, byte[] encodedId, byte[] answer)
		{
			if (c is AnyToken)
			{
				AnyToken t = (AnyToken)c;
				if (encodedId != null && Utils.Equals(t.value, encodedId))
					t.value = answer;
				else if (Utils.Equals(t.value, id))
				{
					OctetString inner = new OctetString { value = answer };
					if (encodedId != null)
						inner.DecodeByteArray(answer);
					t.value = inner.value;
				}
			}
			else if (c is Token.Explicit)
				Replace(((Token.Explicit)c).inner, id, encodedId, answer);
			else if (c is ImplicitToken)
				Replace(((ImplicitToken)c).inner, id, encodedId, answer);
			else if (c is ObjectToken)
			{
				if (((ObjectToken)c).hasObject())
					Replace(((ObjectToken)c).getObject(), id, encodedId, answer);
			}
			else if (c is CMSContent)
				Replace(((CMSContent)c).content, id, encodedId, answer);
			if (c is Constructed)
				foreach (Token child in ((Constructed)c).children)
					Replace(child, id, encodedId, answer);
		}

		public SignatureRequest findSignatureRequest(byte[] requestId)
		{
			SignatureRequest r = requests.Find(q => q is SignatureRequest && Utils.Equals(q.id.value, requestId)) as SignatureRequest;
			if (r == null)
				throw new CryptoLibException(2012, "RemoteKeyInfo: no signature request " + toHexString(requestId));
			return r;
		}

		public KeyExchangeRequest findKeyExchangeRequest(byte[] requestId)
		{
			KeyExchangeRequest r = requests.Find(q => q is KeyExchangeRequest && Utils.Equals(q.id.value, requestId)) as KeyExchangeRequest;
			if (r == null)
				throw new CryptoLibException(2012, "RemoteKeyInfo: no key exchange request " + toHexString(requestId));
			return r;
		}

		public void removeSignatureRequest(byte[] requestId)
		{
			requests.Remove(findSignatureRequest(requestId));
		}

		public void removeKeyExchangeRequest(byte[] requestId)
		{
			requests.Remove(findKeyExchangeRequest(requestId));
		}
	}
}
