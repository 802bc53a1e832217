/*
 * Opens an Access database at a given path through the Jet OLE DB 4.0 provider, retrying failed
 * opens with growing pauses before giving up; the caller owns the returned open connection.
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

            // Makes up to eight attempts, with pauses of 200, 700, 1200 and so on up to 3200 ms,
            // so about 11.9 s of waiting before the eighth failure is rethrown.
            for (var tryCount = 7; tryCount >= 0; tryCount--)
            {
                try
                {
                    var connection = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password=DB_PASSWORD", dbPath));

                    connection.Open();

                    return connection;
                }
                catch (Exception)
                {
                    if (tryCount == 0) throw;

                    Thread.Sleep(200 + (7 - tryCount) * 500);
                }
            }

            return null;
        }
    }
}
