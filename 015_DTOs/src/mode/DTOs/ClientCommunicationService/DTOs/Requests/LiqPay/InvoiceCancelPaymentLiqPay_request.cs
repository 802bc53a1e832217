namespace ClientCommunicationService.DTOs.Requests.LiqPay
{
    /// <summary>
    /// Body for the invoice cancel call. Field name is the wire name.
    /// </summary>
    public class InvoiceCancelPaymentLiqPay_request
    {
        /// <summary>
        /// The order id
        /// </summary>
        public string order_id { get; set; }
    }
}
