/*
 * Opens a Jet OLE DB connection to the database file at the given path, throwing
 * FileNotFoundException first if the file does not exist.
 */
namespace ExecutableUpdates.Common
{
    using System.Data.OleDb;
    using System.IO;

    public class ConnectionHelper
    {
        public static OleDbConnection Open(string dbPath)
        {
            if (!File.Exists(dbPath))
                throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");

            var connectionString = string.Format("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source={0}; " +
                                                 "Jet OLEDB:Database Password=<database-password>", dbPath);

            var connection = new OleDbConnection(connectionString);
            connection.Open();
            // Returned already open; the caller must dispose it.
            return connection;
        }
    }
}
