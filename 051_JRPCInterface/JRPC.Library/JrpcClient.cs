/*
 * Client side of a JSON-RPC 2.0 check service. Send, Last and Ping each hand their argument to
 * Call, which wraps it in a request envelope and posts it to the address read once in the
 * constructor. Call then turns the reply into a CheckResponse. Check, CheckRequest and
 * CheckResponse are the plain data types the interface methods create, send and return.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using JRPC.Interface;

namespace JRPC.Library
{
    public class Check : ICheck
    {
        public string RroFn { get; set; }
        public long DateTime { get; set; }
        public int LocalNumber { get; set; }
        public string IdOffline { get; set; }
        public byte[] SignedCheck { get; set; }
        public CheckTypeEnum TypeCheck { get; set; }
    }

    public class CheckRequest : ICheckRequest
    {
        public byte[] SignedRroFn { get; set; }
    }

    public class CheckResponse : ICheckResponse
    {
        public string Id { get; set; }
        public CheckStatusEnum CheckStatus { get; set; }
        public byte[] SignedId { get; set; }
        public byte[] SignedData { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// JSON-RPC 2.0 client of the server that registers cash-register checks. The server's address is the
    /// setting JRPC_URL (an environment variable), as JrpcFactory creates the client without arguments.
    /// </summary>
    public class JrpcClient : IJrpcClient
    {
        /// <summary>
        /// Static, so every JrpcClient instance shares this one HttpClient.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();
        private readonly Uri _url;
        /// <summary>
        /// Counts the calls of this instance; the first request goes out with id 1.
        /// </summary>
        private int _requestId;

        public JrpcClient()
        {
            var url = Environment.GetEnvironmentVariable("JRPC_URL");
            // Fails at construction, so a client never exists without an address.
            if (string.IsNullOrEmpty(url))
                throw new InvalidOperationException("The setting JRPC_URL (the check server's address) is not set.");
            _url = new Uri(url);
        }

        public ICheckResponse Send(ICheck check) => Call("Send", check);

        public ICheckResponse Last(ICheckRequest check) => Call("Last", check);

        public ICheckResponse Ping(ICheck check) => Call("Ping", check);

        public ICheck CreateCheck() => new Check();

        public ICheckRequest CreateCheckRequest() => new CheckRequest();

        private CheckResponse Call(string method, object parameters)
        {
            // The member @params is serialized under the name "params".
            var request = new { jsonrpc = "2.0", id = ++_requestId, method, @params = parameters };
            // Serializing by the runtime type writes all properties of the actual argument object.
            var body = new StringContent(JsonSerializer.Serialize(request, request.GetType()), Encoding.UTF8, "application/json");
            // Blocks until the reply arrives; EnsureSuccessStatusCode throws on a non-2xx status
            // before any parsing.
            using (var response = Http.Send(new HttpRequestMessage(HttpMethod.Post, _url) { Content = body }))
            using (var reply = JsonDocument.Parse(response.EnsureSuccessStatusCode().Content.ReadAsStream()))
            {
                // A JSON-RPC error becomes a response with status ErrorUnknown and the server's
                // message, not an exception.
                if (reply.RootElement.TryGetProperty("error", out var error))
                    return new CheckResponse { CheckStatus = CheckStatusEnum.ErrorUnknown, ErrorMessage = error.GetProperty("message").GetString() };
                // Without options, System.Text.Json matches member names case-sensitively.
                return reply.RootElement.GetProperty("result").Deserialize<CheckResponse>();
            }
        }
    }
}
