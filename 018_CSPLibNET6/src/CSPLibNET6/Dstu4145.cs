using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.UA;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Math.EC;
using Org.BouncyCastle.Security;

namespace CSPLibNET
{
	/// <summary>
	/// A number or binary polynomial held as little-endian bytes.
	/// </summary>
	public class BinaryBuffer
	{
		public readonly byte[] bytes;

		public BinaryBuffer(byte[] littleEndian)
		{
			bytes = littleEndian;
		}

		public BinaryBuffer(BigInteger value, int length)
		{
			// BouncyCastle gives big-endian bytes padded to length; reversing makes them
			// little-endian. For example, 0x0102 with length 4 becomes {02, 01, 00, 00}.
			bytes = Utils.reverse(Org.BouncyCastle.Utilities.BigIntegers.AsUnsignedByteArray(length, value));
		}

		public BigInteger toBigInteger()
		{
			// Sign 1 keeps a value with its top bit set positive.
			return new BigInteger(1, Utils.reverse(bytes));
		}
	}

	/// <summary>
	/// A point of a DSTU 4145 curve.
	/// </summary>
	public class ECPointBB
	{
		public readonly ECPoint point;

		public ECPointBB(ECPoint p)
		{
			// Points are kept in affine form, so Equals and GetHashCode see the same coordinates
			// for equal points.
			point = p.Normalize();
		}

		public override bool Equals(object obj)
		{
			return obj is ECPointBB && point.Equals(((ECPointBB)obj).point);
		}

		public override int GetHashCode()
		{
			return point.GetHashCode();
		}
	}

	/// <summary>
	/// The named curves of DSTU 4145 (parameter sets 0..9 under 1.2.804.2.1.1.1.1.3.1.1.2).
	/// </summary>
	public class Dstu4145Params
	{
		public readonly ECDomainParameters domain;

		public Dstu4145Params(int paramsId)
		{
			// The OID is the set number under the ".2" arc. For example, set 3 gives dstu4145le +
			// ".2.3". GetByOid returns null for a set it does not know.
			domain = Dstu4145NamedCurves.GetByOid(new DerObjectIdentifier(UAObjectIdentifiers.dstu4145le.Id + ".2." + paramsId));
			if (domain == null)
				throw new CryptoLibException(2048, "Dstu4145Params: unknown parameter set " + paramsId);
		}
	}

	/// <summary>
	/// Random bytes for keys, nonces and salts.
	/// </summary>
	public class Dstu4145Rng
	{
		static readonly SecureRandom random = new SecureRandom();

		public byte[] NextBytes(int length)
		{
			byte[] result = new byte[length];
			random.NextBytes(result);
			return result;
		}
	}

	/// <summary>
	/// DSTU 4145-2002 over a binary field: keys (Q = -dP), signatures (r and s little-endian, each of the length of n)
	/// and the shared secret of key agreement, on the curve arithmetic and signer of BouncyCastle.
	/// </summary>
	public class Dstu4145
	{
		ECCurve curve;
		BigInteger n;
		ECPoint bp;
		readonly int m;
		SecureRandom rng = new SecureRandom();

		public Dstu4145(Dstu4145Params p)
		{
			curve = p.domain.Curve;
			n = p.domain.N;
			bp = p.domain.G;
			m = curve.FieldSize;
			F2mCurve fc = (F2mCurve)curve;
			// A trinomial has one middle exponent and a pentanomial has three, in the ascending
			// order that F2mCurve takes.
			poly = fc.IsTrinomial() ? new[] { fc.K1 } : new[] { fc.K1, fc.K2, fc.K3 };
			a = curve.A.ToBigInteger();
			b = curve.B.ToBigInteger();
		}

		/// <summary>A curve y^2 + xy = x^3 + ax^2 + b over GF(2^m) with the polynomial x^m + x^k (+ x^j + x^i) + 1.</summary>
		public Dstu4145(int m, int k, int j, int i, int a, BinaryBuffer b)
		{
			this.m = m;
			int[] ks = { k, j, i };
			// F2mCurve wants k1 < k2 < k3. For example, k = 7, j = 6, i = 3 becomes {3, 6, 7}. A j
			// and i of zero mean a trinomial with only k.
			System.Array.Sort(ks);
			poly = j == 0 && i == 0 ? new[] { k } : ks;
			this.a = BigInteger.ValueOf(a);
			this.b = b.toBigInteger();
			// This curve has no order or cofactor, and n and bp are unset. setN and setBP must
			// come before keys, signatures or domain().
			curve = makeCurve(null, null);
		}

		readonly int[] poly;
		readonly BigInteger a, b;

		ECCurve makeCurve(BigInteger order, BigInteger cofactor)
		{
			return poly.Length == 1
				? new F2mCurve(m, poly[0], a, b, order, cofactor)
				: new F2mCurve(m, poly[0], poly[1], poly[2], a, b, order, cofactor);
		}

