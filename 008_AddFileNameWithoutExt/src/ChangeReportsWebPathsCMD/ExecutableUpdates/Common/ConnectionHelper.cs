/*
 * Opens an OLE DB connection to a Jet database file after checking that the file exists.
 */
using System.IO;
using System.Data.OleDb;

namespace ExecutableUpdates.Common
{
    public class ConnectionHelper
    {
        public static OleDbConnection Open(string dbPath)
        {
            if (!File.Exists(dbPath))
            {
                throw new FileNotFoundException(string.Format("Вказаний файл {0} не існує.", dbPath));
            }

            var conn = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password=YOUR_DB_PASSWORD", dbPath));

            // The connection is returned already open, and the caller owns it and must dispose it.
            conn.Open();

            return conn;
        }
    }
}
