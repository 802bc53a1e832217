using Newtonsoft.Json;

namespace ClientCommunicationService.Source
{
    /// <summary>
    /// Thin wrappers over JsonConvert with default settings. Property names are written exactly as
    /// declared, so the DTO property names are the wire names.
    /// </summary>
    public class SerializationHelper
    {
        /// <summary>
        /// Serialize an object
        /// </summary>
        /// <typeparam name="T">Type of object</typeparam>
        /// <param name="objectToSerialize">The object</param>
        /// <returns>string - serializable object</returns>
        /// <exception cref="Exception"> Exception data </exception>
        public static string JsonSerializeObject<T>(T objectToSerialize)
        {
            try
            {
                // Null properties are written as JSON null unless the property opts out with
                // NullValueHandling.
                return JsonConvert.SerializeObject(objectToSerialize);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Deserialize an object
        /// </summary>
        /// <typeparam name="T">Type of searched object</typeparam>
        /// <param name="stringToDeSerialize">String to deserialize</param>
        /// <returns>T - deserializable object</returns>
        /// <exception cref="Exception"> Exception data </exception>
        public static T JsonDeSerializeObject<T>(string stringToDeSerialize)
        {
            try
            {
                // A null input throws. The text "null" yields null for reference types. Unknown
                // fields are ignored, and missing ones keep their defaults.
                return JsonConvert.DeserializeObject<T>(stringToDeSerialize);
            }
            catch
            {
                throw;
            }
        }
    }
}
