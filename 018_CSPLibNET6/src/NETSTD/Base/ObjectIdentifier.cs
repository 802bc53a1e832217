using System;
using System.Text;

namespace CSPLibNET
{
    /// <summary>
    /// Describes the OID value holder.
    /// </summary>
    public class ObjectIdentifier : Token
    {
        /// <summary>
        /// Shared by every instance: changing it changes how all OID strings are split and printed.
        /// </summary>
        public static char delim = '.';

        /// <summary>
        /// Prototype instance, for example the element prototype for sequences of OIDs.
        /// </summary>
        public static ObjectIdentifier factory = new ObjectIdentifier();

        public string value;

        /// <summary>
        /// Body bytes from the last decode. EncodeBody reuses them only while they still decode to
        /// the current value.
        /// </summary>
        protected internal byte[] rawvalue = null;

        /// <summary>
        /// Constructor without parameters.
        /// </summary>
        public ObjectIdentifier()
        {
            // Universal tag 6, OBJECT IDENTIFIER.
            this.@in(0x6);
        }

        /// <summary>
        /// Constructor with parameters.
        /// </summary>
        /// <param name="_value">Object identifier string representation</param>
        public ObjectIdentifier(string _value)
        {
            this.@in(0x6);
            value = _value;
        }

        /// <summary>
        /// Returns a fresh empty instance. Neither value nor rawvalue is copied.
        /// </summary>
        public override object Clone()
        {
            return new ObjectIdentifier();
        }

        /// <summary>
        /// Decodes an OID from the contents portion of the given byte source.<p />
        /// 
        /// Object identifier is stored as sequence of byte groups.  Every byte group
        ///  contains only 7 valuable bits.  Highest bit of every byte is a flag of
        ///  group continuation.  <br />
        /// The first byte holds the first two components as first * 40 + second.
        /// </summary>
        /// <param name="src">Byte source to read encoding from.</param>
        public override void DecodeBody(bytesource src)
        {
            try
            {
                // Append decoded contents to the buffer
                rawvalue = src.getBytes();
                // An empty body makes get throw ENoData, which is reported as EDecode "Empty OID".
                int first = src.get();
                StringBuilder buf = new StringBuilder();
                // The first byte packs two components, e.g. 42 gives 42/40 = 1 and 42%40 = 2,
                // "1.2".
                buf.Append(Codec.IntToString(first / 40));
                buf.Append(delim);
                buf.Append(Codec.IntToString(first % 40));		// it may be 0
                // Each later group of 7-bit bytes becomes one more dotted component.
                while (!src.eof())
                {
                    buf.Append(delim);
                    buf.Append(Codec.LongToString(DecodeOIDValue(src)));
                }
                // Save value as string
                value = buf.ToString();
            }
            catch (bytesource.ENoData e)
            {
                throw new EDecode(src, "Empty OID");
            }
        }

        public override void EncodeBody(bytesink buf)
        {
            // Find out whether internal buffer has raw value encoding of the OID.
            // If the OID corresponds to another string value, this attempt
            // will cause an exception for us to know that we need to modify the raw contents.
            if ((rawvalue != null) && (rawvalue.Length > 0))
            {
                // Decoding into a scratch instance leaves this object's value untouched while
                // checking rawvalue.
                ObjectIdentifier dummy = new ObjectIdentifier();
                try
                {
                    dummy.DecodeBody(new bytesource(rawvalue));
                    if (Codec.Equals(dummy.value, value))
                    {
                        // The value is unchanged since decoding, so the original bytes are written
                        // back unaltered.
                        buf.append(rawvalue);
                        return;
                    }
                    // Stored value correspond to other OID - update the buffer
                }
                catch (EDecode)
                {
                }
            }
            // Encode the identifier from its string
            try
            {
                // Null, empty or non-numeric components fail here and are reported as EEncode.
                OIDValues iter = new OIDValues(value);
                // v2 is the first component and v1 the second.
                long v2 = iter.getElement();
                long v1 = iter.getElement();
                // Only a first component of 0..2 and a second below 40 are accepted, so the packed
                // first byte stays a single byte.
                if (v1 >= 40 || v2 > 2)
                    throw new Exception();
                buf.append((byte)(v2 * 40 + v1));
                while (iter.hasMoreElements())
                {
                    EncodeOIDValue(buf, iter.getElement());
                }
            }
            catch (Exception e)
            {
                throw new EEncode("error OID value:" + value);
            }
        }

        public override void PrintBody(StringBuilder buf, string indent)
        {
            buf.Append(value);
        }

        /// <summary>
        /// Reads bytes while the high bit is set, shifting 7 bits per byte. E.g. 0x86 0x48 gives
        /// 6*128 + 72 = 840.
        /// </summary>
        internal long DecodeOIDValue(bytesource bt)
        {
            int rslt = 0;
            byte next;
            do
            {
                next = bt.get();
                rslt <<= 7;
                rslt += (next & 0x7F);
            }
            while (((next & 0x80) != 0));
            return (rslt);
        }

        internal void EncodeOIDValue(bytesink s, long v)
        {
            // The loop below would emit nothing for zero, so zero is written as the single byte
            // 0x00.
            if (v == 0)
            {
                s.append((byte)0);
                return;
            }
            // Reserve more space than required to encode < 2^64.
            // To do this we need [64/7]+1=10 bytes.
            int rems = 20;
            byte[] res = new byte[rems];
            int idx = rems;
            while (v > 0)
            {
                // Groups are filled from the end, least significant first, each with the
                // continuation bit set.
                res[--idx] = (byte)((v & 0x7F) | 0x80);
                v >>= 7;
            }
            // Zero out the flag bit on the last byte
            res[rems - 1] &= (0x7F);
            // Choose only the significant part of the byte array
            byte[] t1 = new byte[rems - idx];
            int j = 0;
            while (idx < rems) { t1[j] = res[idx]; idx++; j++; }
            // E.g. 840 is written as 0x86 0x48.
            s.append(t1);
        }

        /// <summary>
        /// Creates a proper iterator.
        /// </summary>
        /// <returns>The iterator containing our value split into its components.</returns>
        public OIDValues getValues()
        {
            return (new OIDValues(value));
        }

        /// <summary>
        /// Returns the string representation of the OID.
        /// </summary>
        /// <returns>Object identifier string.</returns>
        public string getValue()
        {
            return value;
        }

        /// <summary>
        /// Sets the string representation of the OID from its passed string
        /// representation.
        /// </summary>
        /// <param name="oid">Object identifier string.</param>
        public void setValue(string oid)
        {
            value = oid;
            updated();
        }

        /// <summary>
        /// Walks a dotted OID string one component at a time, left to right.
        /// </summary>
        public class OIDValues
        {
            internal string value;
            internal int from = 0;
            public int index = 0;

            public OIDValues(string v)
            {
                value = v;
            }

            public bool hasMoreElements()
            {
                return (from < value.Length);
            }

            public long getElement()
            {
                // An empty component, e.g. "1..2", makes long.Parse throw.
                int to = value.IndexOf(delim, from);
                if (to < 0) to = value.Length;
                long rslt = long.Parse(value.Substring(from, to - from));
                // Moves past the delimiter. At the last component this passes the end, so
                // hasMoreElements returns false.
                from = to + 1;
                index++;
                return rslt;
            }

            public long getLastElement()
            {
                // With no delimiter, lastindex is -1 and the whole string is parsed.
                int lastindex = value.LastIndexOf(delim);
                return long.Parse(value.Substring(lastindex + 1));
            }
        };
    }
}
