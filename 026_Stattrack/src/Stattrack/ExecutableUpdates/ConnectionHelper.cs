using System;
using System.Data.SQLite;
using System.IO;
using System.Threading;

namespace ExecutableUpdates
{
    public class ConnectionHelper
    {
        /// <summary>
        /// Ініціалізує новий екземпляр <see cref="SQLiteConnection"/>, який відкриває підключення до вказанної бази даних
        /// </summary>
        /// <param name="dbPath"> Файл бази даних, що слід відкрити </param>
        /// <returns> Новий об'єкт <see cref="SQLiteConnection"/> </returns>
        public static SQLiteConnection Open(string dbPath)
        {
            // Checked first so a missing path fails fast instead of SQLite creating a new empty
            // database file.
            if (!File.Exists(dbPath)) throw new FileNotFoundException($"Вказаний файл {dbPath} не існує.");

            int attempts = 8; // Максимальна кількість спроб підключення. Кожна наступна спроба відбувається через 200+500*n (n - номер спроби) мс.
            for (int i = attempts - 1; i >= 0; i--)
            {
                try
                {
                    SQLiteConnection connection = new SQLiteConnection(string.Format("Data Source={0};Version=3;", dbPath));
                    connection.Open();
                    return connection;
                }
                catch (Exception)
                {
                    // The eighth failure rethrows its original exception; earlier failures are
                    // swallowed.
                    if (i == 0) throw;
                    // Waits run 200, 700 … 3200 ms, about 13.9 s in total.
                    Thread.Sleep(200 + (attempts - 1 - i) * 500); // +500 мс (ms) для кожної наступної спроби.
                }
            }

            return null;
        }
    }

}
