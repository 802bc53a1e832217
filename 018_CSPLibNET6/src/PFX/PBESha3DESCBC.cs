/*
 * Password-based 3DES-CBC cipher parameters (salt and iteration count), together with the key
 * derivation they feed. Encrypt draws a fresh 32-byte salt, formats the password through
 * PfxContainer.Pkcs12PasswordFormat, and derives the DES key (id 1) and the CBC IV (id 2) from
 * that same salt, password and count with Pkcs12Derive3DESKey. Decrypt repeats the derivation with
 * the salt and count held in the fields, so those fields must hold the decoded parameters first.
 */
using System;

namespace CSPLibNET
{
    class PBESha3DESCBC : Sequence, Interface.Cypher
    {
        public OctetString salt = new OctetString();
        public ShortInteger iterCount = new ShortInteger();

        public PBESha3DESCBC() {
            add(salt);
            add(iterCount);
            // Default iteration count for new instances.
            iterCount.value = 1000;
        }

        /// <summary>
        /// Fills keylen bytes by repeated hashing of a 64-byte id block followed by the salt and
        /// the password, each stretched to a multiple of 64 bytes. Each round hashes that data,
        /// rehashes the digest iter-1 more times and copies up to 20 bytes out. If more bytes are
        /// needed, every 64-byte block of the salt/password data is raised by the digest plus one
        /// before the next round. The 20-byte step requires a hasher whose output is at least 20
        /// bytes long.
        /// </summary>
        public static byte[] Pkcs12Derive3DESKey( Interface.Hasher hasher
                                                , byte[] saltbytes
                                                , byte[] password
                                                , Int32 iter
                                                , Int32 id
                                                , Int32 keylen
                                                )
        {
            int resultlength = keylen;
            byte[] result = new byte[resultlength];
            int resultoffset = 0;
            byte[] digest;

            byte[] Diversifier = new byte[65];
            byte[] Data;
            byte[] p = new byte[64];

            int saltlen = saltbytes.Length;
            int paslen = password.Length;

            // Rounds up to whole 64-byte blocks: a 32-byte salt gives 64, a 65-byte salt gives
            // 128, and an empty salt gives 0.
            int l_saltlen = 64*((saltlen+64-1) / 64);
            int l_paslen;
            if(paslen > 0) {
                l_paslen = 64 * ((paslen + 64 - 1) / 64);
            } else {
                l_paslen = 0;
            }

            int dlen = l_saltlen + l_paslen;
            int c, i, j;

            byte[] S_and_P = new byte[dlen];

            // Fill Diversifier
            for( j=0; j < 64; j++) {
                p[j] = (byte)id;
            }

            // Fill S_and_P
            int ptr = 0;
            // Repeats the salt cyclically to fill its blocks. With an empty salt the loop does not
            // run, so the modulo is never taken by zero.
            for ( j = 0; j < l_saltlen; j++) {
                S_and_P[ptr++] = saltbytes[j % saltlen];
            }
            for ( j = 0; j < l_paslen; j++) {
                S_and_P[ptr++] = password[j % paslen];
            }

            while(true) {
                Data = Utils.arrayconcat(p, S_and_P);
                digest = hasher.EvalHash(Data);
                // This loop runs iter-1 times, so an iter of 1 or less means a single hash.
                for(c = 1; c < iter; c++){
                    digest = hasher.EvalHash(digest);
                }
                Utils.bytearraycopy(digest, 0, result, resultoffset, System.Math.Min(resultlength, 20));

                // Example with keylen 24: the first round copies 20 bytes and leaves 4; the second
                // round copies the remaining 4 and stops.
                if(20 >= resultlength){
                    break;
                }
                resultlength -= 20;
                resultoffset += 20;

                // Diversifier holds the digest repeated out to 64 bytes.
                for(i = 0; i < 64; i++) {
                    Diversifier[i] = digest[i % 20];
                }

                // Adds Diversifier plus one to each 64-byte block as a big-endian number and drops
                // the final carry. val starts at 1, and at each byte the low 8 bits are kept while
                // the rest carries to the byte on its left.
                for(i = 0; i < dlen; i += 64) {
                    int right,left;
                    left = i;
                    ulong val = 1;
                    for(right = 63; right >= 0; right--) {
                        val += S_and_P[left + right];
                        val += Diversifier[right];
                        S_and_P[left + right] = (byte) val;
                        val >>= 8;
                    }
                }

            }

            return result;
        }

        public virtual byte[] Encrypt(byte[] data, byte[] key) {
            DESCypher     des = new DESCypher(1, true);
            BaseHasher  bh = new BaseHasher(MessageDigest.DigestType.SHA1);
            // The new salt is stored in the field, so the encoded parameters carry it for Decrypt.
            salt.value = new Dstu4145Rng().NextBytes(32);
            byte[] _pass = PfxContainer.Pkcs12PasswordFormat(key, 1251);

            // The same salt, password and count are used with id 1 for the key and id 2 for the
            // IV, giving separate outputs of the lengths the DESCypher reports.
            byte[] deskey = Pkcs12Derive3DESKey(bh, salt.value, _pass,
                                                iterCount.value, 1, des.GetKeyLength()
                                               );
            byte[] cbciv = Pkcs12Derive3DESKey(bh, salt.value, _pass,
                                               iterCount.value, 2, des.GetCypherBlockSize()
                                              );
            des.setValue(cbciv);
            return des.Encrypt(data, deskey);
        }

        public virtual byte[] Decrypt(byte[] data, byte[] key) {
            DESCypher     des = new DESCypher(1, true);
            BaseHasher  bh = new BaseHasher(MessageDigest.DigestType.SHA1);
            byte[] _pass = PfxContainer.Pkcs12PasswordFormat(key, 1251);
            byte[] deskey = Pkcs12Derive3DESKey(bh, salt.value, _pass,
                                                iterCount.value, 1, des.GetKeyLength()
                                               );
            byte[] cbciv = Pkcs12Derive3DESKey(bh, salt.value, _pass,
                                               iterCount.value, 2, des.GetCypherBlockSize()
                                              );
            des.setValue(cbciv);
            return des.Decrypt(data, deskey);
        }

        public virtual String getCypherOID() {
            return getoid();
        }

        /*
        * Get Key length for algorithm.
        */
        public virtual Int32 GetKeyLength() {
            return 0;
        }

        public static String getoid() {
            return "1.2.840.113549.1.12.1.3";
        }

        public override object Clone() {
            return new PBESha3DESCBC();
        }
    }
}
