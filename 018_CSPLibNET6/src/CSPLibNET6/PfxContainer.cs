/*
 * Holds a PKCS#12-style container made of a version, an authenticated-safe content and MAC data.
 * The password in pwd is used for every encrypt, decrypt and MAC step. Items live in authSafeSeq,
 * which is not part of the encoded sequence: Export encodes it into the CMSContent of authSafe,
 * computes an HMAC over those bytes and encodes the whole. Decode reverses this, and Verify
 * recomputes the MAC. Certificates go into password-encrypted items and keys into plain content
 * items, and the Get methods walk them with a running index.
 */
using System;

namespace CSPLibNET
{
    public class PfxContainer: Sequence
    {
        /// <summary>
        /// Password bytes as given. They are converted to UCS-2 only when a MAC key is derived.
        /// </summary>
        protected internal byte[] pwd;
        public ShortInteger version = new ShortInteger();
        public ObjectToken authSafe = new ObjectToken();
        public ObjectTokenList authSafeSeq = new ObjectTokenList();
        public Sequence macData = new Sequence();
        public Sequence mac = new Sequence();
        public ObjectToken digestAlgorithm = new ObjectToken();
        public OctetString digestValue = new OctetString();
        public OctetString macSalt = new OctetString();
        public ShortInteger iterations = new ShortInteger();
        /// <summary>
        /// Set when a key whose algorithm is a Dstu4145Signer is added, or when a decoded MAC uses
        /// Gost34311Hasher. Export then uses Gost34311Hasher for the MAC instead of the literal
        /// digest OID.
        /// </summary>
        protected bool hasDstuKeys;
        public PfxContainer(byte[] password)
        {
            add(version);
            add(authSafe);
            // authSafeSeq is not added here, because it travels as bytes inside authSafe's
            // content.
            add(macData.add(mac.add(digestAlgorithm).add(digestValue).optional()).add(macSalt).add(iterations.optional()));
            version.value = 3;
            iterations.value = 1;
            // An iteration count of 0 leaves iterations at 1.
            SetPassword(password, 0);
        }
        /// <summary>
        /// A positive iterCount replaces iterations, while zero or a negative value keeps the
        /// current one. Export later overwrites iterations with 1000 in any case.
        /// </summary>
        public void SetPassword(byte[] password, int iterCount)
        {
            pwd = password;
            if (iterCount > 0)
                iterations.value = iterCount;
        }
        public byte[] GetPassword()
        {
            return pwd;
        }
        /// <summary>
        /// Wraps all given certificates in one new encrypted item. Each certificate becomes a
        /// CertificateBag in a SafeContents list, and the encoded list is encrypted with PBES2
        /// under pwd. An empty array still adds an item holding an empty list. Each failure path
        /// throws CryptoLibException with its own code.
        /// </summary>
        public void AddCertificates(byte[][] certs)
        {
            CMSEncryptedData item = (CMSEncryptedData)authSafeSeq.put(CMSEncryptedData.getoid());
            if (item != null)
            {
                item.encryptedContentInfo.type.value = CMSContent.getoid();
                PBES2 encAlg = (PBES2)item.encryptedContentInfo.encrAlg.CreateObject(PBES2.getoid());
                if (encAlg != null)
                {
                    SafeContents sfc = new SafeContents();
                    for (int i = 0, cdlen = certs.Length; i < cdlen; i++)
                    {
                        CertificateBag safeBag = (CertificateBag)sfc.put(CertificateBag.getoid());
                        safeBag.value = certs[i];
                    }
                    try
                    {
                        item.encryptedContentInfo.encrContent.value = encAlg.Encrypt(sfc.EncodeByteArray(), pwd);
                    }
                    catch (EEncode e)
                    {
                        throw new CryptoLibException(2045, "Can't make SafeContents: " + e.Message);
                    }
                    item.encryptedContentInfo.encrContent.updated();
                    return;
                }
                else
                    throw new CryptoLibException(2029, "Can't make PBES2");
            }
            else
                throw new CryptoLibException(2021, "Can't make CMSEncryptedData in authSafeSeq");
        }
        /// <summary>
        /// Adds one key as a ShroudedKeyBag inside a new unencrypted content item. The key is
        /// opened with pwd and decoded only to check for a Dstu4145Signer algorithm, which sets
        /// hasDstuKeys; the bag stores pk8 unchanged. pkId, when not null, becomes the bag's local
        /// public key id.
        /// </summary>
        public void AddShroudedKey(byte[] pk8, byte[] pkId)
        {
            CMSContent item = (CMSContent)authSafeSeq.put(CMSContent.getoid());
            if (item != null)
            {
                PrivateKeyInfo ki = new PrivateKeyInfo();
                ki.DecodeByteArray(CSP.LoadKeystorage(pk8, pwd));
                if (ki.getAlgObject() is Dstu4145Signer)
                    hasDstuKeys = true;
                SafeContents sfc = new SafeContents();
                ShroudedKeyBag safeBag = (ShroudedKeyBag)sfc.put(ShroudedKeyBag.getoid());
                safeBag.value = pk8;
                if (pkId != null)
                    safeBag.setLocalPublicKeyId(pkId);
                item.setBytes(sfc.getEncoded());
            }
            else
                throw new CryptoLibException(2021, "Can't make CMSEncryptedData");
        }
        /// <summary>
        /// Finds the index-th bag across all encrypted items, decrypting each item with pwd in
        /// turn. ShroudedKeyBags and CertificateBags share one running count j, and other bag kinds
        /// are skipped. A bag with a null or empty value still takes an index but is never
        /// returned: with bags [empty, cert], index 0 throws and index 1 returns the cert.
        /// EWrongIndex carries the number of bags counted.
        /// </summary>
        public DataWithId GetCertificate(int index)
        {
            int j = 0;
            // authSafeSeq.get returns null past the last matching item, which ends the endless
            // loop.
            for (int i = 0; ; i++)
            {
                Codec object1 = authSafeSeq.get(CMSEncryptedData.getoid(), i);
                if (object1 == null)
                    break;
                if (object1 is CMSEncryptedData)
                {
                    CMSEncryptedData encData = (CMSEncryptedData)object1;
                    if (encData.encryptedContentInfo.encrAlg.getObject() is PBES2)
                    {
                        PBES2 encAlg = (PBES2)encData.encryptedContentInfo.encrAlg.getObject();
                        SafeContents sfc = new SafeContents();
                        sfc.DecodeByteArray(encAlg.Decrypt(encData.encryptedContentInfo.encrContent.value, pwd));
                        for (int k = 0; k < sfc.count(); k++)
                        {
                            ObjectToken ot = (ObjectToken)sfc.at(k);
                            if (ot.getObject() is ShroudedKeyBag)
                            {
                                ShroudedKeyBag skb = (ShroudedKeyBag)ot.getObject();
                                if (j == index && skb.value != null && skb.value.Length != 0)
                                    return new DataWithId(skb.value, skb.getLocalPublicKeyId());
                                j++;
                            }
                            else
                            {
                                if (!(ot.getObject() is CertificateBag))
                                    continue;
                                CertificateBag cb = (CertificateBag)ot.getObject();
                                if (j == index && cb.value != null && cb.value.Length != 0)
                                    return new DataWithId(cb.value, cb.getLocalPublicKeyId());
                                j++;
                            }
                        }
                    }
                }
            }
            throw new Interface.EWrongIndex(j, "Certificate not found");
        }
        /// <summary>
        /// Same walk as GetCertificate, but over unencrypted content items and counting only
        /// ShroudedKeyBags, so index 0 is the first stored key.
        /// </summary>
        public DataWithId GetShroudedKey(int index)
        {
            int j = 0;
            for (int i = 0; ; i++)
            {
                Codec object1 = authSafeSeq.get(CMSContent.getoid(), i);
                if (object1 == null)
                    break;
                if (object1 is CMSContent)
                {
                    CMSContent encData = (CMSContent)object1;
                    SafeContents sfc = new SafeContents();
                    sfc.DecodeByteArray(encData.getBytes());
                    for (int k = 0; k < sfc.count(); k++)
                        if (sfc.at(k) is ObjectToken)
                        {
                            ObjectToken ot = (ObjectToken)sfc.at(k);
                            if (ot.getObject() is ShroudedKeyBag)
                            {
                                ShroudedKeyBag skb = (ShroudedKeyBag)ot.getObject();
                                if (j == index && skb.value != null && skb.value.Length != 0)
                                    return new DataWithId(skb.value, skb.getLocalPublicKeyId());
                                j++;
                            }
                        }
                }
            }
            throw new Interface.EWrongIndex(j, "Shrouded key not found");
        }
        /// <summary>
        /// After the base decode fills authSafe, the bytes inside its content are decoded into
        /// authSafeSeq, so the Get methods work on a freshly decoded container. A
        /// CryptoLibException from this inner decode is rethrown as EDecode at src.
        /// </summary>
        public override bytesource Decode(bytesource src)
        {
            bytesource res = base.Decode(src);
            try
            {
                if (authSafe.getObject() is CMSContent)
                {
                    byte[] b = ((CMSContent)authSafe.getObject()).getBytes();
                    authSafeSeq.DecodeByteArray(b);
                }
            }
            catch (CryptoLibException e)
            {
                throw new EDecode(src, e.Message);
            }
            // A Gost34311Hasher MAC marks the container as DSTU, so a later Export keeps the same
            // hasher.
            if (digestAlgorithm.getObjectAnyway() is Gost34311Hasher)
                hasDstuKeys = true;
            return res;
        }

