/*
 * Opens an OLE DB Jet connection to an existing database file, and retries a failed open with
 * pauses that grow between attempts.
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
            for (int j = 7; j >= 0; j--)
            {
                try
                {
                    OleDbConnection conn = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password=<database-password>", dbPath));
                    conn.Open();
                    return conn;
                }
                catch (Exception)
                {
                    if (j == 0)
                        throw;
                    // There are eight attempts in all, with j running from 7 down to 0. The pause
                    // grows by 500 ms each time: 200 ms after the first failure (j=7), then 700,
                    // 1200 and so on, up to 3200 ms after the seventh (j=1).
                    Thread.Sleep(200 + (7 - j) * 500);
                }
            }
            return null;
        }
    }
}
