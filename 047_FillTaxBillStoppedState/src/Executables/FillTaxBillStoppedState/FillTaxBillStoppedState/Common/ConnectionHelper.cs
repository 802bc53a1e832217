/*
 * Opens a password-protected Jet OLE DB connection to an existing database file. If opening fails
 * it waits a growing delay and tries again, and after the final failure it rethrows the last
 * error.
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
            if (!File.Exists(dbPath))
                throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");

            // There are up to eight attempts, as repeatCount counts from 7 down to 0. Each failed
            // attempt waits 200 ms plus 500 ms per earlier failure, e.g. 200 ms after the first
            // and 3200 ms after the seventh, and the eighth failure is rethrown.
            var repeatCount = 7;
            while (repeatCount >= 0)
            {
                try
                {
                    var conn = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password=USER_DB_PASSWORD", dbPath));
                    conn.Open();
                    return conn;
                }
                catch (Exception)
                {
                    if (repeatCount == 0)
                        throw;
                    Thread.Sleep(200 + (7 - repeatCount) * 500);
                }

                repeatCount--;
            }

            return null;
        }
    }
}