        /// <summary>
        /// Converts UTF-8 to big-endian two-byte units and appends two zero bytes. The lead byte
        /// sets how many continuation bytes follow, and each continuation byte adds six bits: C3 A9
        /// gives (0x03 &lt;&lt; 6) + 0x29 = 0xE9, so the output is 00 E9 00 00. Empty input gives
        /// 00 00. Stray continuation bytes, leads above 0xF7, truncated or malformed sequences,
        /// surrogate values and values above 0xFFFF all throw CryptoLibException.
        /// </summary>
        public static byte[] utf8to16(byte[] utf8)
        {
            // Each output unit consumes at least one input byte, so twice the input length plus
            // the terminator always fits. The result is then trimmed to unicode_len.
            byte[] unicode = new byte[utf8.Length * 2 + 2];
            int unicode_len = 0;
            long v;
            int j, extraBytes;
            for (int i = 0; i < utf8.Length; )
            {
                int c = utf8[i];
                i++;
                if (c <= 0x7F)
                {
                    v = c;
                    extraBytes = 0;
                }
                else
                {
                    if (c <= 0xBF)
                        throw new CryptoLibException("not a UTF-8 string <= 0xbf");
                    if (c <= 0xDF)
                    {
                        v = c & 0x1F;
                        extraBytes = 1;
                    }
                    else
                    {
                        if (c <= 0xEF)
                        {
                            v = c & 0x0F;
                            extraBytes = 2;
                        }
                        else
                        {
                            if (c <= 0xF7)
                            {
                                v = c & 0x07;
                                extraBytes = 3;
                            }
                            else
                                throw new CryptoLibException("not a UTF-8 string 1");
                        }
                    }
                }
                for (j = 0; j < extraBytes; j++)
                {
                    if (i == utf8.Length)
                        throw new CryptoLibException("not a UTF-8 string 2");
                    c = utf8[i];
                    i++;
                    if (c < 0x80 || c > 0xBF)
                        throw new CryptoLibException("not a UTF-8 string 3");
                    v <<= 6;
                    v += (c & 0x3F);
                }
                if (v >= 0xD800 && v <= 0xDFFF)
                    throw new CryptoLibException("not a UTF-8 string 4");
                if (v > 0xFFFF)
                    throw new CryptoLibException("not a UCS-2 string 5");
                unicode[unicode_len++] = (byte)((v >> 8) & 0xFF);
                unicode[unicode_len++] = (byte)(v & 0xFF);
            }
            // Two zero bytes at the end
            unicode[unicode_len++] = 0;
            unicode[unicode_len++] = 0;
            return Utils.subarray(unicode, 0, unicode_len);
        }

