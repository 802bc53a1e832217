/*
 * Models SubjectPublicKeyInfo, a sequence of an algorithm token and the public key as a bit
 * string. Operations resolve the algorithm object from alg and cast it to Signer, Hasher, Cypher
 * or AsymmetricKeyGenerator, passing the raw key bytes from publicKey each time. Failures usually
 * surface as CryptoLibException with a numeric code, often wrapping the original exception text.
 * Key generation stores the new public key in this object and ties the private key to it.
 */
using System;
namespace CSPLibNET
{
	/// <summary>
	/// SubjectPublicKeyInfo  ::=  SEQUENCE  {
	/// 	Algorithm          OBJECT_TOKEN,
	/// 	publicKey          BIT_STRING  }
	/// </summary>
	/// 
	public class PublicKeyInfo : Sequence, Interface.ByteStorage
	{
		/// <summary>
		/// alg and then publicKey are added in that order, which is the encoding order. The key
		/// bytes are reached through getBytes and setBytes.
		/// </summary>
		public ObjectToken alg = new ObjectToken();
		internal BitString publicKey = new BitString();

		public PublicKeyInfo()
		{
			add(alg).add(publicKey);
		}

		public virtual byte[] getBytes()
		{
			return publicKey.value;
		}

		public virtual void setBytes(byte[] value)
		{
			publicKey.value = value;
		}

		public override object Clone()
		{
			return new PublicKeyInfo();
		}

		public virtual Interface.Signer getSigner()
		{
			return (Interface.Signer) alg.getObjectAnyway();
		}

		public string getSignerOID()
		{
			// With no resolved object it falls back to the token's own OID; otherwise the resolved
			// signer reports its OID.
			if (!alg.hasObject())
			{
				return alg.getoid();
			}
			else
			{
				return ((Interface.Signer) alg.getObjectAnyway()).getSignerOID();
			}
		}

		public virtual Interface.Hasher getHasher()
		{
				 Interface.Signer signer = (Interface.Signer)alg.getObjectAnyway();
				 Interface.Hasher theHasher = signer.getHasher();
				 return theHasher;
		}

		/// <summary>
		/// Builds new tokens from signerAlg and hasherAlg and resolves them. Both the signer and
		/// the hasher must accept this key's algorithm parameters, or code 2022 is thrown. A null
		/// hasherAlg uses the signer's own hasher.
		/// </summary>
		public virtual bool VerifyDataSign(byte[] message, byte[] sign, ObjectToken signerAlg, ObjectToken hasherAlg)
		{
			ObjectToken signerToken = new ObjectToken(signerAlg);
			signerToken.getObjectAnyway();
			if (signerToken.getObject() is Interface.Signer)
			{
				Interface.Signer signer = (Interface.Signer) signerToken.getObject();
				if (!signer.ValidateParameters(alg.getObject()))
				{
					throw new CryptoLibException(2022, "PublickeyInfo::VerifyDataSign. Unacceptable signer parameters");
				}
				if (hasherAlg != null)
				{
					ObjectToken hasherToken = new ObjectToken(hasherAlg);
					hasherToken.getObjectAnyway();
					if (hasherToken.getObject() is Interface.Hasher)
					{
						Interface.Hasher md = (Interface.Hasher) hasherToken.getObject();
						hasherToken.getObjectAnyway();
						if (!md.ValidateParameters(alg.getObject()))
						{
							throw new CryptoLibException(2022, "PublickeyInfo::VerifyDataSign. Unacceptable hasher parameters");
						}
						return signer.VerifyDataSign(message, md, sign, getBytes());
					}
					else
					{
						throw new CryptoLibException(2025, "PublickeyInfo::VerifyDataSign. No hasher available");
					}
				}
				else
				{
					return signer.VerifyDataSign(message, signer.getHasher(), sign, getBytes());
				}
			}
			else
			{
				throw new CryptoLibException(2026, "PublickeyInfo::VerifyDataSign. No verifier available");
			}
		}

		public virtual byte[] EncryptKey(byte[] key)
		{
			// Uses getObject, not getObjectAnyway, so the algorithm object must already be
			// resolved for it to count as a Cypher.
			if (alg.getObject() is Interface.Cypher)
			{
				return ((Interface.Cypher) alg.getObject()).Encrypt(key, getBytes());
			}
			else
			{
				throw new CryptoLibException(2029, "PublicKeyInfo::EncryptKey. No Cypher available");
			}
		}

		public virtual byte[] EvalDataHash(byte[] message)
		{
			try
			{
				return ((Interface.Signer) alg.getObject()).getHasher().EvalHash(message);
			}
			catch (Exception e)
			{
				// Any failure, including a failed cast to Signer, becomes code 2025.
				throw new CryptoLibException(2025, "no hasher available: " + e);
			}
		}

