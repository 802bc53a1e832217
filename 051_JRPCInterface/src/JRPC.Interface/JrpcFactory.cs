/*
 * Loads a client implementation at runtime from JRPC.Library.dll, which must sit beside this
 * assembly, and separately caches whether the runtime's revision number is high enough.
 */
using System;
using System.IO;
using System.Reflection;

namespace JRPC.Interface
{
    public class JrpcFactory
    {
        private static bool? _isValidRuntime;

        public static bool IsValidRuntime
        {
            get
            {
                if (!_isValidRuntime.HasValue)
                {
                    // Only the Revision part of Environment.Version is compared; major, minor and
                    // build are ignored.
                    int currentVer = Environment.Version.Revision;
                    _isValidRuntime = currentVer >= 17929;
                }

                return _isValidRuntime.Value;
            }
        }

        public static IJrpcClient Load()
        {
            string directoryName = Path.GetDirectoryName(typeof(JrpcFactory).Assembly.Location);
            // LoadFrom throws if the file is missing instead of returning null.
            Assembly dll = Assembly.LoadFrom(Path.Combine(directoryName, "JRPC.Library.dll"));
            if (dll ==null)
                return null;
            Type type = dll.GetType("JRPC.Library.JrpcClient");
            if (type == null)
                return null;
            var result = Activator.CreateInstance(type);
            // The as cast yields null if the created object doesn't implement IJrpcClient.
            return result as IJrpcClient;
        }

    }
}
