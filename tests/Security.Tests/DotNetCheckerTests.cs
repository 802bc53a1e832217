/*
 * Runs the built DotNetChecker example under Mono with a fake Mono registry in a temporary folder
 * and checks the two lines it prints. The registry key is a folder path, and a values.xml in it
 * supplies the Release value; with no file the key exists but holds no Release.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Security.Tests
{
    // 009 under Mono: IsDotNet48Installed reads Release from Mono's registry (MONO_REGISTRY_PATH, made by the test).
    public class DotNetCheckerTests
    {
        /// <summary>
        /// These are boundary cases: no value and 528039 must report False, and 528040 must report
        /// True.
        /// </summary>
        [Theory]
        [InlineData(null, "False")]
        [InlineData("528039", "False")]
        [InlineData("528040", "True")]
        public void Installed_when_the_release_is_at_least_528040(string release, string installed)
        {
            using var db = new Db();
            var key = Path.Combine(db.Dir, "LocalMachine", "software", "microsoft", "net framework setup", "ndp", "v4", "full");
            Directory.CreateDirectory(key);
            if (release != null)
                File.WriteAllText(Path.Combine(key, "values.xml"), $"<values>\n<value name=\"Release\"\ntype=\"int\">{release}</value>\n</values>");
            var exe = Path.Combine(Parts.Root, "examples", "DotNetChecker", "bin", Parts.Configuration, "net48", "DotNetChecker.exe");
            var start = new ProcessStartInfo("mono", $"\"{exe}\"") { RedirectStandardOutput = true };
            // Mono looks up its registry under this folder instead of its default location.
            start.Environment["MONO_REGISTRY_PATH"] = db.Dir;
            start.Environment.Remove("DISPLAY");

            using var mono = Process.Start(start);
            // Reading all output before WaitForExit keeps the child from blocking on a full pipe.
            var output = mono.StandardOutput.ReadToEnd();
            mono.WaitForExit();

            // Both checks are expected to give the same answer for each release.
            Assert.Contains($"IsDotNet48Installed: {installed}\n", output);
            Assert.Contains($"IsDotNet48AvailableOrSupported: {installed}\n", output);
        }
    }
}
