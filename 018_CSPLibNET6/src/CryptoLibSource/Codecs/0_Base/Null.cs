/*
 * ASN.1 NULL token with an empty body: decoding accepts no content and printing writes NULL.
 */
using System.Text;

namespace CSPLibNET
{
    /// <summary>
    /// ASN.1 NULL object
    /// </summary>
    public class Null : Token
    {
        public Null() : base()
        {
            @in(BER_UNIVERSAL | BER_NULL);
        }
        
        public override object Clone()
        {
            return new Null();
        }
        
        public override void DecodeBody(bytesource src)
        {
            // Any byte left in the body makes decoding fail with EDecode.
            if (!src.eof())
                throw new EDecode(src, "Invalid NULL");
        }
        
        public override void PrintBody(StringBuilder buf, string indent)
        {
            buf.Append("NULL");
        }
    }
}
