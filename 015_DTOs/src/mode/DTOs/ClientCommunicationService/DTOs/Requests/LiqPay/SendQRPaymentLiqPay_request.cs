using Newtonsoft.Json;

namespace ClientCommunicationService.DTOs.Requests.LiqPay
{
    /// <summary>
    /// Body for the QR payment call. Only ip is left out of the JSON when null.
    /// </summary>
    public class SendQRPaymentLiqPay_request
    {
        /// <summary>
        /// The order id
        /// </summary>
        public string order_id { get; set; }
        /// <summary>
        /// The payment amount
        /// </summary>
        public decimal amount { get; set; }
        /// <summary>
        /// The description of payment
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// The client of ip address
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]

        public string ip { get; set; }
    }
}
