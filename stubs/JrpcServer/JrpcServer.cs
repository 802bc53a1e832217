// Stand-in for the JSON-RPC server that registers cash-register (RRO) checks, which can't be had here.
// It listens on a loopback port, keeps the checks of each register in memory and answers the client's
// methods: Send (a new id, or a CheckStatusEnum error where a check can't be taken), Last (the register's
// last check) and Ping. Signatures are not checked: SignedRroFn is read as the register's number itself.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace JrpcServer
{
    public sealed class Server : IDisposable
    {
        // CheckStatusEnum values and CheckTypeEnum.Unknown, as the client's interface assembly has them
        const int Ok = 1, ErrorVerefy = -1, ErrorCheck = -2, ErrorType = -5, ErrorNotRegisteredRro = -13;
        const int TypeUnknown = 0;

        readonly HttpListener _listener = new HttpListener();
        readonly Dictionary<string, List<JsonObject>> _registers = new Dictionary<string, List<JsonObject>>();
        int _lastId;

        public Server()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(Serve);
        }

        public string Url { get; }

        async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                JsonNode request = JsonNode.Parse(context.Request.InputStream);
                var reply = new JsonObject { ["jsonrpc"] = "2.0", ["id"] = request["id"]?.DeepClone() };
                lock (_registers)
                {
                    var parameters = request["params"] as JsonObject ?? new JsonObject();
                    switch ((string)request["method"])
                    {
                        case "Send": reply["result"] = Send(parameters); break;
                        case "Last": reply["result"] = Last(parameters); break;
                        case "Ping": reply["result"] = new JsonObject { ["CheckStatus"] = Ok }; break;
                        default: reply["error"] = new JsonObject { ["code"] = -32601, ["message"] = "Method not found" }; break;
                    }
                }
                var bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static JsonObject Error(int status, string message) => new JsonObject { ["CheckStatus"] = status, ["ErrorMessage"] = message };

        JsonObject Send(JsonObject check)
        {
            var rroFn = (string)check["RroFn"];
            if (string.IsNullOrEmpty(rroFn))
                return Error(ErrorNotRegisteredRro, "No register number.");
            if ((int?)check["TypeCheck"] is null or TypeUnknown)
                return Error(ErrorType, "Unknown check type.");
            if (string.IsNullOrEmpty((string)check["SignedCheck"]))
                return Error(ErrorVerefy, "The check is not signed.");
            if (!_registers.TryGetValue(rroFn, out var checks))
                _registers[rroFn] = checks = new List<JsonObject>();
            if (checks.Count > 0 && (int)checks[^1]["LocalNumber"] >= (int)check["LocalNumber"])
                return Error(ErrorCheck, $"Local number {check["LocalNumber"]} is not after {checks[^1]["LocalNumber"]}.");
            var id = (++_lastId).ToString();
            var stored = (JsonObject)check.DeepClone();
            stored["Id"] = id;
            checks.Add(stored);
            return new JsonObject { ["Id"] = id, ["CheckStatus"] = Ok, ["SignedId"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(id)) };
        }

        JsonObject Last(JsonObject request)
        {
            var signed = (string)request["SignedRroFn"];
            var rroFn = signed == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(signed));
            if (rroFn == null || !_registers.TryGetValue(rroFn, out var checks))
                return Error(ErrorNotRegisteredRro, "The register has no checks.");
            var last = checks[^1];
            return new JsonObject { ["Id"] = last["Id"]?.DeepClone(), ["CheckStatus"] = Ok, ["SignedData"] = last["SignedCheck"]?.DeepClone() };
        }

        public void Dispose() => _listener.Close();
    }
}
