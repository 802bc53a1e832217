/*
 * Device record that the marketplace register, delete and list calls deserialize from the data of
 * a ResponseResult.
 */
using System;
using ClientCommunicationServiceFramework.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ClientCommunicationServiceFramework.DTOs
{
    public class MarketplaceDevice
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// StringEnumConverter reads and writes State as its member name, not its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public MarketplaceDeviceStates State { get; set; }

        public string Certificate2 { get; set; }

        public DateTime LastUpdate { get; set; }
    }
}
