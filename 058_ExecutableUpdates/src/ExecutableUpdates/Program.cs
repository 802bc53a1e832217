/*
 * Runs the certificate-expiry update on userDbPath and reports it as a tuple: 0 with null on
 * success, or -1 with the caught exception.
 */
using System;

namespace ExecutableUpdates
{
    public class Program
    {
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            try
            {
                UpdateContragentCertificate.Program2.Update(userDbPath);
            }
            catch (Exception ex)
            {
                return new Tuple<int, Exception>(-1, ex);
            }
            return new Tuple<int, Exception>(0, null);
        }
    }
}