		ECDomainParameters domain()
		{
			// A curve built without an order has no cofactor, so 1 is used.
			return new ECDomainParameters(curve, bp, n, curve.Cofactor ?? BigInteger.One);
		}

		int orderLength()
		{
			// This is the byte length of n; a 163-bit n gives 21 bytes.
			return (n.BitLength + 7) / 8;
		}

		public void setN(BinaryBuffer order)
		{
			n = order.toBigInteger();
			// The point count is close to 2^m, so the cofactor is 2^m / n rounded to the nearest
			// integer. For example, 2^m = 100 and n = 24 give (100 + 12) / 24 = 4.
			BigInteger cofactor = BigInteger.One.ShiftLeft(m).Add(n.ShiftRight(1)).Divide(n);
			// The curve object is replaced, so points should be decoded after this call to lie on
			// it.
			curve = makeCurve(n, cofactor);
		}

		public void setBP(ECPointBB p)
		{
			bp = p.point;
		}

		public ECPointBB decompressPoint(BinaryBuffer compressed)
		{
			// The encoder reads big-endian bytes, while the buffer is little-endian.
			return new ECPointBB(Dstu4145PointEncoder.DecodePoint(curve, Utils.reverse(compressed.bytes)));
		}

		public BinaryBuffer compressPoint(ECPointBB p)
		{
			// The output is padded to the field length, (m + 7) / 8 bytes; m = 163 gives 21.
			return new BinaryBuffer(new BigInteger(1, Dstu4145PointEncoder.EncodePoint(p.point)), (m + 7) / 8);
		}

		public ECPointBB calcPublicKey(BinaryBuffer privateKey)
		{
			// In DSTU 4145 the public key is -dP, not dP.
			return new ECPointBB(bp.Multiply(privateKey.toBigInteger()).Negate());
		}

		public byte[] calcSignature(byte[] hash, BinaryBuffer privateKey)
		{
			Org.BouncyCastle.Crypto.Signers.Dstu4145Signer signer = new Org.BouncyCastle.Crypto.Signers.Dstu4145Signer();
			signer.Init(true, new ParametersWithRandom(new ECPrivateKeyParameters(privateKey.toBigInteger(), domain()), rng));
			BigInteger[] rs = signer.GenerateSignature(hash);
			// r comes first, then s. Each is little-endian and padded to the byte length of n.
			return Utils.arrayconcat(new BinaryBuffer(rs[0], orderLength()).bytes, new BinaryBuffer(rs[1], orderLength()).bytes);
		}

		public bool checkSignature(byte[] hash, ECPointBB publicKey, byte[] signature)
		{
			// The first half is read as r and the second half as s, both little-endian.
			int half = signature.Length / 2;
			Org.BouncyCastle.Crypto.Signers.Dstu4145Signer signer = new Org.BouncyCastle.Crypto.Signers.Dstu4145Signer();
			signer.Init(false, new ECPublicKeyParameters(publicKey.point, domain()));
			return signer.VerifySignature(hash, new BinaryBuffer(Utils.subarray(signature, 0, half)).toBigInteger(),
				new BinaryBuffer(Utils.subarray(signature, half, half)).toBigInteger());
		}

		/// <summary>Seeds the generator of secret keys.</summary>
		public void initRNG(byte[] a, byte[] b, byte[] c, byte[] seed)
		{
			// Each call builds a new generator, and a given seed is added to it.
			rng = new SecureRandom();
			if (seed != null)
				rng.SetSeed(seed);
		}

		public BinaryBuffer genSecretKey()
		{
			BigInteger d;
			// A value in 1..n-1 is drawn by rejection. With the bit length of n, each draw
			// succeeds with a probability above one half.
			do
				d = new BigInteger(n.BitLength, rng);
			while (d.SignValue == 0 || d.CompareTo(n) >= 0);
			return new BinaryBuffer(d, orderLength());
		}

		public byte[] toByteArray(BinaryBuffer b)
		{
			return b.bytes;
		}

		/// <summary>The x coordinate of d·Q (of h·d·Q with the cofactor when kf is set), little-endian.</summary>
		public byte[] ECDHCalculateSharedSecret(BinaryBuffer privateKey, ECPointBB publicKey, int kf)
		{
			BigInteger d = privateKey.toBigInteger();
			// A non-zero kf multiplies d by the cofactor, or by 1 if the curve has none.
			if (kf != 0)
				d = d.Multiply(curve.Cofactor ?? BigInteger.One);
			ECPoint s = publicKey.point.Multiply(d).Normalize();
			// The x coordinate is little-endian, padded to the field length.
			return new BinaryBuffer(s.AffineXCoord.ToBigInteger(), (m + 7) / 8).bytes;
		}
	}
}
