/*
 * Opens a password-protected Jet/Access database file as an OLE DB connection, retrying when
 * opening fails. It checks first that the file exists, then makes up to eight attempts with a
 * growing pause between them, and rethrows the last error.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Threading;

namespace ExecutableUpdates.Common
{
    public class ConnectionHelper
    {
        public static OleDbConnection Open(string dbPath)
        {
            var exists = File.Exists(dbPath);
            if (!exists)
                throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");

            int attempt = 7;
            while (attempt >= 0)
            {
                try
                {
                    var connection = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;" +
                                                                       "Data Source={0}; Jet OLEDB:Database Password=<user-db-password>", dbPath));
                    connection.Open();
                    return connection;
                }
                catch (Exception)
                {
                    if (attempt == 0)
                        throw;

                    // Pause grows by 500 ms per failed attempt: 200 ms after the first failure
                    // (attempt 7), 700 ms after the second, up to 3200 ms after attempt 1; a
                    // failure at attempt 0 is rethrown without waiting.
                    Thread.Sleep(200 + ((7 - attempt) * 500));
                }

                attempt--;
            }

            return null;
        }
    }
}
