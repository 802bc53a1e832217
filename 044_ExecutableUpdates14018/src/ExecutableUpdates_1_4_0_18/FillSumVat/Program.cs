/*
 * Recomputes the VAT sums stored in the TaxBills table. It first reads the IDs and file names of
 * reports of six report types from the user database. It then streams every report blob from a
 * binary.db file in the same folder and parses each matching blob into a TaxBillEntity. It writes
 * SumVat and SumVat7Percent back by file name. All updates share one OleDb transaction that is
 * committed only after the whole SQLite reader has been walked. Execute must set both paths before
 * any connection helper is used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using ExecutableUpdates.Common;
using FillSumVat;

namespace ExecutableUpdates
{
    public class Program
    {
        /// <summary>
        /// Both paths are assigned by Execute, and the connection getters read them, so neither
        /// getter works before Execute has run.
        /// </summary>
        private string _binaryDbPath;
        private string _userDbPath;

        /// <summary>
        /// Never throws: it returns (0, null) on success, and it returns (-1, exception) for any
        /// exception that escapes the fill.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = userDbPath;
            _binaryDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "binary.db");

            try
            {
                FillTaxBillSumVat();
            }
            catch (Exception exception)
            {
                return new Tuple<int, Exception>(-1, exception);
            }

            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Returns an open connection that the caller owns and disposes through its using block.
        /// </summary>
        private SQLiteConnection GetBinaryConnection()
        {
            var conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;Password=YOUR_BINARY_DB_PASSWORD",
                        _binaryDbPath));
            conn.Open();
            return conn;
        }

        private OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        private void FillTaxBillSumVat()
        {
            Debug.WriteLine("FillTaxBillSumVat TaxBill " + DateTime.Now);

            // The list is searched later, and the dictionary maps each ID to its file name. A
            // repeated ID keeps the last file name read.
            var reportIds = new List<long>();
            var reportFullPaths = new Dictionary<long, string>();
            using (OleDbConnection connection = GetUserConnection())
            {
                using (var sqlCommand = new OleDbCommand())
                {
                    sqlCommand.Connection = connection;
                    sqlCommand.CommandText =
                        @"SELECT [Id], [FileName] FROM [Reports] WHERE [ReportTypeId] in (93,325,94,326,95,327);";

                    using (OleDbDataReader reader = sqlCommand.ExecuteReader())
                        if (reader != null)
                            while (reader.Read())
                            {
                                Int64 reportId = Convert.ToInt64(reader[0]);
                                String reportFullPath = Convert.ToString(reader[1]);
                                reportIds.Add(reportId);
                                reportFullPaths[reportId] = reportFullPath;
                            }
                }
            }

            // List.BinarySearch assumes ascending order. Without this sort, IDs that are present
            // could be reported as missing and their tax bills skipped.
            reportIds.Sort();

            Debug.WriteLine("Select " + DateTime.Now);
            // A second connection is opened after the first has closed. Every update below runs
            // inside this connection's single transaction.
            using (OleDbConnection userConnection = GetUserConnection())
            {
                using (OleDbTransaction sqlTransaction = userConnection.BeginTransaction())
                {
                    using (OleDbCommand updateCommand = userConnection.CreateCommand())
                    {
                        updateCommand.Transaction = sqlTransaction;
                        updateCommand.CommandText =
                            "UPDATE [TaxBills] SET [SumVat]=?, [SumVat7Percent]=? WHERE [FileName]=?;";

                        // OleDb binds ? placeholders by position, not by name. The AddRange order
                        // (SumVat, SumVat7Percent, FileName) must therefore match the order of the
                        // placeholders in the UPDATE text.
                        OleDbParameter fileNameParameter = updateCommand.CreateParameter();
                        fileNameParameter.ParameterName = "FileName";
                        fileNameParameter.SourceColumn = "FileName";
                        fileNameParameter.DbType = DbType.String;
                        fileNameParameter.Size = 255;

                        OleDbParameter sumVatParameter = updateCommand.CreateParameter();
                        sumVatParameter.ParameterName = "SumVat";
                        sumVatParameter.SourceColumn = "SumVat";
                        sumVatParameter.DbType = DbType.Currency;
                        sumVatParameter.Size = 255;

                        OleDbParameter sumVat7PercentParameter = updateCommand.CreateParameter();
                        sumVat7PercentParameter.ParameterName = "SumVat7Percent";
                        sumVat7PercentParameter.SourceColumn = "SumVat7Percent";
                        sumVat7PercentParameter.DbType = DbType.Currency;
                        sumVat7PercentParameter.Size = 255;

                        updateCommand.Parameters.AddRange(new[]
                                                              {
                                                                  sumVatParameter,
                                                                  sumVat7PercentParameter,
                                                                  fileNameParameter
                                                              });

                        // The SQLite query reads every row of REPORTS, and filtering to the
                        // selected IDs happens in memory below.
                        using (SQLiteConnection binConnection = GetBinaryConnection())
                        {
                            using (var command = binConnection.CreateCommand())
                            {
                                command.Connection = binConnection;
                                command.CommandText = @"SELECT Id, FileData FROM REPORTS";

                                using (var reportReader = command.ExecuteReader())
                                {
                                    try
                                    {
                                        while (reportReader.Read())
                                        {
                                            // The cast needs the Id column to come back as a
                                            // 64-bit integer. Rows whose FileData is null are
                                            // skipped without a lookup.
                                            Int64 reportId = (Int64)reportReader[0];
                                            if (!(reportReader[1] is DBNull))
                                            {
                                                // A non-negative result means the ID was selected.
                                                // For example, searching 7 in [3, 7, 12] gives 1,
                                                // while searching 5 gives a negative value and the
                                                // row is skipped.
                                                if (reportIds.BinarySearch(reportId) >= 0)
                                                {
                                                    var data = (Byte[])reportReader[1];
                                                    try
                                                    {
                                                        // The entity is built from the file name read from
                                                        // the user database together with the blob. A null
                                                        // result means the row is skipped and nothing is
                                                        // updated.
                                                        TaxBillEntity taxBillEntity = TaxBillEntity.CreateTaxBillEntity(
                                                            reportFullPaths[reportId], data);

                                                        if (taxBillEntity != null)
                                                        {
                                                            // счет-фактура валидная

                                                            fileNameParameter.Value = taxBillEntity.FileName;
                                                            sumVatParameter.Value = taxBillEntity.SumVat;
                                                            sumVat7PercentParameter.Value = taxBillEntity.SumVat7Percent;

                                                            // Updates every TaxBills row whose FileName equals
                                                            // the entity's file name. A file name that matches
                                                            // no row changes nothing and raises no error.
                                                            updateCommand.ExecuteNonQuery();
                                                        }
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        // A parse or update failure for one report is
                                                        // written to the console, and the loop moves on, so
                                                        // a single bad report does not stop the batch.
                                                        Console.WriteLine(e);
                                                        continue;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // A failure while reading SQLite rows is logged and
                                        // rethrown. The transaction is then disposed without
                                        // Commit, which rolls back all updates, and Execute
                                        // returns -1.
                                        Console.WriteLine(e);
                                        throw;
                                    }
                                }
                            }
                        }
                    }

                    // Reached only after every row has been read without an escaping exception, so
                    // the updates are kept all together or not at all.
                    sqlTransaction.Commit();
                }
            }

            Debug.WriteLine("Done " + DateTime.Now);
        }
    }
}
