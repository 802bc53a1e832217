/*
 * Opens an OLE DB Jet connection to an existing password-protected database file, retrying failed
 * opens with growing pauses and rethrowing the last error.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Threading;

namespace ExecutableUpdates
{
    public class ConnectionHelper
    {
        public static OleDbConnection Open(string dbPath)
        {
            if (!File.Exists(dbPath))
            {
                throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");
            }

            const string pwd = "<DB_PASSWORD>";
            const string mask = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password={1}";
            // Eight attempts in all: the pauses after failures are 200 ms for i=7, 700 ms for i=6,
            // and so on up to 3200 ms for i=1, and a failure at i=0 is rethrown.
            for (var i = 7; i >= 0; i--)
            {
                try
                {
                    var conn = new OleDbConnection(string.Format(mask, dbPath, pwd));
                    conn.Open();
                    return conn;
                }
                catch (Exception)
                {
                    if (i == 0) throw;
                    Thread.Sleep(200 + (7-i)*500);
                }
            }
            return null;
        }
    }
}
