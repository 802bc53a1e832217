/*
 * Opens an OleDb connection to a Jet database file that has a password, and retries a failed open
 * with a pause that grows after each failure.
 */
namespace ExecutableUpdates
{
    #region Usings

    using System;
    using System.Data.OleDb;
    using System.IO;
    using System.Threading;

    #endregion

    public class ConnectionHelper
    {
        /// <summary>
        /// A missing file throws FileNotFoundException before any attempt is made. The caller owns
        /// the open connection it gets back and must dispose it.
        /// </summary>
        public static OleDbConnection Open(string dbPath)
        {
            if (!File.Exists(dbPath))
            {
                throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");
            }

            // There are eight attempts, with i running from 7 to 0. After a failure the pause is
            // 200 ms plus 500 ms for each earlier failure, so 200, 700, and so on up to 3200 ms. A
            // failure when i is 0 rethrows instead.
            for (var i = 7; i >= 0; i--)
            {
                try
                {
                    var c = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password=<database-password>", dbPath));
                    c.Open();

                    return c;
                }
                catch (Exception)
                {
                    if (i == 0)
                    {
                        throw;
                    }
                }

                Thread.Sleep(200 + (7 - i) * 500);
            }

            return null;
        }
    }
}
