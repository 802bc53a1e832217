/*
 * Opens a SQLite connection to a database file that must already exist: a missing file fails at
 * once, while failures to open are retried up to eight times, with a pause that grows after each
 * failure, before the last error is rethrown.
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
            {
                throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");
            }
            for (int attemptNumber = 7; attemptNumber >= 0; attemptNumber--)
            {
                try
                {
                    var result = new SQLiteConnection(
                        string.Format("Data Source={0};Version=3;", dbPath));
                    result.Open();
                    return result;
                }
                catch(Exception)
                {
                    if (attemptNumber == 0)
                    {
                        throw;
                    }
                    // The pause grows by 500 ms per failed try: 200 ms after the first failure and
                    // 3200 ms after the seventh, about 11.9 s in all before the final attempt.
                    Thread.Sleep(200 + (7 - attemptNumber) * 500);
                }
            }
            return null;
        }
    }
}
