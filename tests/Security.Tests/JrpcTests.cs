/*
 * Tests the check client that JrpcFactory.Load returns, reaching an in-process JrpcServer.Server
 * through the JRPC_URL environment variable. Each test instance creates its own server and
 * disposes it. Check builds a check from a register number, a local number, a type and a UTF-8
 * body, and Last asks for the newest check of one register. The tests send checks, then compare
 * the statuses, ids and data that come back.
 */
using System;
using System.Text;
using JRPC.Interface;
using Xunit;

namespace Security.Tests
{
    // 051: the client JrpcFactory.Load() gives, against the loopback stand-in of the check server.
    public sealed class JrpcTests : IDisposable
    {
        readonly JrpcServer.Server _server = new JrpcServer.Server();
        readonly IJrpcClient _client;

        public JrpcTests()
        {
            // The variable is set before Load is called, and the test relies on that so the client
            // reaches this instance's server; xUnit makes a new class instance for each test, so
            // each test gets its own server.
            Environment.SetEnvironmentVariable("JRPC_URL", _server.Url);
            _client = JrpcFactory.Load();
        }

        ICheck Check(string rroFn, int number, CheckTypeEnum type = CheckTypeEnum.Chk, string body = "<CHECK/>")
        {
            var check = _client.CreateCheck();
            check.RroFn = rroFn;
            check.LocalNumber = number;
            check.TypeCheck = type;
            // A null body leaves SignedCheck null rather than an empty array, and the refusal test
            // uses this to get ErrorVerefy.
            check.SignedCheck = body == null ? null : Encoding.UTF8.GetBytes(body);
            return check;
        }

        ICheckResponse Last(string rroFn)
        {
            var request = _client.CreateCheckRequest();
            request.SignedRroFn = Encoding.UTF8.GetBytes(rroFn);
            return _client.Last(request);
        }

        [Fact]
        public void Sends_checks_and_gets_the_last_one_of_a_register()
        {
            var first = _client.Send(Check("4000000001", 1));
            var second = _client.Send(Check("4000000001", 2, CheckTypeEnum.Zreport, "<ZREP/>"));
            _client.Send(Check("4000000002", 1));

            Assert.Equal(CheckStatusEnum.Ok, first.CheckStatus);
            Assert.Equal(CheckStatusEnum.Ok, second.CheckStatus);
            // Two checks sent to the same register must get different ids.
            Assert.NotEqual(first.Id, second.Id);
            // A check for register 4000000002 is sent after the second one, yet Last still returns
            // the second check's id, so Last works per register.
            var last = Last("4000000001");
            Assert.Equal(CheckStatusEnum.Ok, last.CheckStatus);
            Assert.Equal(second.Id, last.Id);
            Assert.Equal("<ZREP/>", Encoding.UTF8.GetString(last.SignedData));
            Assert.Equal(CheckStatusEnum.Ok, _client.Ping(_client.CreateCheck()).CheckStatus);
        }

        [Fact]
        public void Refuses_checks_it_cannot_take()
        {
            _client.Send(Check("4000000003", 5));

            Assert.Equal(CheckStatusEnum.ErrorCheck, _client.Send(Check("4000000003", 5)).CheckStatus);
            Assert.Equal(CheckStatusEnum.ErrorType, _client.Send(Check("4000000003", 6, CheckTypeEnum.Unknown)).CheckStatus);
            Assert.Equal(CheckStatusEnum.ErrorVerefy, _client.Send(Check("4000000003", 7, body: null)).CheckStatus);
            Assert.Equal(CheckStatusEnum.ErrorNotRegisteredRro, Last("4999999999").CheckStatus);
        }

        public void Dispose() => _server.Dispose();
    }
}
