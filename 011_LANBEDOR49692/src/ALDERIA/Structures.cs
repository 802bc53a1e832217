/*
 * Declares a three-string value type and a byte-backed enum of message kinds; this file does not
 * connect them.
 */
namespace ALDERIA
{
    public struct HNums
    {
        public string _hNum1;
        public string _hNum2;
        public string _hNum3;
        public HNums(string hNum1, string hNum2, string hNum3)
        {
            _hNum1 = hNum1;
            _hNum2 = hNum2;
            _hNum3 = hNum3;
        }
    }
    /// <summary>
    /// Byte backing keeps every value within 0 to 255.
    /// </summary>
    public enum MessageType : byte
    {
        Undefined = 0,

        TaxBIll = 1,
        /// <summary>
        /// Implicitly numbered: Accepted is 2, Reject 3, SentToDpi 4, AcceptWithComment 5.
        /// </summary>
        Accepted,
        Reject,
        SentToDpi,
        AcceptWithComment,

        GetMessagesByEdrpou = 201,
        /// <summary>
        /// Implicitly 202, one past GetMessagesByEdrpou.
        /// </summary>
        GetCertsByEdrpou,
        RejectGetCertsByEdrpou = 251,
        RejectGetMessagesByEdrpou = 252,

        SendCerts = 103, 
        SendTicket = 104,
        SendPdf = 105,
        SendFile = 106,
        Information = 107
    }
}
