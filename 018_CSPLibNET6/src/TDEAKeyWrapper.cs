/*
 * Wraps and unwraps a key in two DES passes. Encrypt appends an 8-byte SHA-1 checksum, encrypts
 * under a random IV, puts that IV in front, reverses the bytes and encrypts again under a fixed
 * IV. Decrypt undoes these steps in reverse order and verifies the checksum.
 */
using System;

namespace CSPLibNET
{
    class TDEAKeyWrapper : Null, Interface.Cypher
    {
        public static TDEAKeyWrapper factory = new TDEAKeyWrapper();
        public static string getoid() { return "1.2.840.113549.1.9.16.3.6"; }

        /// <summary>
        /// Fixed IV for the outer pass; Encrypt and Decrypt must use the same bytes or unwrapping
        /// fails the checksum.
        /// </summary>
        private byte[] iv1_tdea_data = new byte[] { 0x4A, 0xDD, 0xA2, 0x2C, 0x79, 0xE8, 0x21, 0x05 };

        public TDEAKeyWrapper()
        {
        }

        public byte[] Encrypt(byte[] data, byte[] key)
        {
            byte[] dataBytes = data;
            byte[] keyBytes = key;
            int ivLen = 8;

            byte[] cek_hash = new BaseHasher(MessageDigest.DigestType.SHA1).EvalHash(dataBytes);
            byte[] data_and_hash = new byte[dataBytes.Length + ivLen];
            Utils.bytearraycopy(dataBytes, 0, data_and_hash, 0, dataBytes.Length);
            // Only the first 8 of SHA-1's 20 digest bytes are kept as a checksum, so a 24-byte key
            // becomes 32 bytes here.
            Utils.bytearraycopy(cek_hash, 0, data_and_hash, dataBytes.Length, ivLen);
            DESCypher des = new DESCypher(1, true) { unpadded = true };
            byte[] randombytes = new Dstu4145Rng().NextBytes(ivLen);
            des.setValue(randombytes);
            // The random IV goes in front of the inner ciphertext, and the whole buffer is
            // byte-reversed before the outer pass.
            byte[] wrappedKey = Utils.reverse(Utils.arrayconcat(randombytes, des.Encrypt(data_and_hash, keyBytes)));
            des.setValue(iv1_tdea_data);
            byte[] data_tmp = des.Encrypt(wrappedKey, keyBytes);
            return data_tmp;
        }

        public byte[] Decrypt(byte[] data, byte[] key)
        {
            byte[] keyBytes = key;
            int ivLen = 8;
            DESCypher des = new DESCypher(1, true) { unpadded = true };

            des.setValue(iv1_tdea_data);
            // Reversing after the outer decryption restores the IV-first layout that Encrypt
            // built.
            byte[] wrappedKey = Utils.reverse(des.Decrypt(data, keyBytes));

            byte[] randombytes = Utils.subarray(wrappedKey, 0, ivLen);
            byte[] data_and_hash = Utils.subarray(wrappedKey, ivLen, wrappedKey.Length - ivLen);
            des.setValue(randombytes);
            byte[] cek = des.Decrypt(data_and_hash, keyBytes);

            byte[] data_bs = Utils.subarray(cek, 0, cek.Length - ivLen);
            byte[] hash = Utils.subarray(cek, cek.Length - ivLen, ivLen);

            byte[] cek_hash = new BaseHasher(MessageDigest.DigestType.SHA1).EvalHash(data_bs);
            cek_hash = Utils.subarray(cek_hash, 0, ivLen);
            // A wrong key or altered input gives a checksum mismatch, reported as error 2004.
            if (!Utils.Equals(hash, cek_hash))
            {
                throw new CryptoLibException(2004, "TDEAKeyWrapper wrapped key invalid");
            }
            return data_bs;
        }
        string Interface.Cypher.getCypherOID()
        {
            return getoid();
        }

        int Interface.Cypher.GetKeyLength()
        {
            return 24;
        }

        public override object Clone()
        {
            // The only field is the fixed IV, so a fresh instance is an equivalent copy.
            return new TDEAKeyWrapper();
        }
    }
}
