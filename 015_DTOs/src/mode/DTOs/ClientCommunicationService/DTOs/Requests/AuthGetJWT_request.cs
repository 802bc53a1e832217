/*
 * Request body that AuthGetJWT serializes to JSON and posts; mobile is sent as false unless set.
 */
using static ClientCommunicationService.Source.CommunicationServiceWebClient;

namespace ClientCommunicationService.DTOs.Requests
{
    public class AuthGetJWT_request
    {
        public string signature_base64 { get; set; }

        public bool mobile { get; set; } = false;
    }
}
