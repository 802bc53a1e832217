/*
 * RSA signing, verification and encryption over keys given as encoded PublicKey (n, e) or
 * PrivateKey sequences. Each operation decodes the key, derives a block length from the modulus
 * with round16, and builds a PKCS#1 v1.5-style padded block one byte shorter than that length. It
 * then runs RSA.Function with the bytes reversed on the way in and again on the way out.
 * Signatures wrap the hash with the hasher's OID before padding, and encryption uses random
 * nonzero padding. Failures are rethrown as CryptoLibException with a code for each operation.
 */
using System;

namespace CSPLibNET
{
    public class RSASigner : Null, Interface.Signer, Interface.AsymmetricKeyGenerator, Interface.Cypher
    {
        public class PublicKey : Sequence
        {
            public LongInteger n = new LongInteger();
            public LongInteger e = new LongInteger();
            public PublicKey(){
                add(n).add(e);
            }
        }

        /// <summary>
        /// Fields are listed in encoding order; the operations here read only n and d.
        /// </summary>
        public class PrivateKey : Sequence
        {
            public LongInteger version = new LongInteger();
            public LongInteger n = new LongInteger();
            public LongInteger e = new LongInteger();
            public LongInteger d = new LongInteger();
            public LongInteger p = new LongInteger();
            public LongInteger q = new LongInteger();
            public LongInteger exp1 = new LongInteger();
            public LongInteger exp2 = new LongInteger();
            public LongInteger coeff = new LongInteger();
            public PrivateKey(){
                add(version).add(n).add(e).add(d).add(p).add(q).add(exp1).add(exp2).add(coeff);
            }
        }

        public const String RSAOID		= "1.2.840.113549.1.1.1";
        public const String MD2RSAOID		= "1.2.840.113549.1.1.2";
        public const String MD4RSAOID		= "1.2.840.113549.1.1.3";
        public const String MD5RSAOID		= "1.2.840.113549.1.1.4";
        public const String SHA1RSAOID	= "1.2.840.113549.1.1.5";
        public const String SHA256RSAOID	= "1.2.840.113549.1.1.11";
        public const String SHA384RSAOID	= "1.2.840.113549.1.1.12";
        public const String SHA512RSAOID	= "1.2.840.113549.1.1.13";
        public const String RSAOID_BASE	= "1.2.840.113549.1.1.";
        /// <summary>
        /// EvalSign and VerifySign use this hasher's OID in the padding. The Data variants use the
        /// hasher passed in instead.
        /// </summary>
        public Interface.Hasher hasher;

        /// <summary>
        /// A prefix test only, so every OID under the base arc counts, including the signature
        /// variants.
        /// </summary>
        public static bool isRsa(String oid) {
            return Codec.StartsWith(oid, RSAOID_BASE);
        }

        public RSASigner(){
            // The default hasher is SHA-1.
            hasher = new BaseHasher(MessageDigest.DigestType.SHA1);
            optional();
        }

        public RSASigner(Interface.Hasher newhasher){
            hasher = newhasher;
            optional();
        }

        /// <summary>
        /// The clone shares the same hasher object.
        /// </summary>
        public override object Clone() {
            return new RSASigner(hasher);
        }

        public virtual bool ValidateParameters(Codec @params) {
            return @params is RSASigner;
        }

        public virtual void DropParameters() { /* ignore */ }

        public static String getoid() {
            return RSAOID;
        }

        public virtual String getSignerOID() {
            return getoid();
        }

        public virtual String getCypherOID() {
            return getoid();
        }

        public virtual Int32 GetKeyLength() {
            return 0;
        }

        public virtual Interface.Hasher getHasher() {
            return hasher;
        }

        /// <summary>
        /// Rounds the modulus length to the nearest multiple of 16: 256 gives 256, a 257-byte value
        /// with a leading zero gives 256, and 129 gives 128.
        /// </summary>
        internal Int32 round16(Int32 n) {
            return (n+8) & -16;
        }

