/*
 * Opens a password-protected Jet (Access) database through OleDb, retrying failed opens, and hands
 * the open connection to the caller, who must dispose it.
 */
using System;
using System.Data.OleDb;
using System.IO;

namespace ExecutableUpdates
{
    public class ConnectionHelper
    {
        public static OleDbConnection Open(string dbPath)
        {
            // A missing file fails at once, with no retries.
            if (!File.Exists(dbPath))
                throw new FileNotFoundException(String.Concat("Вказаний файл ", dbPath, " не існує."));

            const string password = "<db-password>";

            // There are up to eight attempts, and the eighth failure is rethrown. After each
            // earlier failure the code waits 200 + (7 - i) * 500 ms: 200, 700 and so on up to 3200
            // ms, about 11.9 s in all.
            for (int i = 7; i >= 0; i--)
            {
                try
                {
                    var connectionString = string.Format(
                        "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password={1}",
                        dbPath,
                        password);
                    var connection = new OleDbConnection(connectionString);
                    connection.Open();
                    return connection;
                }
                catch (Exception)
                {
                    if (i == 0)
                        throw;
                }
                System.Threading.Thread.Sleep(200 + (7 - i) * 500);
            }
            return null;
        }
    }
}
