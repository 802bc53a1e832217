using System;
using System.Data.OleDb;
using System.IO;
using System.Threading;

namespace ExecutableUpdates.Common
{
    public class ConnectionHelper
    {
        /// <summary>
        /// Відкриття з'єднання з базою даних. У випадку ексепшену, вважаючи той самим виходячи з того що файл бази даних не є заблокований, 
        /// пробується ще 7 разів. Затримка при цьому зростає, від 200 мс до 3200 мс, в залежності від номера спроби.
        /// Еквівалент відкриттю підключення через конструктор OleDbConnection() з подальшим Open()
        /// </summary>
        /// <param name="dbPath">Шлях до файлу бази даних</param>
        /// <returns>Об'єкт класу OleDbConnection</returns>
        /// <exception cref="System.IO.FileNotFoundException">У випадку, коли файл бази даних не існує.</exception>
        /// <exception cref="System.Exception">У випадку, коли не вдалося відкрити з'єднання після 8 спроб.</exception>
        public static OleDbConnection Open(string dbPath)
        {
            // A missing file fails at once and is never retried. Only errors thrown while opening
            // the connection are retried.
            if (!File.Exists(dbPath)) throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");
            for (int attempt = 7; attempt >= 0; attempt--)
                try
                {
                    var result = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password=DATABASE_PASSWORD_PLACEHOLDER", dbPath));
                    result.Open();
                    return result;
                }
                catch (Exception)
                {
                    // The last attempt rethrows the original exception, so its type and stack
                    // trace are kept.
                    if (attempt == 0)
                        throw;
                    // Each wait is 500 ms longer than the one before: 200, 700, ... up to 3200 ms
                    // after the seventh failure. That adds up to 11.9 s of waiting before the
                    // eighth error is rethrown.
                    Thread.Sleep(200 + (7 - attempt) * 500);
                }
            return null;
        }
    }
}
