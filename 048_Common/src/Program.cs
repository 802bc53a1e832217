/*
 * Copies a UKTZED value from stored report files into the TaxBills table of a Jet user database.
 * Execute derives the SQLite binary.db path from the user database's folder and then calls
 * FillUKTZED. FillUKTZED first reads the Ids and file names of reports with four report types. It
 * then streams the binary database's REPORTS rows, parses the bytes of matching reports and
 * updates TaxBills rows by file name, all inside one transaction. Any exception escaping
 * FillUKTZED becomes a -1 result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using ExecutableUpdates.Common;

namespace ExecutableUpdates
{
    public class Program
    {
        private string _binaryDbPath;
        private string _userDbPath;

        /// <summary>
        /// Returns (0, null) on success or (-1, exception) on failure instead of throwing, so
        /// callers must check the tuple.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = userDbPath;
            _binaryDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), @"binary.db");
            try
            {
                FillUKTZED();
            }
            catch (Exception ex)
            {
                return new Tuple<int, Exception>(-1, ex);
            }
            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Each call opens a new connection, and the caller disposes it through its using block.
        /// </summary>
        private SQLiteConnection GetBinaryConnection()
        {
            var connection = new SQLiteConnection(String.Format("Data Source={0};Version=3;Password=YOUR_BINARY_DB_PASSWORD", _binaryDbPath));
            connection.Open();
            return connection;
        }

        private OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        private void FillUKTZED()
        {
            Debug.WriteLine("FillTaxBillSum0 TaxBill " + DateTime.Now);
            // The sorted list gives fast membership checks by BinarySearch, while the dictionary
            // maps each id to the file name needed for parsing.
            List<long> commodityReportIDs = new List<long>();
            Dictionary<long, string> commodityReportIDsFileNames = new Dictionary<long, string>();


            using (var userConnection = GetUserConnection())
            using (var userCommand = new OleDbCommand())
            {
                userCommand.Connection = userConnection;
                userCommand.CommandText = "SELECT [Id], [FileName] FROM [Reports] WHERE [ReportTypeId] in (1264,1274,1263,1273);";
                using (var reader = userCommand.ExecuteReader())
                    if (reader != null)
                        while (reader.Read())
                        {
                            var id = Convert.ToInt64(reader[0]);
                            var fileName = Convert.ToString(reader[1]);
                            commodityReportIDs.Add(id);
                            // If an id repeats, the dictionary keeps the last file name while the
                            // list holds a duplicate, which BinarySearch still finds.
                            commodityReportIDsFileNames[id] = fileName;
                        }
            }
            // List.BinarySearch only gives correct results on a sorted list, so this sort must
            // come before the lookups below.
            commodityReportIDs.Sort();

            Debug.WriteLine("Select " + DateTime.Now);
            // A second connection holds one transaction for all updates, and disposing it without
            // Commit rolls every update back.
            using (var userConnection = GetUserConnection())
            using (var userTransaction = userConnection.BeginTransaction())
            using (var userCommand = userConnection.CreateCommand())
            {
                userCommand.Transaction = userTransaction;
                userCommand.CommandText = "UPDATE [TaxBills] SET [UKTZED]=? WHERE [FileName]=?;";

                var paramFileName = userCommand.CreateParameter();
                paramFileName.ParameterName = "FileName";
                paramFileName.SourceColumn = "FileName";
                paramFileName.DbType = DbType.String;
                paramFileName.Size = 255;

                var paramUKTZED = userCommand.CreateParameter();
                paramUKTZED.ParameterName = "UKTZED";
                paramUKTZED.SourceColumn = "UKTZED";
                paramUKTZED.DbType = DbType.String;
                paramUKTZED.Size = 50;

                // OLE DB matches ? placeholders by position, not by ParameterName, so UKTZED must
                // be added before FileName to fit the SQL.
                userCommand.Parameters.AddRange(new[] { paramUKTZED, paramFileName });

                using (var binaryConnection = GetBinaryConnection())
                using (var binaryCommand = binaryConnection.CreateCommand())
                {
                    binaryCommand.Connection = binaryConnection;
                    // Every report row is read and filtered here, because the wanted ids come from
                    // the other database.
                    binaryCommand.CommandText = "SELECT Id, FileData FROM REPORTS";
                    using (var reader = binaryCommand.ExecuteReader())
                        try
                        {
                            while (reader.Read())
                            {
                                // The direct cast assumes SQLite returns Id as Int64; any other
                                // type throws and ends the whole run.
                                var id = (long)reader[0];

                                // Rows with no file data, or whose id is not among the selected
                                // reports, are skipped.
                                if (!(reader[1] is DBNull))
                                    if (commodityReportIDs.BinarySearch(id) >= 0)
                                    {
                                        var content = (byte[])reader[1];
                                        // A failure parsing or updating one report is only written
                                        // to the console, so the remaining reports are still
                                        // processed.
                                        try
                                        {
                                            var taxBill = global::FillUKTZED.TaxBillEntity.CreateTaxBillEntity(commodityReportIDsFileNames[id], content);
                                            if (taxBill != null)
                                            {
                                                paramFileName.Value = taxBill.FileName;
                                                paramUKTZED.Value = taxBill.UKTZED;
                                                userCommand.ExecuteNonQuery();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine(ex);
                                        }
                                    }
                            }

                        }
                        catch (Exception ex)
                        {
                            // A failure while reading binary rows is logged and rethrown, so
                            // Commit is skipped and earlier updates roll back.
                            Console.WriteLine(ex);
                            throw;
                        }
                }

                // Commit runs only after every row has been read, so the updates are saved
                // together.
                userTransaction.Commit();
            }
            Debug.WriteLine("Done " + DateTime.Now);
        }

    }
}