        /// <summary>
        /// Lays out the header, the padding, a zero separator and m in emlen bytes. The padding is
        /// emlen - m.Length - 2 bytes long: 0xFF bytes for header 1 and random nonzero bytes for
        /// header 2. Example: emlen 255 and a 35-byte m give 218 padding bytes.
        /// </summary>
        internal static byte[] EM_PKCS1(byte[] m, Int32 emlen, byte header) {
            byte[] em = new byte[emlen];
            Int32 i = 0;
            em[i++] = header;
            byte[] rnd = new byte[1];
            System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create();
            for( ; i< emlen-m.Length-1; i++) {
            	em[i] = 0xFF;
            	if (header == 2) {
            		// Draws again whenever the byte is zero, so the padding never contains the
            		// separator value.
            		do { rng.GetBytes(rnd); } while (rnd[0] == 0);
            		em[i] = rnd[0];
            	}
            }
            em[i++] = 0x00;
            for (Int32 j = 0; j < m.Length; j++) {
            	em[i] = m[j];
            	i++;
            }
            return em;
        }

        /// <summary>
        /// Encodes the algorithm token and the hash as a sequence (algorithm, octet string), then
        /// pads it as EM_PKCS1 does with header 1: 0xFF bytes fill emlen - encoded length - 2
        /// positions before the zero separator.
        /// </summary>
        public static byte[] EMSA_PKCS1(byte[] m, Int32 emlen, ObjectToken hasher) {
            Sequence tseq  = new Sequence();
            OctetString octets = new OctetString();
            tseq.add(hasher).add(octets);
            octets.value = m;
            byte[] m2 = tseq.getEncoded();
            byte[] em = new byte[emlen];
            Int32 i = 0;
            em[i++] = 1;
            for(Int32 j = 0; j < emlen-m2.Length-2; j++) {
                em[i++] = 0xFF;
            }
            em[i++] = 0;
            System.Array.Copy(m2, 0, em, i, m2.Length);
            return em;
        }

        public static byte[] EMSA_PKCS1(byte[] m, Int32 emlen) {
            return EM_PKCS1(m, emlen, 1);
        }

        public static byte[] EME_PKCS1(byte[] m, Int32 emlen) {
            return EM_PKCS1(m, emlen, 2);
        }

        /// <summary>
        /// Signs a precomputed hash. It decodes the private key, pads the hash with this object's
        /// hasher OID into emlen-1 bytes, and raises the result to d mod n.
        /// </summary>
        public virtual byte[] EvalSign(byte[] hash, byte[] privateKey) {
            try{
                PrivateKey sk = new PrivateKey();
                sk.DecodeByteArray(privateKey);
                int emlen = round16(sk.n.value.Length);
                ObjectToken hasher = new ObjectToken();
                hasher.CreateObject(getHasher().getHasherOID());
                // Bytes are reversed on the way into RSA.Function and reversed again on the way
                // out.
                return Codec.reverse
                        ( RSA.Function
                            ( Codec.reverse(EMSA_PKCS1(hash, emlen-1, hasher))
                            , sk.d.value
                            , sk.n.value
                            )
                        );
            }catch(Exception ex){
                throw new CryptoLibException(2042, "RSASigner.EvalSign: "+ex);
            }
        }

        /// <summary>
        /// Recovers the block with e and n, rebuilds the expected padded block for the hash, and
        /// compares the first emlen-1 bytes. A signature made under a different hasher OID does not
        /// match.
        /// </summary>
        public virtual bool VerifySign(byte[] hash, byte[] sign, byte[] publicKey) {
            try{
                PublicKey k = new PublicKey();
                k.DecodeByteArray(publicKey);
                int emlen = round16(k.n.value.Length);
                byte[] var = Codec.reverse
                        ( RSA.Function
                            ( Codec.reverse(sign)
                            , k.e.value
                            , k.n.value
                            )
                        );
                ObjectToken hasher = new ObjectToken();
                hasher.CreateObject(getHasher().getHasherOID());
                byte[] etalon = EMSA_PKCS1(hash, emlen-1, hasher);
                return Utils.Equals(var, 0, etalon, 0, emlen-1);
            }catch(Exception ex){
                throw new CryptoLibException(2043, "RSASigner.VerifySign: "+ex);
            }
        }

