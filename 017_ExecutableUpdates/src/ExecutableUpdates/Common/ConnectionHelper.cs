using System;
using System.Data.OleDb;
using System.IO;
using System.Threading;

namespace ExecutableUpdates.Common
{
  /// <summary>
  /// Connection helper
  /// </summary>
  public class ConnectionHelper
  {
    /// <summary>
    /// Open connection
    /// </summary>
    /// <param name="dbPath">connection path</param>
    public static OleDbConnection Open(string dbPath)
    {
      // Checked up front so a missing file fails at once instead of after all the retries.
      var exists = File.Exists(dbPath);
      if (!exists) throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");

      // Attempts to open the database.
      // On some occasions it fails on the first attempt with "The Microsoft Jet database engine cannot open the file".
      // By all evidence, it locks the file and doesn't release it in time.
      const int maxRepeat = 7;
      // Counts 7 down to 0, giving eight attempts in all.
      for (var repeat = maxRepeat; repeat >= 0; repeat--)
      {
        try
        {
          var connection =
            new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password=<database-password>", dbPath));
          connection.Open();
          return connection;
        }
        catch (Exception)
        {
          if (repeat == 0) throw;
          // Waits grow by 500 ms: 200 ms after the first failure, 3200 ms after the seventh.
          Thread.Sleep(200 + (maxRepeat - repeat) * 500);
        }
      }
      return null;
    }
  }
}
