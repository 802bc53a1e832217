using static ClientCommunicationService.Source.CommunicationServiceWebClient;

namespace ClientCommunicationService.DTOs
{
    /// <summary>
    /// Holds a secure token and an optional encrypted certificate, which starts as null.
    /// </summary>
    public class GetJWTSignature
    {
        public string secure_token { get; set; }

        public string enc_certificate_base64 { get; set; } = null;
    }
}
