/*
 * BER BIT STRING token that prints its bytes as hex when no bits are unused, and otherwise as a
 * run of 0 and 1 characters with the unused low bits of the last byte left out.
 */
using System.Text;

namespace CSPLibNET
{
    /// <summary>
    /// BER universal bitstring ( BIT STRING )
    /// </summary>
    public class BitString : AnyToken
    {
        
        public BitString() : base()
        {
            @in(Codec.BER_UNIVERSAL | Codec.BER_BIT_STRING);
        }
        
        public override object Clone()
        {
            return new BitString();
        }

        public override void PrintBody(StringBuilder buf, string indent)
        {
            // An out-of-range count is written into the output and then reset, so printing can
            // change the token.
            if (unused > 7) // unused must be 0..7
            {
                buf.Append("Error: BitString unused bits >7 :" + unused.ToString() + " (set to 0)");
                unused = 0;
            }
            
            if (unused == 0)
            {
                buf.Append("#" + Codec.toHexString(value));
                return;
            }
            
            // Every byte but the last prints all 8 bits, most significant first; the last byte
            // prints only 8 - unused bits, so value {0xA0} with unused 5 gives 101.
            int i = 0;
            for (; i < value.Length - 1; i++)
            {
                for (int j = 0; j < 8; j++)
                    buf.Append(((value[i] << j) & 0x80) != 0 ? '1' : '0');
            }

            if (value.Length > 0)
            for (int j = 0; j < 8 - unused; j++)
                buf.Append(((value[i] << j) & 0x80) != 0 ? '1' : '0');
        }
    }
}
