/*
 * Opens a SQLite version 3 connection to an existing database file, retrying failed opens eight
 * times in all and rethrowing the last error.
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

            for (int attempCounter = 7; attempCounter >= 0; attempCounter--)
            {
                try
                {
                    var connection = new SQLiteConnection(string.Format("Data Source={0};Version=3;", dbPath));

                    connection.Open();

                    return connection;
                }
                catch (Exception)
                {
                    if (attempCounter == 0)
                    {
                        throw;
                    }
                    // The pause grows by 500 ms per failure: 200 ms after the first, 700 after the
                    // second, and up to 3200 after the seventh, about 11.9 s in all.
                    Thread.Sleep(200 + (7 - attempCounter) * 500);
                }
            }
            return null;
        }
    }
}
