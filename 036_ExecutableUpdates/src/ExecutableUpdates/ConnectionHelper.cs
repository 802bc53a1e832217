/*
 * Opens a SQLite connection to an existing database file. It throws FileNotFoundException at once
 * when the file is absent, and otherwise retries any failed open with growing pauses.
 */
using System;
using System.IO;
using System.Data.SQLite;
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
            // Eight attempts are made: i=7 waits 200 ms, i=6 waits 700 ms, and so on up to 3200 ms
            // at i=1, about 13.9 s in total, and the last failure is rethrown.
            for (int i = 7; i >= 0; --i)
            {
                try
                {
                    SQLiteConnection conn = new SQLiteConnection(String.Format("Data Source={0};Version=3;", dbPath));
                    conn.Open();
                    return conn;
                }
                catch (Exception)
                {
                    if (i > 0)
                    {
                        Thread.Sleep(200 + ((7 - i) * 500));
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            return null;
        }
    }
}
