/*
 * Opens a password-protected Jet OLE DB connection to an existing database file, retrying failed
 * opens with growing pauses and returning the open connection.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Threading;

namespace ExecutableUpdates
{
    public class ConnectionHelper
    {
        public static OleDbConnection Open(string dbPath)
        {
            if (!File.Exists(dbPath))            
            {
                throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");
            }


            // Makes eight attempts in all, counting i down from 7 to 0.
            for (int i = 7; i >= 0; i--)
            {
                try
                {
                    OleDbConnection thisConnection = new OleDbConnection(String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password=<db-password>", dbPath));
                    thisConnection.Open();
                    return thisConnection;
                }
                catch (Exception)
                {
                    // The last attempt rethrows its own exception to the caller.
                    if (i == 0) throw;
                    // The pause grows by 500 ms per failure: 200 ms after the first, 3200 ms after
                    // the seventh.
                    Thread.Sleep(200 + (7 - i) * 500);
                }
            }
            return null;
        }
    }
}
