/*
 * Wraps BouncyCastle ECDSA signing and verification, key-pair generation and checking, and ECDH
 * agreement around one set of elliptic-curve domain parameters. The parameters come either from a
 * static table keyed by OID string, built once from hex constants, or straight from the caller.
 * Each instance holds those parameters and a SecureRandom. That random feeds only GenerateKeyPair
 * and can be replaced through InitRng, while signing takes its own optional random and k
 * calculator on each call. Public keys are points on the parameter curve, turned to and from bytes
 * by the curve's point codec.
 */
using System;
using System.Collections.Generic;

using CSPLibNET;

namespace CSPLibNET
{
  public class ECDSA
  {
    /// <summary>
    /// These OID strings are the table keys. Static fields initialize in textual order, so they
    /// must stay declared above paramsDict; otherwise the keys would still be null when the table
    /// is built.
    /// </summary>
    public static String P_521 = "1.3.132.0.35";
    public static String P_384 = "1.3.132.0.34";
    public static String P_256 = "1.2.840.10045.3.1.7";
    public static String P_224 = "1.3.132.0.33";
    public static String P_192 = "1.2.840.10045.3.1.1";

    /// <summary>
    /// Each entry passes createParameters its arguments in this order: p, a, b, n, cofactor 1, the
    /// generator as an uncompressed point (04 followed by x and y), and the seed.
    /// </summary>
    private static Dictionary<String, Org.BouncyCastle.Crypto.Parameters.ECDomainParameters> paramsDict = new Dictionary<string, Org.BouncyCastle.Crypto.Parameters.ECDomainParameters>()
    {
      {P_521,
        createParameters("01FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF",
                           "01FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFC",
                           "0051953EB9618E1C9A1F929A21A0B68540EEA2DA725B99B315F3B8B489918EF109E156193951EC7E937B1652C0BD3BB1BF073573DF883D2C34F1EF451FD46B503F00",
                           "01FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFA51868783BF2F966B7FCC0148F709A5D03BB5C9B8899C47AEBB6FB71E91386409",
                           1,
                           "0400C6858E06B70404E9CD9E3ECB662395B4429C648139053FB521F828AF606B4D3DBAA14B5E77EFE75928FE1DC127A2FFA8DE3348B3C1856A429BF97E7E31C2E5BD66011839296A789A3BC0045C8A5FB42C7D1BD998F54449579B446817AFBD17273E662C97EE72995EF42640C550B9013FAD0761353C7086A272C24088BE94769FD16650",
                           "D09E8800291CB85396CC6717393284AAA0DA64BA"
        )
      },
      {P_384,
        createParameters("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFEFFFFFFFF0000000000000000FFFFFFFF",
                           "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFEFFFFFFFF0000000000000000FFFFFFFC",
                           "B3312FA7E23EE7E4988E056BE3F82D19181D9C6EFE8141120314088F5013875AC656398D8A2ED19D2A85C8EDD3EC2AEF",
                           "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFC7634D81F4372DDF581A0DB248B0A77AECEC196ACCC52973",
                           1,
                           "04AA87CA22BE8B05378EB1C71EF320AD746E1D3B628BA79B9859F741E082542A385502F25DBF55296C3A545E3872760AB73617DE4A96262C6F5D9E98BF9292DC29F8F41DBD289A147CE9DA3113B5F0B8C00A60B1CE1D7E819D7A431D7C90EA0E5F",
                           "A335926AA319A27A1D00896A6773A4827ACDAC73")
      },
      {P_256,
        createParameters("FFFFFFFF00000001000000000000000000000000FFFFFFFFFFFFFFFFFFFFFFFF",
                         "FFFFFFFF00000001000000000000000000000000FFFFFFFFFFFFFFFFFFFFFFFC",
                         "5AC635D8AA3A93E7B3EBBD55769886BC651D06B0CC53B0F63BCE3C3E27D2604B",
                         "FFFFFFFF00000000FFFFFFFFFFFFFFFFBCE6FAADA7179E84F3B9CAC2FC632551",
                         1,
                         "046B17D1F2E12C4247F8BCE6E563A440F277037D812DEB33A0F4A13945D898C2964FE342E2FE1A7F9B8EE7EB4A7C0F9E162BCE33576B315ECECBB6406837BF51F5",
                         "C49D360886E704936A6678E1139D26B7819F7E90")
      },
      {P_224,
        createParameters("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF000000000000000000000001",
                         "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFEFFFFFFFFFFFFFFFFFFFFFFFE",
                         "B4050A850C04B3ABF54132565044B0B7D7BFD8BA270B39432355FFB4",
                         "FFFFFFFFFFFFFFFFFFFFFFFFFFFF16A2E0B8F03E13DD29455C5C2A3D",
                         1,
                         "04B70E0CBD6BB4BF7F321390B94A03C1D356C21122343280D6115C1D21BD376388B5F723FB4C22DFE6CD4375A05A07476444D5819985007E34",
                         "BD71344799D5C7FCDC45B59FA3B9AB8F6A948BC5")
      },
      {P_192,
        createParameters("FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFEFFFFFFFFFFFFFFFF",
                         "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFEFFFFFFFFFFFFFFFC",
                         "64210519E59C80E70FA7E9AB72243049FEB8DEECC146B9B1",
                         "FFFFFFFFFFFFFFFFFFFFFFFF99DEF836146BC9B1B4D22831",
                         1,
                         "04188DA80EB03090F67CBF20EB43A18800F4FF0AFD82FF101207192B95FFC8DA78631011ED6B24CDD573F977A11E794811",
                         "3045AE6FC8422F64ED579528D38120EAE12196D5")
      }
    };

