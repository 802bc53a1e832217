using System;
using ClientCommunicationService.Enums;

namespace ClientCommunicationService.DTOs.Response
{
    /// <summary>
    /// Payload of the status and callback calls. The ids are nullable and stay null when absent.
    /// The status is kept as a raw string.
    /// </summary>
    public class PaymentStatusResponse
    {
        /// <summary>
        /// The PTC type
        /// </summary>
        public string method_PTCS { get; set; }

        /// <summary>
        /// The order id
        /// </summary>
        public string order_id { get; set; }

        /// <summary>
        /// The transaction id
        /// </summary>
        public ulong? transaction_id { get; set; }

        /// <summary>
        /// The payment id
        /// </summary>
        public ulong? payment_id { get; set; }

        /// <summary>
        /// The sender card mask
        /// </summary>
        public string sender_card_mask { get; set; }

        /// <summary>
        /// The is sandbox
        /// </summary>
        public bool sandbox { get; set; }

        /// <summary>
        /// The status result
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// The payment date
        /// </summary>
        public DateTime date { get; set; }
    }
}
