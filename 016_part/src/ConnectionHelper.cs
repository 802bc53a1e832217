/*
 * Opens a Jet OLE DB connection to a database file, checking first that the file exists so a
 * missing path throws FileNotFoundException.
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
                throw new FileNotFoundException($"Вказаний файл {dbPath} не існує.");

            var conn = new OleDbConnection(
                $"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={dbPath}; Jet OLEDB:Database Password=YOUR_DB_PASSWORD");
            // Returned already open; the caller owns it and must dispose it.
            conn.Open();
            return conn;
        }
    }
}