        public static byte[] Pkcs12PasswordFormat(byte[] password, int codePage)
        {
            return utf8to16(password);
        }
        /// <summary>
        /// Rounds value up to a multiple of block: roundup(5, 32) = 32, roundup(64, 32) = 64,
        /// roundup(0, 32) = 0.
        /// </summary>
        public static int roundup(int value, int block)
        {
            return ((value + block - 1) / block) * block;
        }
        /// <summary>
        /// Fills dest by repeating src cyclically, so a 10-byte src fills 32 bytes as three full
        /// copies plus its first 2 bytes.
        /// </summary>
        public static void fill(byte[] dest, byte[] src)
        {
            for (int i = 0, j = 0, dlen = dest.Length, slen = src.Length; i < dlen; i++)
            {
                dest[i] = src[j];
                j = (j + 1) % slen;
            }
        }
        /// <summary>
        /// Hashes data once, then rehashes the result iter - 1 times. An iter of 1 or less gives a
        /// single hash.
        /// </summary>
        public static byte[] RepHash(Interface.Hasher hasher, int iter, byte[] data)
        {
            byte[] hash = hasher.EvalHash(data);
            for (int i = 1; i < iter; i++)
                hash = hasher.EvalHash(hash);
            return hash;
        }
        /// <summary>
        /// Builds D || S || P, where D is 32 bytes of the diversifier 3, and S and P are the salt
        /// and the password each repeated up to a multiple of 32 bytes. This input is then hashed
        /// iter times. A 32-byte salt and a 10-byte password give a 96-byte input. The key is as
        /// long as the hasher's output.
        /// </summary>
        public static byte[] Pkcs12DeriveGostMacKey(Interface.Hasher hasher, byte[] salt, byte[] password, int iter)
        {
            byte diversifier = 3;
            int v = 32;
            byte[] D = new byte[v];
            Utils.arrayset(D, 0, D.Length, diversifier);
            byte[] P = new byte[roundup(password.Length, v)];
            fill(P, password);
            byte[] S = new byte[roundup(salt.Length, v)];
            fill(S, salt);
            byte[] hc = Utils.arraysconcat(new byte[][] { D, S, P });
            return RepHash(hasher, iter, hc);
        }
        /// <summary>
        /// Gost34311Hasher takes the block-of-32 derivation above. Any other hasher goes through
        /// Pkcs12Derive3DESKey with diversifier 3 and keylen.
        /// </summary>
        public static byte[] Pkcs12DeriveMACKey(Interface.Hasher hasher, byte[] salt, byte[] password,
            int iter, int keylen)
        {
            if (hasher is Gost34311Hasher)
                return Pkcs12DeriveGostMacKey(hasher, salt, password, iter);
            else
                return PBESha3DESCBC.Pkcs12Derive3DESKey(hasher, salt, password, iter, 3, keylen);
        }

