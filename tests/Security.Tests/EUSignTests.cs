using System.Diagnostics;
using System.IO;
using Xunit;

namespace Security.Tests
{
    // 022 under Mono on the native stand-in: each group of public calls once (tests/EUSignScenarios runs them),
    // and the error paths, where a call raises EUSignCPException with the library's error code.
    public class EUSignTests
    {
        static (int exitCode, string output) Run(string scenario)
        {
            var exe = Path.Combine(Parts.Root, "tests", "EUSignScenarios", "bin", Parts.Configuration, "net48", "EUSignScenarios.exe");
            using var mono = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {scenario}") { RedirectStandardOutput = true });
            var output = mono.StandardOutput.ReadToEnd();
            mono.WaitForExit();
            return (mono.ExitCode, output.Replace("\r", ""));
        }

        // "second r" and "first re": the stand-in's serial of a certificate is the hex of its first 8 bytes
        const string Second = "7365636F6E642072", First = "6669727374207265";

        [Theory]
        [InlineData("envelop", 0, "developed=binary data\ndevelopedText=text data\n")]
        [InlineData("password", 1, "unprotected=secret\nerror=19\n")]
        [InlineData("context", 1, "owner=Key owner " + Second + "\nrecipients=2 " + First + "\nsender=" + Second + " second recipient\ndeveloped=for two from " + Second + "\nerror=20\n")]
        [InlineData("session", 0, "initializedBefore=False\ninitialized=True True\ndecrypted=to the server True\nloaded=in place\npeer=Client\ndynamic=dynamic\n")]
        [InlineData("scc", 1, "running=True 1\nremoved=0\nstopped=True\nerror=21\n")]
        [InlineData("headers", 0, "parsed=1 UA1 ENCRYPTED report\n")]
        public void Public_calls_give_their_results_and_raise_the_library_errors(string scenario, int exitCode, string output)
        {
            var result = Run(scenario);

            Assert.Equal(output, result.output);
            Assert.Equal(exitCode, result.exitCode);
        }
    }
}
