/*
 * Parses eCMR XML bytes through EcmrToAz.Read and writes the result as indented JSON, leaving out
 * null members and writing enum values by name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace eCmrXmlLibrary
{
    /// <summary>
    /// Класс для конвертации eCMR в JSON
    /// </summary>
    internal class EcmrToJson
    {
        public string Convert(byte[] ecmrXml)
        {
            return JsonConvert.SerializeObject(EcmrToAz.Read(ecmrXml), Formatting.Indented,
                new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore, Converters = { new StringEnumConverter() } });
        }
    }
}