        /// <summary>
        /// Encodes authSafeSeq into a fresh CMSContent in authSafe and rebuilds the MAC data. That
        /// means a new 32-byte random salt, 1000 iterations, a key derived from the UCS-2 password,
        /// and an HMAC over exactly the bytes stored in the content. Each Export therefore produces
        /// a different salt and MAC. The content bytes are set before the final encoding, so the
        /// MAC matches what is written.
        /// </summary>
        public byte[] Export()
        {
            CMSContent ci = (CMSContent)authSafe.CreateObject(CMSContent.getoid());
            if (ci == null)
                throw new CryptoLibException("Wrong pfx.authSafe format");
            try
            {
                bytesink bs = new bytesink();
                authSafeSeq.Encode(bs);
                Interface.Hasher hasher = (Interface.Hasher)
                    digestAlgorithm.CreateObject(
                        hasDstuKeys ? Gost34311Hasher.getoid() : "1.3.14.3.2.26");
                macSalt.value = new Dstu4145Rng().NextBytes(32);
                // This overrides any count given to SetPassword.
                iterations.value = 1000;
                byte[] unipwd = Pkcs12PasswordFormat(pwd, 0);
                byte[] mkey = Pkcs12DeriveMACKey(hasher, macSalt.value, unipwd,
                    iterations.value, hasher.getHashSize());
                HMAC mac = new HMAC(hasher);
                mac.SetKey(mkey);
                byte[] bscontent = bs.getBytes();
                ci.setBytes(bscontent);
                digestValue.value = mac.EvalHash(bscontent);
                // The new MAC and iteration values are flagged through updated() before the outer
                // encoding.
                this.mac.updated();
                iterations.updated();
                // encode
                return EncodeByteArray();
            }
            catch (EEncode e)
            {
                throw new CryptoLibException(2006, "Can't encode AuthenticationSafe: " + e.Message);
            }
        }
        /// <summary>
        /// Recomputes the HMAC over authSafe's content bytes, using the stored salt, iteration
        /// count and digest algorithm, and compares it with digestValue. A wrong password yields
        /// false. The inputs come from decoded fields, so the container must first be filled by
        /// Decode or Export.
        /// </summary>
        public bool Verify()
        {
            if (!(authSafe.getObject() is CMSContent))
                throw new CryptoLibException(2006, "Wrong pfx.authSafe format");
            CMSContent ci = (CMSContent)authSafe.getObject();
            Interface.Hasher hasher = (Interface.Hasher)digestAlgorithm.getObjectAnyway();
            byte[] upwd = Pkcs12PasswordFormat(pwd, 0);
            byte[] mkey = Pkcs12DeriveMACKey(hasher, macSalt.value, upwd, iterations.value, hasher.getHashSize());
            // computing MAC
            HMAC mac = new HMAC(hasher);
            mac.SetKey(mkey);
            byte[] bscontent = ci.getBytes();
            byte[] digest = mac.EvalHash(bscontent);
            return Utils.Equals(digestValue.value, digest);
        }
        /// <summary>
        /// Pairs a bag's value with its local public key id, which may be null.
        /// </summary>
        public class DataWithId
        {
            internal byte[] data;
            internal byte[] id;
            public DataWithId(byte[] data, byte[] id)
            {
                this.data = data;
                this.id = id;
            }
            public DataWithId(byte[] data)
            {
                this.data = data;
                this.id = null;
            }
            public byte[] getData()
            {
                return this.data;
            }
            public byte[] getId()
            {
                return this.id;
            }
        }

        internal class SafeContents : ObjectTokenList
        {
            public SafeContents()
            {
            }
        }

    }
}
