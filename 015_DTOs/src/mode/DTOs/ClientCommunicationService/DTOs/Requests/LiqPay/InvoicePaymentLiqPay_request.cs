using Newtonsoft.Json;

namespace ClientCommunicationService.DTOs.Requests.LiqPay
{
    /// <summary>
    /// Body for the LiqPay invoice call. The amount is always sent, as 0 when unset.
    /// </summary>
    public class InvoicePaymentLiqPay_request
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
        /// The client phone
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string phone { get; set; }

        /// <summary>
        /// The client email
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string email { get; set; }
    }
}
