/*
 * Opens a SQLite connection to an existing file, and throws FileNotFoundException at once if the
 * file is absent. It tries up to eight times, waiting 200 ms plus 500 ms for each earlier failure
 * (200, 700 … 3200 ms). The eighth failure is rethrown to the caller.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Threading;

namespace ExecutableUpdates
{
    public class ConnectionHelper
    {
        public static SQLiteConnection Open(string dbPath)
        {
            if (!File.Exists(dbPath))
                throw new FileNotFoundException($"Вказаний файл {dbPath} не існує.");

            for (var i = 7; i >= 0; i--)
                try
                {
                    var conn = new SQLiteConnection(
                        $"Data Source={dbPath};Version=3;");
                    conn.Open();
                    return conn;
                }
                catch (Exception)
                {
                    if (i == 0)
                        throw;
                    Thread.Sleep(200 + (7 - i) * 500);
                }

            return null;
        }
    }
}
