/*
 * Wraps a CommunicationServiceWebClient in the Request field, built from the given options or from
 * CCSOptions.Default().
 */
using ClientCommunicationService.Source;

namespace ClientCommunicationService
{
    public class CCS
    {
        public readonly CommunicationServiceWebClient Request;


        public CCS()
        {
            Request = new CommunicationServiceWebClient(CCSOptions.Default());
        }

        public CCS(CCSOptions options)
        {
            // A null argument falls back to defaults, because the client reads the options'
            // fields.
            options = options ?? CCSOptions.Default();

            Request = new CommunicationServiceWebClient(options);
        }
    }
}
