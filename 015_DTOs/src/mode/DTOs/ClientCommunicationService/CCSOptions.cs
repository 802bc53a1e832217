using System.Net.Http;

namespace ClientCommunicationService
{
    /// <summary>
    /// Options for CommunicationServiceWebClient
    /// </summary>
    public class CCSOptions
    {
        /// <summary>
        /// Default constructor of CCSOptions
        /// </summary>
        /// <returns></returns>
        public static CCSOptions Default() => new CCSOptions();

        /// <summary>
        /// Default constructor of dev CCSOptions
        /// </summary>
        /// <returns></returns>
        public static CCSOptions DefaultDev() => new CCSOptions() { ServiceUri = "https://dev.api.reporting-service.example" };

        /// <summary>
        /// URI of Client Communication Service
        /// </summary>
        public string ServiceUri { get; set; } = "https://api.reporting-service.example";

        /// <summary>
        /// Version of API for use
        /// </summary>
        public string VersionAPI { get; set; } = "v1.0";

        /// <summary>
        /// Auto complete the auth jwt fealds of CommunicationServiceWebClient
        /// </summary>
        public bool AutoJWTComplete { get; set; } = true;

        /// <summary>
        /// HttpClientHandler for features
        /// </summary>
        public HttpClientHandler HttpClientHandler { get; set; } = null;

        /// <summary>
        /// DisposeHandler of HttpClient, true - once per lifetime, false - once per request
        /// </summary>
        public bool DisposeHandler { get; set; } = true;
    }
}
