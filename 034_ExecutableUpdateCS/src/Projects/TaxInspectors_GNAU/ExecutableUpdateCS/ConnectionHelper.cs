/*
 * Opens a SQLite version 3 connection to a file that must already exist, retrying on failure; the
 * caller owns the returned connection and must dispose it.
 */
using System;

namespace ExecutableUpdates
{
    public class ConnectionHelper
    {
        public static System.Data.SQLite.SQLiteConnection Open(string dbPath)
        {
            if (!System.IO.File.Exists(dbPath))
            {
                throw new System.IO.FileNotFoundException("Вказаний файл " + dbPath + " не існує.");
            }
            System.Data.SQLite.SQLiteConnection _connection;
            // Eight tries, with i running from 7 down to 0: the waits are 200, 700 and so on up to
            // 3200 ms, 11.9 s in all, and the eighth failure is rethrown.
            for (int i = 7; i >= 0; i--)
            {
                try
                {
                    _connection = new System.Data.SQLite.SQLiteConnection(string.Format("Data Source={0};Version=3;",
            dbPath));
                    _connection.Open();
                    return _connection;
                }
                catch (System.Exception)
                {
                    if (i == 0)
                    {
                        throw;
                    }
                    System.Threading.Thread.Sleep(200 + ((7 - i) * 500));
                }
            }
            return null;
        }
    }
}
