/*
 * Opens an OLE DB connection to a Jet database file. It checks first that the file exists, so a
 * missing path raises FileNotFoundException instead of a provider error. The caller owns the
 * returned open connection and must dispose it.
 */
using System;
using System.Data.OleDb;
using System.IO;

namespace ExecutableUpdates.Common
{
    public class ConnectionHelper
    {
        public static OleDbConnection Open(string dbPath)
        {
            if (!File.Exists(dbPath))
                throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує."); 
            var connection = new OleDbConnection(
            String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password=YOUR_USER_DB_PASSWORD",
                          dbPath));
            connection.Open();
            return connection;
        }
    }
}
