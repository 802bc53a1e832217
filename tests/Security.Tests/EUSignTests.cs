using System.Diagnostics;
using System.IO;
using Xunit;

namespace Security.Tests
{
    // 022 under Mono on the native stand-in: each group of public calls once (tests/EUSignScenarios runs them),
    // and the error paths, where a call raises EUSignCPException with the library's error code.
    public class EUSignTests
    {
        /// <summary>
        /// Carriage returns are dropped so the expected output holds only \n.
        /// </summary>
        static (int exitCode, string output) Run(string scenario)
        {
            var exe = Path.Combine(Parts.Root, "tests", "EUSignScenarios", "bin", Parts.Configuration, "net48", "EUSignScenarios.exe");
            using var mono = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {scenario}") { RedirectStandardOutput = true });
            // Output is read to the end before waiting, so a full pipe cannot block the child
            // process.
            var output = mono.StandardOutput.ReadToEnd();
            mono.WaitForExit();
            return (mono.ExitCode, output.Replace("\r", ""));
        }


        /// <summary>
        /// A scenario that ends on a library error prints error= with the code as its last line and
        /// exits with 1. The others exit with 0.
        /// </summary>
        [Theory]
        [InlineData("envelop", 0, "developed=binary data\ndevelopedText=text data\n")]
        [InlineData("password", 1, "unprotected=secret\nerror=19\n")]
        [InlineData("context", 1, "owner=Key owner 1002\nrecipients=2 1001\nsender=1002 True\ndeveloped=for two from 1002\nerror=20\n")]
        [InlineData("session", 0, "initializedBefore=False\ninitialized=True True\ndecrypted=to the server True\nloaded=in place\npeer=Client\ndynamic=dynamic\n")]
        [InlineData("scc", 1, "running=True 1\nremoved=0\nstopped=True\nerror=21\n")]
        [InlineData("headers", 0, "parsed=1 UA1 ENCRYPTED report\n")]
        // files enveloped to two recipients develop with either key, not with a third's
        [InlineData("files", 1, "developed=report\nrecipients=2 1002 from 1001\ndevelopedByBoth=report report\nerror=20\n")]
        [InlineData("recipients", 1, "bySerial=report report\nbyCode=report\nerror=20\n")]
        [InlineData("dynamic", 0, "bySerial=report True\nbyCertificate=report\nfiles=report report True\n")]
        // the appended recipient develops what, before, only the first recipient could
        [InlineData("append", 1, "sender=2 report\ncertificate=report\nkey=report\nfiles=report report report\nerror=20\n")]
        [InlineData("keys", 1, "media=1003\nerror=19\n")]
        [InlineData("raw", 0, "verified=0 1001\nchanged=22\n")]
        public void Public_calls_give_their_results_and_raise_the_library_errors(string scenario, int exitCode, string output)
        {
            var result = Run(scenario);

            // Output is compared first, so a failing case shows which line differs.
            Assert.Equal(output, result.output);
            Assert.Equal(exitCode, result.exitCode);
        }
    }
}
