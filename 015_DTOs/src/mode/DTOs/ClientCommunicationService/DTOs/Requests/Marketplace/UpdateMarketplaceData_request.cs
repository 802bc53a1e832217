namespace ClientCommunicationService.DTOs.Requests.Marketplace
{
    /// <summary>
    /// Body for the marketplace PATCH call. It has only one field.
    /// </summary>
    public class UpdateMarketplaceData_request
    {
        /// <summary>
        /// PTCS Update data
        /// </summary>
        public string data_base64 { get; set; }
    }
}