    /// <summary>
    /// parameters is shared by every operation on this instance; rng is read only by
    /// GenerateKeyPair.
    /// </summary>
    private Org.BouncyCastle.Crypto.Parameters.ECDomainParameters parameters;
    private Org.BouncyCastle.Security.SecureRandom rng;

    /// <summary>
    /// Sign 1 reads the bytes as an unsigned big-endian magnitude, so a high first byte stays
    /// positive: {0xFF} gives 255, not -1.
    /// </summary>
    public static Org.BouncyCastle.Math.BigInteger FromBytes(byte[] bytes)
    {
      return new Org.BouncyCastle.Math.BigInteger(1, bytes);
    }

    /// <summary>
    /// Decodes the hex to bytes and reads them unsigned, for example "01FF" gives 511.
    /// </summary>
    public static Org.BouncyCastle.Math.BigInteger FromHex(String hex)
    {
      return FromBytes(Org.BouncyCastle.Utilities.Encoders.Hex.Decode(hex));
    }

    /// <summary>
    /// Giving the curve its order n and cofactor h lets later key and signature code reduce modulo
    /// n. The generator is decoded against this same curve, so gHex must encode a point of it.
    /// </summary>
    private static Org.BouncyCastle.Crypto.Parameters.ECDomainParameters createParameters(String pHex, String aHex, String bHex,
                                                                                                 String nHex, Int32 hVal, String gHex, String sHex)
    {

      Org.BouncyCastle.Math.BigInteger p = FromHex(pHex);
      Org.BouncyCastle.Math.BigInteger a = FromHex(aHex);
      Org.BouncyCastle.Math.BigInteger b = FromHex(bHex);

      // The seed is only carried into the domain parameters; nothing here derives anything from
      // it.
      Byte[] seed = Org.BouncyCastle.Utilities.Encoders.Hex.Decode(sHex);

      Org.BouncyCastle.Math.BigInteger n = FromHex(nHex);
      Org.BouncyCastle.Math.BigInteger h = Org.BouncyCastle.Math.BigInteger.ValueOf(hVal);

      Org.BouncyCastle.Math.EC.FpCurve curve = new Org.BouncyCastle.Math.EC.FpCurve(p, a, b, n, h);
      Org.BouncyCastle.Math.EC.ECPoint g = curve.DecodePoint(Org.BouncyCastle.Utilities.Encoders.Hex.Decode(gHex));

      return new Org.BouncyCastle.Crypto.Parameters.ECDomainParameters(curve, g, n, h, seed);
    }

