namespace ClientCommunicationService.DTOs.Requests.Marketplace
{
    /// <summary>
    /// Body for device registration. All three strings are sent as null when unset.
    /// </summary>
    public class MarketplaceDeviceRegisterRequest
    {
        /// <summary>
        /// for check from external company
        /// <br>string - edrpou</br>
        /// </summary>
        public string edrpou { get; set; }

        /// <summary>
        /// Marketplace device name
        /// <br>string - name</br>
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Cert base64
        /// </summary>
        public string certificate { get; set; }
    }
}
