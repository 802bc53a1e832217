namespace ClientCommunicationService.Enums
{
    /// <summary>
    /// All endpoints CommunicationService
    /// </summary>
    public enum Endpoints
    {
        /// <summary>
        /// Default - default request URI
        /// </summary>
        Default,

        /// <summary>
        /// Status - get the status of server
        /// </summary>
        Status,

        /// <summary>
        /// StatusAuth - get the status of authorization in server
        /// </summary>
        StatusAuth,

        /// <summary>
        /// AuthGetJWT - POST for auth, get JWT token
        /// </summary>
        AuthGetJWT,

        /// <summary>
        /// AuthGetSecureToken - POST for auth, get secure token for signature
        /// </summary>
        AuthGetSecureToken,

        /// <summary>
        /// AuthGetServerCertificate - GET for auth, obtaining a public key for encrypting requests
        /// </summary>
        AuthGetServerCertificate,

        /// <summary>
        /// PaymentStatusLiqpay - POST check LiqPay status of operation
        /// </summary>
        PaymentStatusLiqpay,

        /// <summary>
        /// PaymentStatusLiqpayCallbacks - POST return last LiqPay callback
        /// </summary>
        PaymentStatusLiqpayCallbacks,

        /// <summary>
        /// PaymentStatusLiqpayCallbacksList - POST for return LiqPay callback list of order
        /// </summary>
        PaymentStatusLiqpayCallbacksList,

        /// <summary>
        /// MarketplaceUpdate - PATCH for update the marketplace
        /// </summary>
        MarketplaceUpdate,

        /// <summary>
        /// MarketplacePTCSStats - GET for last updates of ptcs in marketplace list
        /// </summary>
        MarketplacePTCSStats,

        /// <summary>
        /// MarketplaceDeviceRegister - POST for register the marketplace device
        /// </summary>
        MarketplaceDeviceRegister,

        /// <summary>
        /// MarketplaceDeviceConfirm - POST for confirm the QR code device marketplace device, for add to company
        /// </summary>
        MarketplaceDeviceConfirm,

        /// <summary>
        /// MarketplaceDeviceDelete - DELETE for delete the marketplace device 
        /// </summary>
        MarketplaceDeviceDelete,

        /// <summary>
        /// MarketplaceDeviceList - GET for list marketplace devices 
        /// </summary>
        MarketplaceDeviceList,

        /// <summary>
        /// LiqpayPaymentQr - POST for create payment request in LiqPay 
        /// </summary>
        LiqpayPaymentQr,

        /// <summary>
        /// LiqpayPaymentRefund - POST for refunds any LiqPay payment
        /// </summary>
        LiqpayPaymentRefund,

        /// <summary>
        /// LiqpayPaymentInvoice - POST for creates an invoice in LiqPay 
        /// </summary>
        LiqpayPaymentInvoice,

        /// <summary>
        /// LiqpayPaymentInvoiceCancel - DELETE for delete an invoice in LiqPay 
        /// </summary>
        LiqpayPaymentInvoiceCancel,
    }
}
