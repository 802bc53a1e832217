namespace CSPLibNET
{
	/// <summary>
	/// SerialNumber ::= CHOICE {INTEGER, HexSerialNumber}
	///
	/// Serial number of UA certificate or CRL. This type differs from INTEGER
	/// in that value of the form 0x8000....0001 are not encoded in the signed format
	/// but retained in an unsigned representation.
	/// </summary>
	public class UaSerialNumber : LongInteger
	{
		private bytesource cache = null;
		private byte[] decodedValue = null;

		/// <summary>
		/// value is stored least significant byte first, so index 20 is the top byte. A 21-byte
		/// value whose top byte is 0 is trimmed to 20 bytes.
		/// </summary>
		internal static byte[] Adjust(byte[] sn)
		{
			if (sn.Length == 21 && sn[20] == 0)
			{
				return CSPLibNET.Utils.subarray(sn, 0, 20);
			}
			else
			{
				return sn;
			}
		}

		public UaSerialNumber()
		{
		}

		/// <summary>
		/// Creates a replica of the current object for further use in ASN.1
		/// structure cloning. </summary>
		/// <returns> the result of cloning </returns>
		public override object Clone()
		{
			return new UaSerialNumber();
		}

		/// <summary>
		/// Decodes an ASN.1 body. It inspects the first two
		/// bytes if possible, then decodes the rest.
		/// </summary>
		/// <param name="src"> the source from which the ASN.1 body is
		/// decoded. </param>
		/// <exception cref="EDecode"> in case of structure error </exception>
		public override void DecodeBody(bytesource src)
		{
			try
			{
				// The raw body is cached before any pad byte is consumed, so an unchanged value
				// re-encodes byte for byte.
				cache = src.substr(0, src.length());

				// A leading 00 before a byte with its high bit set is dropped as padding. A
				// leading high-bit byte without a pad sets pseudoNegative instead, so encoding
				// will not add one.
				if (src.length() > 1 && src.at(0) == 00 && (src.at(1) & 0x80) != 0)
				{
					src.get();
				}
				else if (src.length() > 0 && (src.at(0) & 0x80) != 0)
				{
					pseudoNegative = true;
				}
			}
			catch (bytesource.ENoData)
			{
			}
			value = Codec.reverse(src.getBytes());
			decodedValue = value;
		}

		/// <summary>
		/// Encodes an ASN.1 body in Distinguished Encoding Rules (DER) form.
		/// It writes a leading zero byte if necessary, then encodes the rest.
		/// 
		/// </summary>
		/// <param name="buf"> the sink of the DER to which it is encoded. </param>
		/// <exception cref="EEncode"> in case of encode error </exception>
		public override void EncodeBody(bytesink buf)
		{
			// The cache is used only while value is still the same array reference set by
			// DecodeBody. It is cleared after one use, so a second encode rebuilds the bytes.
			if (cache != null && value == decodedValue)
			{
				buf.append(cache.getBytes());
				cache = null;
				return;
			}
			int length = value.Length;


			// A zero pad is added when the top byte has its high bit set or the value is empty,
			// except when pseudoNegative is set or the length is 20. For example, a 20-byte serial
			// starting 0x80 is written without a pad.
			if (length <= 0 || (value[length - 1] & 0x80) != 0)
			{
				if (!pseudoNegative && length != 20)
				{
					buf.append((byte)0);
				}
			}
			buf.append(Codec.reverse(Adjust(value)));
			cache = null;
		}
	}
}
