using static ClientCommunicationService.Source.CommunicationServiceWebClient;

namespace ClientCommunicationService.DTOs.Requests
{
    /// <summary>
    /// Body for auth/secure_token. Fields left unset are sent as JSON null.
    /// </summary>
    public class GetSecureToken_request
    {
        /// <summary>
        /// Client EDROPU
        /// </summary>
        public string edrpou { get; set; }

        /// <summary>
        /// Client DRFO
        /// </summary>
        public string drfo { get; set; }
    }
}
