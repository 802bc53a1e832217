// Stand-in for the maker's Client Communication Service (the REST server of 015's CommunicationServiceWebClient),
// which can't be had here. It listens on a loopback port and answers every route the client calls in the
// ResponseResult envelope. Sign-in and LiqPay billing are not rebuilt: a token is issued for any signature, and
// every payment answers "unpaid" unless the test itself calls SetPaymentStatus. The marketplace device registry
// and the marketplace data do their work in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace CcsServer
{
    public sealed class Server : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        readonly object _lock = new object();
        readonly HashSet<string> _tokens = new HashSet<string>();
        readonly Dictionary<Guid, JsonObject> _devices = new Dictionary<Guid, JsonObject>();
        readonly Dictionary<string, List<JsonObject>> _payments = new Dictionary<string, List<JsonObject>>();
        readonly Dictionary<string, DateTime> _ptcsUpdates = new Dictionary<string, DateTime>();
        readonly string _publicKey = Convert.ToBase64String(RSA.Create(2048).ExportSubjectPublicKeyInfo());

        public Server()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
            probe.Stop();
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            Task.Run(Serve);
        }

        /// <summary>The value for CCSOptions.ServiceUri.</summary>
        public string Url { get; }

        /// <summary>What LiqPay would report later, for a test: appends a callback with that status.</summary>
        public void SetPaymentStatus(string orderId, string status)
        {
            lock (_lock)
                Callback(orderId, status);
        }

        async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                int status;
                JsonNode reply;
                lock (_lock)
                    (status, reply) = Route(context.Request);
                context.Response.StatusCode = status;
                if (reply != null)
                {
                    var bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                context.Response.Close();
            }
        }

        static (int, JsonNode) Ok(JsonNode data) =>
            (200, new JsonObject { ["data"] = data, ["is_success"] = true, ["status_code"] = 200, ["date"] = DateTime.UtcNow, ["message"] = "OK" });

        static (int, JsonNode) Invalid(string field, string problem) =>
            (400, new JsonObject { ["data"] = new JsonObject { [field] = new JsonArray(problem) }, ["is_success"] = false, ["status_code"] = 400, ["message"] = "Validation failed" });

        static (int, JsonNode) NotFound() => (404, null);

        (int, JsonNode) Route(HttpListenerRequest request)
        {
            var path = request.Url.AbsolutePath.TrimEnd('/');
            var body = request.HasEntityBody ? JsonNode.Parse(request.InputStream) as JsonObject : null;
            string Field(string name) => (string)body?[name];
            var authorized = _tokens.Contains((request.Headers["Authorization"] ?? "").Replace("bearer ", ""));

            switch (request.HttpMethod + " " + path)
            {
                case "GET /status":
                    return Ok("OK");
                case "GET /status/auth":
                    return authorized ? (200, null) : (401, null);
                case "POST /v1.0/auth/secure_token":
                    if (string.IsNullOrEmpty(Field("edrpou")))
                        return Invalid("edrpou", "The edrpou field is required.");
                    return Ok(Guid.NewGuid().ToString("N"));
                case "POST /v1.0/auth/jwt":
                    if (string.IsNullOrEmpty(Field("signature_base64")))
                        return Invalid("signature_base64", "The signature_base64 field is required.");
                    var token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(24));
                    _tokens.Add(token);
                    return Ok(token);
                case "GET /v1.0/auth/server_certificate":
                    return Ok(_publicKey);
            }
            if (!authorized)
                return (401, null);
            switch (request.HttpMethod + " " + path)
            {
                case "POST /v1.0/payment_status/liqpay":
                case "POST /v1.0/payment_status/liqpay/callbacks":
                    return _payments.TryGetValue(Field("order_id") ?? "", out var callbacks) ? Ok(callbacks[^1].DeepClone()) : NotFound();
                case "POST /v1.0/payment_status/liqpay/callbacks/list":
                    return _payments.TryGetValue(Field("order_id") ?? "", out var list) ? Ok(new JsonArray(list.Select(c => c.DeepClone()).ToArray())) : NotFound();
                case "POST /v1.0/payment/liqpay/qr":
                case "POST /v1.0/payment/liqpay/invoice":
                    if (string.IsNullOrEmpty(Field("order_id")))
                        return Invalid("order_id", "The order_id field is required.");
                    if ((decimal?)body["amount"] is null or <= 0)
                        return Invalid("amount", "The amount must be positive.");
                    return Ok(Payment(Callback(Field("order_id"), "unpaid")));
                case "POST /v1.0/payment/liqpay/refund":
                case "DELETE /v1.0/payment/liqpay/invoice":
                    if (!_payments.TryGetValue(Field("order_id") ?? "", out var paid))
                        return NotFound();
                    var last = (string)paid[^1]["status"];
                    var next = request.HttpMethod == "DELETE" ? "invoice_cancelled" : last == "success" ? "reversed" : last;
                    return Ok(Payment(Callback(Field("order_id"), next)));
                case "PATCH /v1.0/marketplace":
                    string ptcs;
                    try { ptcs = (string)JsonNode.Parse(Convert.FromBase64String(Field("data_base64") ?? ""))["PTCS"]; }
                    catch (Exception) { ptcs = null; }
                    if (string.IsNullOrEmpty(ptcs))
                        return Invalid("data_base64", "Base64 of the PTCS data (PTCS, public_key, private_key) is required.");
                    _ptcsUpdates[ptcs] = DateTime.UtcNow;
                    return Ok(null);
                case "GET /v1.0/marketplace/PTCS/stats":
                    var stats = new JsonObject();
                    foreach (var update in _ptcsUpdates)
                        stats[update.Key] = update.Value;
                    return Ok(stats);
                case "POST /v1.0/marketplace/device":
                    if (string.IsNullOrEmpty(Field("name")) || string.IsNullOrEmpty(Field("certificate")))
                        return Invalid(string.IsNullOrEmpty(Field("name")) ? "name" : "certificate", "The field is required.");
                    var device = new JsonObject { ["Id"] = Guid.NewGuid(), ["Name"] = Field("name"), ["State"] = "WaitConfirm", ["Certificate2"] = Field("certificate"), ["LastUpdate"] = DateTime.UtcNow };
                    _devices[(Guid)device["Id"]] = device;
                    return Ok(device.DeepClone());
                case "POST /v1.0/marketplace/device/confirm":
                case "DELETE /v1.0/marketplace/device":
                    if (!Guid.TryParse(Field("device_id"), out var id) || !_devices.TryGetValue(id, out var found))
                        return NotFound();
                    if (request.HttpMethod == "DELETE")
                        _devices.Remove(id);
                    else
                        (found["State"], found["LastUpdate"]) = ("Confirmed", DateTime.UtcNow);
                    return Ok(found.DeepClone());
                case "GET /v1.0/marketplace/device":
                    return Ok(new JsonArray(_devices.Values.Select(d => d.DeepClone()).ToArray()));
            }
            return NotFound();
        }

        JsonObject Callback(string orderId, string status)
        {
            if (!_payments.TryGetValue(orderId, out var callbacks))
                _payments[orderId] = callbacks = new List<JsonObject>();
            var callback = new JsonObject { ["method_PTCS"] = "LiqPay", ["order_id"] = orderId, ["sandbox"] = true, ["status"] = status, ["date"] = DateTime.UtcNow };
            callbacks.Add(callback);
            return callback;
        }

        JsonObject Payment(JsonObject callback) => new JsonObject
        {
            ["method_PTCS"] = "LiqPay", ["order_id"] = callback["order_id"]?.DeepClone(), ["sandbox"] = true,
            ["status"] = callback["status"]?.DeepClone(), ["href"] = $"{Url}/pay/{callback["order_id"]}", ["date"] = callback["date"]?.DeepClone()
        };

        public void Dispose() => _listener.Close();
    }
}