    /// <summary>
    /// An unknown OID raises CryptoLibException with ECDSA_Params_Not_Found. Every instance made
    /// for the same OID shares the one table object.
    /// </summary>
    public ECDSA(String oid)
    {
      if (!paramsDict.ContainsKey(oid))
      {
        throw new CryptoLibException(CryptoLibErrorCode.ECDSA_Params_Not_Found);
      }
      parameters = paramsDict[oid];
      rng = new Org.BouncyCastle.Security.SecureRandom();
    }

    /// <summary>
    /// par is stored as given, without checks, so a null value only fails once an operation uses
    /// parameters.
    /// </summary>
    public ECDSA(Org.BouncyCastle.Crypto.Parameters.ECDomainParameters par)
    {
      parameters = par;
      rng = new Org.BouncyCastle.Security.SecureRandom();
    }

    public Org.BouncyCastle.Crypto.Parameters.ECDomainParameters Parameters => parameters;
    /// <summary>
    /// Replaces the instance random and mixes the seed into it. This affects later GenerateKeyPair
    /// calls only, not signing, which takes its random per call.
    /// </summary>
    public void InitRng(byte[] seed)
    {
      rng = new Org.BouncyCastle.Security.SecureRandom(); rng.SetSeed(seed);
    }

    /// <summary>
    /// h is the already-hashed message. A non-null kCalculator sets how the per-signature k is
    /// chosen; otherwise the signer's default random k is used. When sr is null the key goes in
    /// bare, and the signer supplies its own randomness instead of this instance's rng. The result
    /// is {r, s}.
    /// </summary>
    public Org.BouncyCastle.Math.BigInteger[] GenerateSignature(Byte[] h, Org.BouncyCastle.Math.BigInteger d,
                                                                      Org.BouncyCastle.Security.SecureRandom sr,
                                                                      Org.BouncyCastle.Crypto.Signers.IDsaKCalculator kCalculator)
    {
      Org.BouncyCastle.Crypto.Parameters.ECPrivateKeyParameters signKey = new Org.BouncyCastle.Crypto.Parameters.ECPrivateKeyParameters(d, parameters);
      Org.BouncyCastle.Crypto.Signers.ECDsaSigner signer = kCalculator != null ? new Org.BouncyCastle.Crypto.Signers.ECDsaSigner(kCalculator) : new Org.BouncyCastle.Crypto.Signers.ECDsaSigner();
      signer.Init(true, sr == null ? (Org.BouncyCastle.Crypto.ICipherParameters)signKey : new Org.BouncyCastle.Crypto.Parameters.ParametersWithRandom(signKey, sr));
      return signer.GenerateSignature(h);
    }

    /// <summary>
    /// Uses the default random k and the signer's own randomness.
    /// </summary>
    public Org.BouncyCastle.Math.BigInteger[] GenerateSignature(Byte[] h, Org.BouncyCastle.Math.BigInteger d)
    {
      return GenerateSignature(h, d, null, null);
    }

    /// <summary>
    /// sig must hold r at index 0 and s at index 1, the layout GenerateSignature returns; a shorter
    /// array throws before any check. Q must lie on this instance's curve.
    /// </summary>
    public bool VerifySignature(Byte[] h, Org.BouncyCastle.Math.EC.ECPoint Q, Org.BouncyCastle.Math.BigInteger[] sig)
    {
      Org.BouncyCastle.Crypto.Signers.ECDsaSigner verifier = new Org.BouncyCastle.Crypto.Signers.ECDsaSigner();
      Org.BouncyCastle.Crypto.Parameters.ECPublicKeyParameters verifyKey = new Org.BouncyCastle.Crypto.Parameters.ECPublicKeyParameters(Q, parameters);
      verifier.Init(false, verifyKey);
      return verifier.VerifySignature(h, sig[0], sig[1]);
    }

    /// <summary>
    /// Builds a point from affine x and y on the current curve, for callers holding raw public-key
    /// coordinates.
    /// </summary>
    public Org.BouncyCastle.Math.EC.ECPoint CreatePoint(Org.BouncyCastle.Math.BigInteger x, Org.BouncyCastle.Math.BigInteger y)
    {
      return parameters.Curve.CreatePoint(x, y);
    }

