using System;
using System.Data.SQLite;
using System.IO;
using System.Threading;

namespace ExecutableUpdates
{
    /// <summary>
    /// Небольшой класс, необходимый для безопасного (в многопоточном приложении) создания подключений к локальной базе данных.
    /// </summary>
    public class ConnectionHelper
    {
        /// <summary>
        /// Например, при вызове этого метода для открытия подключения может возникать
        /// исключительная ситуация "864: A failure occurred while obtaining the exclusive file lock".
        /// Иногда используемой для подключения файл занимает другой процесс.
        /// Следовательно, необходимо предусмотреть повторное подключение в случае исключительной ситуации.
        /// </summary>
        public static SQLiteConnection Open(string dbPath)
        {
            // Checked before any attempt because opening a missing path would create a new empty
            // database rather than fail, and retrying would not help.
            if (!File.Exists(dbPath))
            {
                throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");
            }

            for (var i = 7; i >= 0; i--)
            {
                try
                {
                    var connection = new SQLiteConnection($"Data Source={dbPath};Version=3;");
                    connection.Open();
                    return connection;
                }
                catch
                {
                    if (i == 0)
                        throw;

                    // The wait grows by 500 ms per failure: 200, 700 … 3200 ms. That is 11.9 s
                    // over seven waits before the eighth and last attempt.
                    Thread.Sleep(200 + (7 - i) * 500);
                }
            }
            return null;
        }
    }
}
