/*
 * Hash algorithm object that is encoded as an ASN.1 NULL, looks up its OID, block size and hash
 * size in a static table, and computes digests through MessageDigest. A digest is made either in
 * one call with EvalHash, or by InitHash, then any number of UpdateHash calls, then FinalHash. All
 * of these paths read or replace the same md field. The static instances are registered under
 * their OIDs by the ObjectToken registry, and Clone builds a fresh instance of the same type
 * without any running digest.
 */
using System;

using CSPLibNET.Interface;

namespace CSPLibNET
{
    /// <summary>
    /// Base Hasher implementation (.Net version only)
    /// </summary>
    public class BaseHasher : Null, Hasher
    {
        /// <summary>
        /// These OID strings are the keys used both in the infos table and in the ObjectToken
        /// registry.
        /// </summary>
        public const string SHA1OID = "1.3.14.3.2.26";
        public const string SHA256OID = "2.16.840.1.101.3.4.2.1";
        public const string SHA384OID = "2.16.840.1.101.3.4.2.2";
        public const string SHA512OID = "2.16.840.1.101.3.4.2.3";
        public const string MD2OID = "1.2.840.113549.2.2";
        public const string MD4OID = "1.2.840.113549.2.4";
        public const string MD5OID = "1.2.840.113549.2.5";
        public const string DSTU256OID = "1.2.804.2.1.1.1.1.2.2.1";
        public const string DSTU384OID = "1.2.804.2.1.1.1.1.2.2.2";
        public const string DSTU512OID = "1.2.804.2.1.1.1.1.2.2.3";
        
        /// <summary>
        /// Framework-dependant message digest
        /// </summary>
        protected internal MessageDigest md;
        
        /// <summary>
        /// algorithm
        /// </summary>
        public MessageDigest.DigestType type;
        
        /// <summary>
        /// Support class containing digest info data
        /// </summary>
        public class DigestInfo
        {
            public string oid; // oid of digest algorithm
            public int blocksize; // algorithm block size
            public int hashsize; // hash result size
            public DigestInfo(string _oid, int _blocksize, int _hashsize)
            {
                oid = _oid; blocksize = _blocksize; hashsize = _hashsize;
            }
        };
        
        /// <summary>
        /// static const datatable
        /// </summary>
        protected internal static readonly DigestInfo[] infos =
                { new DigestInfo("",                      0, 0),
                  new DigestInfo(SHA1OID               ,  64,  20),
                  new DigestInfo(SHA256OID             ,  64,  32),
                  new DigestInfo(SHA512OID             , 128,  64),
                  new DigestInfo(SHA384OID             , 128,  48),
                  new DigestInfo(MD2OID                ,  64,  16),
                  new DigestInfo(MD4OID                ,  64,  16),
                  new DigestInfo(MD5OID                ,  64,  16),
                  new DigestInfo(DSTU256OID            ,  64,  32),
                  new DigestInfo(DSTU384OID            ,  64,  48),
                  new DigestInfo(DSTU512OID            ,  64,  64)
                };

        /// <summary>
        /// Predefined hashers
        /// </summary>
        public static BaseHasher SHA1 = new BaseHasher(MessageDigest.DigestType.SHA1);
        public static BaseHasher SHA256 = new BaseHasher(MessageDigest.DigestType.SHA256);
        public static BaseHasher SHA384 = new BaseHasher(MessageDigest.DigestType.SHA384);
        public static BaseHasher SHA512 = new BaseHasher(MessageDigest.DigestType.SHA512);
        public static BaseHasher MD2 = new BaseHasher(MessageDigest.DigestType.MD2);
        public static BaseHasher MD4 = new BaseHasher(MessageDigest.DigestType.MD4);
        public static BaseHasher MD5 = new BaseHasher(MessageDigest.DigestType.MD5);
        public static BaseHasher DSTU256 = new BaseHasher(MessageDigest.DigestType.DSTU256);
        public static BaseHasher DSTU384 = new BaseHasher(MessageDigest.DigestType.DSTU384);
        public static BaseHasher DSTU512 = new BaseHasher(MessageDigest.DigestType.DSTU512);
        
        /// <summary>
        /// Get hasher OID
        /// </summary>
        /// <param name="algorithm">Hasher algorithm</param>
        public static string oidbytype(MessageDigest.DigestType algorithm)
        {
            // The row is chosen by the enum's numeric value, so the rows of infos must stay in the
            // order of DigestType's values; row 0 holds an empty OID with zero sizes, and the
            // SHA512 row comes before the SHA384 row.
            return infos[(int)algorithm].oid;
        }
        
        public virtual int getBlockSize()
        {
            // For example, SHA256 gives a block size of 64 and a hash size of 32 from its row.
            return infos[(int)type].blocksize;
        }
        
        public virtual int getHashSize()
        {
            return infos[(int)type].hashsize;
        }
        
        public virtual string getHasherOID()
        {
            return oidbytype(type);
        }
        
        public BaseHasher(MessageDigest.DigestType _type) : base()
        {
            type = _type;
            optional();
        }
        
        /// <summary>
        /// one-short evaluation of hash
        /// </summary>
        public virtual byte[] EvalHash(byte[] message)
        {
            try
            {
                // This replaces md, so an incremental hash under way on this same instance is
                // discarded.
                md = MessageDigest.getInstance(type);
                md.reset();
                md.update(message, 0, message.Length);
                return md.digest();
            }
            catch (Exception)
            {
                // Every failure is reported as code 2025, Unknown Digest, including a null message
                // that fails at message.Length inside the try.
                throw new CryptoLibException(2025, "Unknown Digest");
            }
        }
        
        /// <summary>
        /// Validate hasher parameters after decoding
        /// </summary>
        /// <param name="c">Containing hs_context (Transformer)</param>
        public virtual bool ValidateParameters(Codec c)
        {
            // The base class accepts any parameters; subclasses can override this check.
            return true;
        }
        
        /// <summary>
        /// Drop hasher parameters after decoding
        /// </summary>
        public virtual void DropParameters()
        {
        }
        
        public virtual void InitHash()
        {
            try
            {
                // Starting a new hash discards whatever state md held before.
                md = MessageDigest.getInstance(type);
                md.reset();
            }
            catch (Exception)
            {
                throw new CryptoLibException(2025, "Unknown Digest");
            }
        }
        
        public virtual void UpdateHash(byte[] message)
        {
            // md stays null until InitHash or EvalHash has run, so calling this first throws.
            if (md == null)
            {
                throw new CryptoLibException("BaseHasher not initialized while UpdateHash");
            }
            try
            {
                // A null message is skipped rather than rejected.
                if (message != null) md.update(message, 0, message.Length);
            }
            catch (Exception e)
            {
                throw new CryptoLibException("BaseHasher error while UpdateHash: " + e.Message);
            }
        }
        
        public virtual byte[] FinalHash()
        {
            if (md == null)
            {
                throw new CryptoLibException("BaseHasher not initialized while FinalHash");
            }
            try
            {
                // To hash another message afterwards, call InitHash again to get a new md.
                return md.digest();
            }
            catch (Exception e)
            {
                throw new CryptoLibException("BaseHasher error while FinalHash: " + e.Message);
            }
        }
        
        public override object Clone()
        {
            // Only the algorithm type is carried over; the running md state is not.
            return (new BaseHasher(type));
        }
    }
}