    /// <summary>
    /// encodedQ uses the curve's point encoding, for example a leading 04 byte followed by x and y,
    /// as in the table's generators.
    /// </summary>
    public Org.BouncyCastle.Math.EC.ECPoint decodePublicKey(byte[] encodedQ)
    {
      return parameters.Curve.DecodePoint(encodedQ);
    }

    /// <summary>
    /// The bytes returned can be passed back to decodePublicKey on an instance with the same curve.
    /// </summary>
    public Byte[] encodePublicKey(Org.BouncyCastle.Math.EC.ECPoint Q)
    {
      return Q.GetEncoded();
    }

    /// <summary>
    /// Recomputes d·G from the generator and compares it with Q, so it is true only when Q is the
    /// public point belonging to d.
    /// </summary>
    public bool VerifyKeyPair(Org.BouncyCastle.Math.BigInteger d, Org.BouncyCastle.Math.EC.ECPoint Q)
    {
      return new Org.BouncyCastle.Math.EC.Multiplier.FixedPointCombMultiplier().Multiply(this.parameters.G, d).Equals(Q);
    }

    public bool VerifyKeyPair(KeyPair keyPair)
    {
      return VerifyKeyPair(keyPair.D, keyPair.Q);
    }

    /// <summary>
    /// The private scalar is drawn from the instance rng. The BouncyCastle pair is then split into
    /// its D and Q values.
    /// </summary>
    public KeyPair GenerateKeyPair()
    {
      Org.BouncyCastle.Crypto.Parameters.ECKeyGenerationParameters keyGenParams = new Org.BouncyCastle.Crypto.Parameters.ECKeyGenerationParameters(parameters, rng);
      Org.BouncyCastle.Crypto.Generators.ECKeyPairGenerator generator = new Org.BouncyCastle.Crypto.Generators.ECKeyPairGenerator();
      generator.Init(keyGenParams);
      Org.BouncyCastle.Crypto.AsymmetricCipherKeyPair pair = generator.GenerateKeyPair();
      return new KeyPair(((Org.BouncyCastle.Crypto.Parameters.ECPrivateKeyParameters)pair.Private).D,
                          ((Org.BouncyCastle.Crypto.Parameters.ECPublicKeyParameters)pair.Public).Q);
    }

    /// <summary>
    /// ECDH returns the x coordinate of d·Q. Both parties get the same value because dA·QB =
    /// dA·dB·G = dB·QA. Q must be on the same curve as these parameters.
    /// </summary>
    public Org.BouncyCastle.Math.BigInteger CalculateAgreement(Org.BouncyCastle.Math.BigInteger d, Org.BouncyCastle.Math.EC.ECPoint Q)
    {
      Org.BouncyCastle.Crypto.Parameters.ECPrivateKeyParameters privateKey = new Org.BouncyCastle.Crypto.Parameters.ECPrivateKeyParameters(d, parameters);
      Org.BouncyCastle.Crypto.Parameters.ECPublicKeyParameters publicKey = new Org.BouncyCastle.Crypto.Parameters.ECPublicKeyParameters(Q, parameters);
      Org.BouncyCastle.Crypto.Agreement.ECDHBasicAgreement basicAgreement = new Org.BouncyCastle.Crypto.Agreement.ECDHBasicAgreement();
      basicAgreement.Init(privateKey);
      return basicAgreement.CalculateAgreement(publicKey);
    }

    /// <summary>
    /// Holds the private scalar D and public point Q, fixed at construction and exposed read-only.
    /// </summary>
    public class KeyPair
    {
      private Org.BouncyCastle.Math.BigInteger d;
      private Org.BouncyCastle.Math.EC.ECPoint q;

      public KeyPair(Org.BouncyCastle.Math.BigInteger d, Org.BouncyCastle.Math.EC.ECPoint q)
      {
        this.d = d;
        this.q = q;
      }

      public Org.BouncyCastle.Math.EC.ECPoint Q => q;

      public Org.BouncyCastle.Math.BigInteger D => d;
    }
  }
}
