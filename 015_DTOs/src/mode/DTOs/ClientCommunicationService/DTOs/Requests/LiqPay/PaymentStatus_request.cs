namespace ClientCommunicationService.DTOs.Requests.LiqPay
{
    /// <summary>
    /// Shared body for the status and callback calls. Only order_id is sent.
    /// </summary>
    public class PaymentStatus_request
    {
        /// <summary>
        /// The order id
        /// </summary>
        public string order_id { get; set; }
    }
}
