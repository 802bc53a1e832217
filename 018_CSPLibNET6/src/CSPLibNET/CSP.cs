using System;
using System.Globalization;

namespace CSPLibNET
{
	/// <summary>
	/// Library-wide helpers: ASN.1 time strings as dates, key storage, algorithm codes.
	/// </summary>
	public static partial class CSP
	{
		/// <summary>Public key algorithm codes of UARequestInfo/UACertificateInfo.pkAlg.</summary>
		public const int AlgUnknown = 0, AlgDstu4145 = 1, AlgRsa = 2, AlgEcdsa = 3;

		/// <summary>
		/// An ASN.1 time (YYMMDDhhmm[ss]Z or YYYYMMDDhhmm[ss][.fff]Z, or with an offset) as a UTC date; null if there is none.
		/// </summary>
		public static DateTime? StringToDate(string time)
		{
			if (string.IsNullOrEmpty(time))
				return null;
			string t = Time.normalizeTime(Time.IsGeneralizedTime(time) ? time : (time[0] < '5' ? "20" : "19") + time, true);
			int blen = Time.baseTimeLength(t);
			DateTime date = DateTime.ParseExact(t.Substring(0, blen), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
			if (blen < t.Length && t[blen] != 'Z')
			{
				int offset = int.Parse(t.Substring(blen + 1, 2)) * 60 + int.Parse(t.Substring(blen + 3, 2));
				date = date.AddMinutes(t[blen] == '+' ? -offset : offset);
			}
			return DateTime.SpecifyKind(date, DateTimeKind.Utc);
		}

		/// <summary>The time as a local date.</summary>
		public static DateTime? StringToDateLocal(string time)
		{
			return StringToDate(time)?.ToLocalTime();
		}

		/// <summary>
		/// Opens a key storage: an EncryptedPrivateKeyInfo (PKCS #8) decrypted under the password by its algorithm.
		/// Gives the PrivateKeyInfo encoding.
		/// </summary>
		public static byte[] LoadKeystorage(byte[] storage, byte[] password)
		{
			ObjectToken alg = new ObjectToken();
			OctetString data = new OctetString();
			Sequence encrypted = new Sequence();
			encrypted.add(alg).add(data);
			encrypted.DecodeByteArray(storage);
			if (!(alg.getObjectAnyway() is Interface.Cypher))
				throw new CryptoLibException(2029, "LoadKeystorage: unknown encryption algorithm " + alg.getoid());
			return ((Interface.Cypher)alg.getObject()).Decrypt(data.value, password);
		}

		/// <summary>The pkAlg code of a signature algorithm.</summary>
		public static int OidToAlg(string oid)
		{
			if (oid == null)
				return AlgUnknown;
			if (Dstu4145Signer.isDstu(oid))
				return AlgDstu4145;
			if (RSASigner.isRsa(oid))
				return AlgRsa;
			if (EcdsaSigner.isEcdsa(oid))
				return AlgEcdsa;
			return AlgUnknown;
		}
	}
}
