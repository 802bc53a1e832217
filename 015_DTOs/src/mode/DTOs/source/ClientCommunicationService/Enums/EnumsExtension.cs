using System;

namespace ClientCommunicationService.Enums
{
    /// <summary>
    /// Returns an empty string, never null, for values with no named member, such as a cast number.
    /// </summary>
    public static class EnumsExtension
    {
        /// <summary>
        /// Get the enum string value
        /// </summary>
        /// <typeparam name="T">Type enum</typeparam>
        /// <param name="enum">Enum value</param>
        /// <returns>Enum string value</returns>
        public static string GetName<T>(this T @enum)
            where T : struct, Enum =>
            Enum.GetName(typeof(T), @enum) ?? string.Empty;
    }
}
