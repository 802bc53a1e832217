namespace ClientCommunicationService.DTOs.Requests.LiqPay
{
    /// <summary>
    /// Body for refund. The amount is a decimal and is sent as 0 when unset.
    /// </summary>
    public class RefundPaymentLiqPay_request
    {
        /// <summary>
        /// The order id
        /// </summary>
        public string order_id { get; set; }
        /// <summary>
        /// The payment amount
        /// </summary>
        public decimal amount { get; set; }
    }
}
