/*
 * Opens a password-protected Access database through the Jet OLE DB provider and retries failed
 * opens with growing pauses. A missing file fails at once with no retries. On success the caller
 * owns the open connection.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Threading;

namespace ExecutableUpdates.Common
{
    public class ConnectionHelper
    {
        /// <summary>
        /// Устанавливает соединение с базой Acces
        /// </summary>
        /// <param name="dbPath">Пусть к базе</param>
        /// <returns></returns>
        public static OleDbConnection Open(string dbPath)
        {
            if (!File.Exists(dbPath))
                throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");
            var i = 7;
            while(i>=0)
            {
                try
                {
                    var conn = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password=ACCESS_DB_PASSWORD",dbPath));
                    conn.Open();
                    return conn;
                }
                catch(Exception)
                {
                    // There are eight tries in all. The ninth failure cannot happen: the eighth (i
                    // == 0) is rethrown. Before that, pauses grow by 500 ms, from 200 ms at i = 7
                    // to 3200 ms at i = 1, about 11.9 s in all.
                    if (i == 0)
                        throw;
                    Thread.Sleep(200+(7 - i) * 500);
                }
                i--;
            }
            return null;
        }
    }
}
