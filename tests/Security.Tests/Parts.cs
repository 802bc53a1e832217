/*
 * Finds the build output of a numbered part and runs that part. It climbs from the test binaries
 * to the folder holding Security.slnx and takes the one folder whose name starts with the part
 * number. It then calls the part's entry points through RunUpdate.Program.Run, or reads a private
 * field of a new ExecutableUpdates.Program by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Security.Tests
{
    // Finds a part's built assembly and runs its update as the host does (through RunUpdate).
    public static class Parts
    {
        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Security.slnx")))
                dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>
        /// Release is chosen only when the base directory contains a Release path segment, as in
        /// bin/Release/net10.0; any other path gives Debug.
        /// </summary>
        public static readonly string Configuration = AppContext.BaseDirectory.Contains($"{Path.DirectorySeparatorChar}Release{Path.DirectorySeparatorChar}") ? "Release" : "Debug";

        public static string Dll(string part)
        {
            // Single throws unless exactly one folder starts with the part number and an
            // underscore, for example 035_; the DLL takes its name from that folder.
            var folder = Directory.GetDirectories(Root, part + "_*").Single();
            return Path.Combine(folder, "bin", Configuration, "net10.0", Path.GetFileName(folder) + ".dll");
        }

        /// <summary>
        /// meta.mdb is always taken from the folder of the user DB that is passed in.
        /// </summary>
        public static Tuple<int, Exception> Execute(string part, string userDbPath) =>
            RunUpdate.Program.Run(Dll(part), "Execute", userDbPath, Path.Combine(Path.GetDirectoryName(userDbPath), "meta.mdb"));

        public static Tuple<int, Exception> ExecuteConnect(string part, string connectionString) =>
            RunUpdate.Program.Run(Dll(part), "ExecuteConnect", connectionString);

        // A file of tests/Security.Tests/data.
        public static byte[] Data(string name) => File.ReadAllBytes(Path.Combine(Root, "tests", "Security.Tests", "data", name));

        // A private field of a fresh ExecutableUpdates.Program: the data the part carries.
        public static object Field(string part, string name)
        {
            var type = Assembly.LoadFrom(Dll(part)).GetType("ExecutableUpdates.Program", true);
            return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Activator.CreateInstance(type, true));
        }
    }
}
