/*
 * Opens an OLE DB connection to an existing Jet database file, retrying failed opens with growing
 * pauses.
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
            if (!File.Exists(dbPath)) throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");
            // A missing file fails at once, but failed opens are retried for up to eight attempts,
            // waiting 200, 700, 1200 ms and so on up to 3200 ms, and the eighth failure rethrows.
            int count = 7;
            while (count >= 0)
            {
                try
                {
                    OleDbConnection con = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER", dbPath));
                    con.Open();
                    return con;
                }
                catch (Exception ex)
                {
                    if (count == 0) throw;
                    Thread.Sleep(200 + (7 - count) * 500);
                }
                count--;
            }
            return null;
        }
    }
}