        /*
        * DataHash.
        */
        public virtual byte[] EvalDataSign(byte[] message, Interface.Hasher exthasher, byte[] privateKey) {
            try{
                // Hashes the message with exthasher and signs it as EvalSign does, but embeds
                // exthasher's OID instead of the stored hasher's.
                byte[] hash = exthasher.EvalHash(message);
                PrivateKey sk = new PrivateKey();
                sk.DecodeByteArray(privateKey);
                int emlen = round16(sk.n.value.Length);
                ObjectToken hasher = new ObjectToken();
                hasher.CreateObject(exthasher.getHasherOID());
                return Codec.reverse
                        ( RSA.Function
                            ( Codec.reverse(EMSA_PKCS1(hash, emlen-1, hasher))
                            , sk.d.value
                            , sk.n.value
                            )
                        );
            }catch(Exception ex){
                throw new CryptoLibException(2042, "RSASigner.EvalSign: "+ex);
            }
        }

        /// <summary>
        /// Counterpart of EvalDataSign: hashes the message with exthasher and checks the signature
        /// against that hash and that OID.
        /// </summary>
        public virtual bool VerifyDataSign(byte[] message, Interface.Hasher exthasher, byte[] sign, byte[] publicKey) {
            try{
                byte[] hash = exthasher.EvalHash(message);
                PublicKey k = new PublicKey();
                k.DecodeByteArray(publicKey);
                int emlen = round16(k.n.value.Length);
                byte[] var = Codec.reverse
                        ( RSA.Function
                            ( Codec.reverse(sign)
                            , k.e.value
                            , k.n.value
                            )
                        );
                ObjectToken hasher = new ObjectToken();
                hasher.CreateObject(exthasher.getHasherOID());
                byte[] etalon = EMSA_PKCS1(hash, emlen-1, hasher);
                return Utils.Equals(var, 0, etalon, 0, emlen-1);
            }catch(Exception ex){
                throw new CryptoLibException(2043, "RSASigner.VerifySign: "+ex);
            }
        }

        public virtual bool VerifyKeyPair(byte[] privateKey, byte[] publicKey) {
            return true; // not implemented
        }

        public virtual Interface.KeyPair GenerateKeyPair(byte[] enthropy) {
            throw new CryptoLibException(2047, "RSASigner.GenerateKeyPair: not implemented!");
        }

        /// <summary>
        /// Pads data with header-2 random padding into emlen-1 bytes and raises it to e mod n.
        /// </summary>
        public virtual byte[] Encrypt(byte[] data, byte[] key) {
            try{
                PublicKey k = new PublicKey();
                k.DecodeByteArray(key);
                int emlen = round16(k.n.value.Length);
                return Codec.reverse
                        ( RSA.Function
                            ( Codec.reverse(EME_PKCS1(data, emlen-1))
                            , k.e.value
                            , k.n.value
                            )
                        );
            }catch(Exception ex){
                throw new CryptoLibException(2023, "RSASigner.Encrypt: "+ex);
            }
        }

        /// <summary>
        /// Decrypts with d and n, then strips the padding by finding the first zero byte. A result
        /// with no zero byte throws CryptoLibException 2044.
        /// </summary>
        public virtual byte[] Decrypt(byte[] data, byte[] key) {
            try{
                PrivateKey sk = new PrivateKey();
                sk.DecodeByteArray(key);
                byte[] result = RSA.Function(Codec.reverse(data), sk.d.value, sk.n.value);
                int emlen = round16(sk.n.value.Length);
                result = Codec.reverse(result);
                // A result shorter than emlen is copied into an emlen-byte buffer at offset 0
                // before the scan.
                if(result.Length < emlen){
                    byte[] buff = new byte[emlen];
                    System.Array.Copy(result, 0, buff, 0, result.Length);
                    result = buff;
                }

                int i=0;
                for(; i < result.Length && result[i]!=0; i++);
                if(i >= result.Length) {
                    // invalid encrypted data
                    throw new CryptoLibException(2044, "RSASigner.Decrypt Error.");
                }else {
                    return Codec.subarray(result, i + 1, result.Length-i-2);
                }
            }catch(Exception ex){
                throw new CryptoLibException(2044, "RSASigner.Decrypt: "+ex);
            }
        }

        /// <summary>
        /// Shared default instance that uses SHA-1.
        /// </summary>
        public static RSASigner factory = new RSASigner();
    }
}
