/*
 * Opens a password-protected Jet database over OLE DB, failing early when the file is absent.
 */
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

      var connection = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password=<user-db-password>", dbPath));
      // Returned already open; the caller must dispose it.
      connection.Open();
      return connection;
    }
  }
}
