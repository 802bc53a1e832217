// Example of 051: JrpcFactory.Load() gives the JSON-RPC client of the check server; here the server is the
// loopback stand-in of stubs/JrpcServer, whose address the setting JRPC_URL names.
using System;
using System.Text;
using JRPC.Interface;

using (var server = new JrpcServer.Server())
{
    Environment.SetEnvironmentVariable("JRPC_URL", server.Url);
    IJrpcClient client = JrpcFactory.Load();

    var check = client.CreateCheck();
    check.RroFn = "4000123456";
    check.DateTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    check.LocalNumber = 1;
    check.TypeCheck = CheckTypeEnum.Chk;
    check.SignedCheck = Encoding.UTF8.GetBytes("<CHECK>...</CHECK>");
    var sent = client.Send(check);
    Console.WriteLine($"Send: {sent.CheckStatus}, id {sent.Id}");

    var again = client.Send(check);
    Console.WriteLine($"Send again: {again.CheckStatus} ({again.ErrorMessage})");

    var request = client.CreateCheckRequest();
    request.SignedRroFn = Encoding.UTF8.GetBytes(check.RroFn);
    var last = client.Last(request);
    Console.WriteLine($"Last: {last.CheckStatus}, id {last.Id}");
}
