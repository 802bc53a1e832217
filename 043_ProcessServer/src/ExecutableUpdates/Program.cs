/*
 * Recomputes the Sum, Sum0, Sum0_901 and Sum0_903 columns of TaxBills rows from report files. It
 * reads selected report ids and file names from the Access user database, then reads the file
 * contents from a SQLite "binary.db" beside it. For each matching report it builds a TaxBillEntity
 * and writes the sums back with one parameterised UPDATE. All the updates run in a single
 * transaction. Execute is the entry point and must set both paths before the private helpers run.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Data.OleDb;
using System.Data.SQLite;
using System.IO;
using System.Data;
using ExecutableUpdates.Common;
using FillSum0;

namespace ExecutableUpdates
{
    public class Program
    {
        /// <summary>
        /// Both paths are set only in Execute; the connection helpers read them.
        /// </summary>
        private string _binaryDbPath;
        private string _userDbPath;

        /// <summary>
        /// Заполняет сумму по коду 0 в таблице TaxBills
        /// </summary>
        /// <param name="metaDbPath">Путь к мета-базе</param>
        /// <param name="userDbPath">Путь к пользовательской базе</param>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = userDbPath;
            // The binary store is expected in the same folder as the user database.
            _binaryDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "binary.db");
            try
            {
                // Any exception that escapes here, including a failed commit or open, becomes
                // result code -1 together with the exception; 0 with null means success.
                FillTaxBillSum0();
            }
            catch (Exception e)
            {
                return new Tuple<int, Exception>(-1, e);
            }

            return new Tuple<int, Exception>(0, null);
        }


        /// <summary>
        /// Caller owns and disposes the returned open connection.
        /// </summary>
        private SQLiteConnection GetBinaryConnection()
        {
            var connection = new SQLiteConnection(string.Format("Data Source={0};Version=3;Password=<binary-db-password>", _binaryDbPath));
            connection.Open();

            return connection;
        }

        private OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        private void FillTaxBillSum0()
        {
            Debug.WriteLine("FillTaxBillSum0 TaxBill " + DateTime.Now);
            // Ids are kept in a list so they can be sorted and then binary-searched while
            // streaming the binary store; the dictionary maps each id to its file name for entity
            // creation.
            var idsList = new List<long>();
            var nameDictionary = new Dictionary<long, string>();

            using (var conn = GetUserConnection())
            using (var cmd = new OleDbCommand())
            {
                cmd.Connection = conn;
                // Only report types 95 and 327 are candidates.
                cmd.CommandText = "SELECT [Id], [FileName] FROM [Reports] WHERE [ReportTypeId] in (95,327);";
                using (OleDbDataReader reader = cmd.ExecuteReader())
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            var id = Convert.ToInt64(reader[0]);
                            var name = Convert.ToString(reader[1]);
                            // Keeps only names whose 22nd character is '9'; every name read must
                            // therefore be at least 22 characters long, or the indexer throws and
                            // the whole run fails.
                            if (name[21] != '9') continue;
                            idsList.Add(id);
                            nameDictionary[id] = name;
                        }
                    }
                }
            }
            // Sorting is required because the id check in the later loop uses BinarySearch, which
            // gives wrong results on an unsorted list.
            idsList.Sort();
            Debug.WriteLine("Select " + DateTime.Now);
            // A second connection is opened here; the first was already closed. Updates stay
            // pending until the Commit below, and disposing an uncommitted transaction discards
            // them.
            using (var conn = GetUserConnection())
            using (OleDbTransaction transaction = conn.BeginTransaction())
            {
                using (OleDbCommand command = conn.CreateCommand())
                {
                    command.Transaction = transaction;
                    // OLE DB binds "?" placeholders by position, not by name, so the AddRange
                    // order below must match this order: the four sums, then FileName.
                    command.CommandText = "UPDATE [TaxBills] SET " +
                                         " [Sum]=?, [Sum0]=?, [Sum0_901]=?, [Sum0_903]=? " +
                                         "WHERE [FileName]=?;";
                    OleDbParameter fileNameParam = command.CreateParameter();
                    fileNameParam.ParameterName = "FileName";
                    fileNameParam.SourceColumn = "FileName";
                    fileNameParam.DbType = DbType.String;
                    fileNameParam.Size = 255;

                    OleDbParameter sumParam = command.CreateParameter();
                    sumParam.ParameterName = "Sum";
                    sumParam.SourceColumn = "Sum";
                    sumParam.DbType = DbType.Currency;
                    sumParam.Size = 255;

                    OleDbParameter sum0Param = command.CreateParameter();
                    sum0Param.ParameterName = "Sum0";
                    sum0Param.SourceColumn = "Sum0";
                    sum0Param.DbType = DbType.Currency;
                    sum0Param.Size = 255;

                    OleDbParameter sum0901Param = command.CreateParameter();
                    sum0901Param.ParameterName = "Sum0_901";
                    sum0901Param.SourceColumn = "Sum0_901";
                    sum0901Param.DbType = DbType.Currency;
                    sum0901Param.Size = 255;

                    OleDbParameter sum0903Param = command.CreateParameter();
                    sum0903Param.ParameterName = "Sum0_903";
                    sum0903Param.SourceColumn = "Sum0_903";
                    sum0903Param.DbType = DbType.Currency;
                    sum0903Param.Size = 255;

                    command.Parameters.AddRange(new[] 
                            { 
                                sumParam,
                                sum0Param, 
                                sum0901Param,
                                sum0903Param,
                                fileNameParam, 
                            });
                    // Every row of the binary REPORTS table is streamed, and rows are filtered on
                    // the client by the id list.
                    using (var binconn = GetBinaryConnection())
                    using (var binCommand = binconn.CreateCommand())
                    {
                        binCommand.Connection = binconn;
                        binCommand.CommandText = "SELECT Id, FileData FROM REPORTS";
                        using (SQLiteDataReader binReader = binCommand.ExecuteReader())
                        {
                            try
                            {
                                while (binReader.Read())
                                {
                                    // Id must be stored as a 64-bit integer for this cast; any
                                    // other type throws and aborts the run.
                                    var id = (long)binReader[0];
                                    if (!(binReader[1] is DBNull) && idsList.BinarySearch(id) >= 0)
                                    {
                                        var binData = (byte[])binReader[1];
                                        try
                                        {
                                            // A null entity means nothing is written for that
                                            // report; the row's file name from the user database
                                            // is passed along with the raw bytes.
                                            var taxBillEntity = TaxBillEntity.CreateTaxBillEntity(nameDictionary[id], binData);
                                            if(taxBillEntity != null)
                                            {
                                                // Parameter objects are reused for each row, so each
                                                // ExecuteNonQuery sends the values set just before
                                                // it.
                                                fileNameParam.Value = taxBillEntity.FileName;
                                                sumParam.Value = taxBillEntity.Sum;
                                                sum0Param.Value = taxBillEntity.Sum0;
                                                sum0901Param.Value = taxBillEntity.Sum0_901;
                                                sum0903Param.Value = taxBillEntity.Sum0_903;
                                                command.ExecuteNonQuery();
                                            }
                                        }
                                        catch (Exception e)
                                        {
                                            // A failure on one report is logged and skipped;
                                            // earlier updates stay in the transaction and the loop
                                            // continues.
                                            Console.WriteLine(e);
                                            continue;
                                        }
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // Errors while reading the binary store are logged and rethrown,
                                // so the commit is skipped and Execute returns -1.
                                Console.WriteLine(e);
                                throw;
                            }
                        }
                    }
                }
                // Reached only when the whole loop succeeds; all updates are committed together.
                transaction.Commit();
            }
            Debug.WriteLine("Done " + DateTime.Now);
        }
    }
}
