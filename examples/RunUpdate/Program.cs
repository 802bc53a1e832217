// The host's part for the update plug-ins, and no more: the desktop tax program that loads them is not
// available. It loads an update assembly, creates ExecutableUpdates.Program, calls
// Execute(userDbPath, metaDbPath) (or ExecuteConnect(connectionString)) and prints the result.
// Like the host, it provides the data providers (System.Data.SQLite, the OleDb stand-in, Npgsql,
// System.Data.SqlClient) and code page 1251.
using System;
using System.Reflection;
using System.Text;

namespace RunUpdate
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: RunUpdate <update.dll> <userDbPath> <metaDbPath>");
                Console.Error.WriteLine("       RunUpdate <update.dll> --connect <connectionString>");
                return 2;
            }
            var result = args[1] == "--connect" ? Run(args[0], "ExecuteConnect", args[2]) : Run(args[0], "Execute", args[1], args[2]);
            Console.WriteLine(result.Item2 == null ? $"{result.Item1}" : $"{result.Item1}: {result.Item2}");
            return result.Item2 == null && result.Item1 == 0 ? 0 : 1;
        }

        public static Tuple<int, Exception> Run(string assemblyPath, string method, params object[] arguments)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            var type = Assembly.LoadFrom(assemblyPath).GetType("ExecutableUpdates.Program", true);
            try
            {
                var update = Activator.CreateInstance(type, true);
                return (Tuple<int, Exception>)type.GetMethod(method).Invoke(update, arguments);
            }
            catch (TargetInvocationException ex)
            {
                return new Tuple<int, Exception>(-1, ex.InnerException);
            }
        }
    }
}
