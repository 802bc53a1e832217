/*
 * Opens a Jet 4.0 OleDb connection to an existing database file and returns it already open, so
 * the caller must dispose it.
 */
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Windows;

namespace ExecutableUpdates.Common
{
    public class ConnectionHelper
    {
        public static OleDbConnection Open(string dbPath)
        {
            // The file is checked first so that a missing path gives a clear FileNotFoundException
            // and not a provider error.
            if (!File.Exists(dbPath))
                throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");

            OleDbConnection conn = new OleDbConnection(string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password=YOUR_USER_DB_PASSWORD", dbPath));
            conn.Open();
            return conn;
        }
    }
}
