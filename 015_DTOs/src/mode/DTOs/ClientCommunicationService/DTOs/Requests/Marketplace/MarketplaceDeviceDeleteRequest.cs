using System;

namespace ClientCommunicationService.DTOs.Requests.Marketplace
{
    /// <summary>
    /// Nullable, so an unset id is sent as null rather than the empty Guid.
    /// </summary>
    public class MarketplaceDeviceDeleteRequest
    {
        /// <summary>
        /// Marketplace device id
        /// </summary>
        public Guid? device_id { get; set; }
    }
}