		public virtual bool VerifyHashSign(byte[] hash, byte[] sign)
		{
			try
			{
				return ((Interface.Signer) alg.getObject()).VerifySign(hash, sign, getBytes());
			}
			catch (Exception e)
			{
				throw new CryptoLibException(2043, "VerifyHashSign: " + e);
			}
		}

		public virtual bool VerifyKeyPair(byte[] privateKey)
		{
			try
			{
				return ((Interface.Signer) alg.getObject()).VerifyKeyPair(privateKey, getBytes());
			}
			catch (Exception e)
			{
				throw new CryptoLibException(2006, "VerifyKeyPair:" + e);
			}
		}

		/// <summary>
		/// Generates a new key pair.
		/// </summary>
		/// <returns> created private key info. The Public key is loaded in the current object.
		///  </returns>
		public virtual PrivateKeyInfo GenerateNewKey(byte[] enthropy)
		{
			// The 2026 exception thrown inside this try is caught by the catch below and rethrown
			// as code 2047.
			try
			{
				Interface.AsymmetricKeyGenerator generator = (Interface.AsymmetricKeyGenerator) alg.getObject();
				Interface.KeyPair keyPair = generator.GenerateKeyPair(enthropy);
				// The public key is stored before the null check, so this object holds the new key
				// even when that check throws.
				setBytes(keyPair.publicKey);
				if (publicKey.value == null)
				{
					throw new CryptoLibException(2026, "wrong publickey format.");
				}
				PrivateKeyInfo result = new PrivateKeyInfo(keyPair.privateKey, this);
				return result;
			}
			catch (Exception e)
			{
				throw new CryptoLibException(2047, "GenerateNewKey: " + e);
			}
		}


		/// <summary>
		/// Returns a key identifier.
		/// </summary>
		/// <returns> key id </returns>
		public byte[] getKeyId()
		{
			try
			{
				// The key ID is a hash of the bit string body alone. It uses SHA-1 when the signer
				// OID is "1.2.840.113549.1.1.1", and the signer's own hasher through EvalDataHash
				// otherwise.
				bytesink sink = new bytesink();
				publicKey.EncodeBody(sink);
				if (alg.getObject() is Interface.Signer && Codec.Equals(((Interface.Signer) alg.getObject()).getSignerOID(), "1.2.840.113549.1.1.1"))
				{
					return BaseHasher.SHA1.EvalHash(sink.getBytes());
				}
				return EvalDataHash(sink.getBytes());
			}
			catch (Exception e)
			{
				throw new CryptoLibException(2000, "PublicKeyInfo.getKeyId: " + e);
			}
		}

		/// <summary>
		/// One shared static instance.
		/// </summary>
		public static PublicKeyInfo factory = new PublicKeyInfo();

		public void Import(byte[] encodedAlg, byte[] newPublicKey)
		{
			try
			{
				alg.DecodeByteArray(encodedAlg);
			}
			catch (EDecode e)
			{
				// Decoding errors in the algorithm become code 2006; other exception types pass
				// through unwrapped.
				throw new CryptoLibException(2006, "PublicKeyInfo::Import error " + e);
			}
			if (newPublicKey != null)
			{
				setBytes(newPublicKey);
			}
			else
			{
				// A null key is stored as an empty array rather than null.
				publicKey.value = new byte[0];
			}
		}

		public void GenerateNewKeys(Interface.PrivateKeyInfo prvKI, int keysize)
		{
			if (alg.hasObject() && alg.getObject() is Interface.AsymmetricKeyGenerator)
			{
				Interface.AsymmetricKeyGenerator generator = (Interface.AsymmetricKeyGenerator) alg.getObject();
				// No entropy is passed here, unlike GenerateNewKey.
				Interface.KeyPair keyPair = generator.GenerateKeyPair(null);
				setBytes(keyPair.publicKey);
				// prvKI is filled only when the algorithm object is a Signer; otherwise the public
				// key changes but prvKI is left as it was.
				if (alg.hasObject() && alg.getObject() is Interface.Signer)
				{
					if (Utils.Equals(((Interface.Signer) alg.getObject()).getSignerOID(), "1.2.840.113549.1.1.1"))
					{
						// For that OID, alg is recreated with it while prvKI.set runs, then set
						// back to the previous signer OID.
						string old_oid = alg.getSignerOID();
						alg.CreateObject("1.2.840.113549.1.1.1");
						prvKI.set(keyPair.privateKey, this);
						alg.CreateObject(old_oid);
					}
					else
					{
						prvKI.set(keyPair.privateKey, this);
					}
				}
			}
			else
			{
				throw new CryptoLibException(2026, "PublicKeyInfo::GenerateNewKeys. No key generator available");
			}
		}
	} // end of class PublicKeyInfo
}
