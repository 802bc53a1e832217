/*
 * A PKCS#12 bag whose getoid returns Constants.crlBagOID, i.e. bagTypeOID + "4". Clone yields a
 * new, empty bag.
 */
namespace CSPLibNET
{
    /// <summary>
    /// PKCS12 crlBag
    /// </summary>
    public class CrlBag : SafeBag
    {

        public CrlBag() : base(4, Constants.OCTET_STRING)
        {
        }

        public static new string getoid()
        {
            return Constants.crlBagOID;
        }

        public override object Clone()
        {
            CrlBag copy = new CrlBag();
            return copy;
        }
    }
}
