/*
 * Fills branch numbers and several flag fields of tax-bill rows in the user Access database from
 * report file data kept in a SQLite database beside it. Execute stores both database paths and
 * runs one pass. The pass collects qualifying report ids and file names from the user database,
 * replaces NULLs in four TaxBills columns with '0', then scans every stored report blob. For each
 * selected blob it builds an entity and writes its values back to the TaxBills row with the same
 * file name. Any exception escaping the pass is returned to the caller instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using ExecutableUpdates.Common;
using FillBranch;

namespace ExecutableUpdates
{
    public class Program
    {
        /// <summary>
        /// Set by Execute from the directory of the user database; GetBinaryConnection reads it, so
        /// Execute must run before any connection is opened.
        /// </summary>
        private string _binaryDbPath;
        private string _userDbPath;

        /// <summary>
        /// Returns (0, null) when the whole fill succeeds, or (-1, exception) when any step throws
        /// out of FillTaxBillBranch.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = userDbPath;
            _binaryDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "binary.db");

            try
            {
                FillTaxBillBranch();
            }
            catch (Exception ex)
            {
                return new Tuple<int, Exception>(-1, ex);
            }
            
            return new Tuple<int, Exception>(0, null);
        }

        private SQLiteConnection GetBinaryConnection()
        {
            // Opens a new connection on every call; the caller owns and disposes it.
            var connection = new SQLiteConnection(string.Format("Data Source={0};Version=3;Password=BINARY_DB_PASSWORD", _binaryDbPath));

            connection.Open();

            return connection;
        }

        private OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Runs in three stages, each on its own user-database connection: collecting report ids,
        /// turning NULL flags into '0', then batched updates from the binary reports.
        /// </summary>
        private void FillTaxBillBranch()
        {
            Debug.WriteLine("FillTaxBillBranch TaxBill " + DateTime.Now);
            var taxBillIds = new List<long>();
            var reportNames = new Dictionary<long, string>();

            using (var connection = GetUserConnection())
            using (var selectCommand = new OleDbCommand())
            {
                selectCommand.Connection = connection;
                // Only these six report types are candidates; the file name check below narrows
                // them further.
                selectCommand.CommandText = "SELECT [Id], [FileName] FROM [Reports] WHERE [ReportTypeId] in (93,325,94,326,95,327);";

                using (var reader = selectCommand.ExecuteReader())
                    if (reader != null)
                        while (reader.Read())
                        {
                            var id = Convert.ToInt64(reader[0]);
                            var fileName = Convert.ToString(reader[1]);
                            // Keeps only names whose character at index 21 is '9'; a name shorter
                            // than 22 characters throws here, which ends the whole fill and makes
                            // Execute return -1.
                            if (fileName[21] != '9')
                                continue;

                            taxBillIds.Add(id);
                            // Every id added to taxBillIds also gets an entry here, so the name
                            // lookup in the update loop always finds it.
                            reportNames[id] = fileName;
                        }
            }

            // The scan below tests membership with List.BinarySearch, which needs the list sorted
            // to give correct answers.
            taxBillIds.Sort();

            Debug.WriteLine("Select " + DateTime.Now);
            using (var connection = GetUserConnection())
            using (var updateTransaction = connection.BeginTransaction())
            using (var updateCommand = connection.CreateCommand())
            {
                updateCommand.Transaction = updateTransaction;
                // These four NULL-to-'0' updates commit in one transaction before any per-report
                // update, so rows the scan never reaches still get a value in each of these
                // columns.
                updateCommand.CommandText = "UPDATE [TaxBills] SET [HERPN0]= '0' WHERE HERPN0 IS NULL;";
                updateCommand.ExecuteNonQuery();
                updateCommand.CommandText = "UPDATE [TaxBills] SET [HERPN]= '0' WHERE HERPN IS NULL;";
                updateCommand.ExecuteNonQuery();
                updateCommand.CommandText = "UPDATE [TaxBills] SET [H03]= '0' WHERE H03 IS NULL;";
                updateCommand.ExecuteNonQuery();
                updateCommand.CommandText = "UPDATE [TaxBills] SET [HORIG1]= '0' WHERE HORIG1 IS NULL;";
                updateCommand.ExecuteNonQuery();
                updateTransaction.Commit();
            }

            // Declared outside the reader scope so the last open batch can still be committed
            // after the scan ends.
            OleDbTransaction transaction = null;
            OleDbCommand command = null;
            
            using (var connection = GetUserConnection())
            {
                using (var binaryConnection = GetBinaryConnection())
                using (var binaryCommand = binaryConnection.CreateCommand())
                {
                    binaryCommand.Connection = binaryConnection;
                    // Reads every stored report; rows whose id is not in taxBillIds or whose data
                    // is NULL are skipped inside the loop.
                    binaryCommand.CommandText = "SELECT Id, FileData FROM REPORTS";

                    using (var binaryReader = binaryCommand.ExecuteReader())
                        try
                        {
                            // Counts only successful updates and drives the 1000-row batching, so
                            // skipped or failed reports do not advance a batch.
                            var i = 0;
                            OleDbParameter sellerParameter = null;
                            OleDbParameter buyerParameter = null;
                            OleDbParameter HERPN0Parameter = null;
                            OleDbParameter HERPNParameter = null;
                            OleDbParameter H03Parameter = null;
                            OleDbParameter HORIG1Parameter = null;
                            OleDbParameter R03G10SParameter = null;
                            OleDbParameter HTYPRParameter = null;
                            OleDbParameter fileNameParameter = null;

                            while (binaryReader.Read())
                            {
                                // System.Data.SQLite returns INTEGER columns as Int64, which this
                                // direct cast relies on.
                                var reportId = (long)binaryReader[0];
                                if (!(binaryReader[1] is DBNull) && taxBillIds.BinarySearch(reportId) >= 0)
                                {
                                    var fileData = (byte[])binaryReader[1];

                                    try
                                    {
                                        // A null entity means nothing is written for this report,
                                        // and it is skipped without being counted.
                                        var entity = TaxBillEntity.CreateTaxBillEntity(reportNames[reportId], fileData);
                                        if (entity == null)
                                            continue;

                                        // At i = 0, 1000, 2000 and so on, the previous transaction
                                        // is committed and a new transaction, command and
                                        // parameter set are created; e.g. the 1001st successful
                                        // update is the first one in the second transaction.
                                        if (i % 1000 == 0)
                                        {
                                            if (transaction != null)
                                            {
                                                transaction.Commit();
                                                command.Dispose();
                                                transaction.Dispose();
                                            }

                                            transaction = connection.BeginTransaction();
                                            command = connection.CreateCommand();
                                            command.Transaction = transaction;
                                            // OleDb binds '?' markers by position, not by
                                            // parameter name, so the AddRange order below must
                                            // match this SET list followed by the WHERE clause.
                                            command.CommandText = "UPDATE [TaxBills] SET [SellerBranchNumber]=?, [BuyerBranchNumber]=?, [HERPN0]=?, [HERPN]=?, [H03]=?, [R03G10S]=?, [HORIG1]=?, [HTYPR]=? WHERE [FileName]=?;";
                                            
                                            sellerParameter = command.CreateParameter();
                                            sellerParameter.ParameterName = "SellerBranchNumber";
                                            sellerParameter.SourceColumn = "SellerBranchNumber";
                                            sellerParameter.DbType = DbType.String;
                                            sellerParameter.Size = 255;

                                            buyerParameter = command.CreateParameter();
                                            buyerParameter.ParameterName = "BuyerBranchNumber";
                                            buyerParameter.SourceColumn = "BuyerBranchNumber";
                                            buyerParameter.DbType = DbType.String;
                                            buyerParameter.Size = 255;

                                            HERPN0Parameter = command.CreateParameter();
                                            HERPN0Parameter.ParameterName = "HERPN0";
                                            HERPN0Parameter.SourceColumn = "HERPN0";
                                            HERPN0Parameter.DbType = DbType.Boolean;

                                            HERPNParameter = command.CreateParameter();
                                            HERPNParameter.ParameterName = "HERPN";
                                            HERPNParameter.SourceColumn = "HERPN";
                                            HERPNParameter.DbType = DbType.Boolean;

                                            H03Parameter = command.CreateParameter();
                                            H03Parameter.ParameterName = "H03";
                                            H03Parameter.SourceColumn = "H03";
                                            H03Parameter.DbType = DbType.Boolean;

                                            R03G10SParameter = command.CreateParameter();
                                            R03G10SParameter.ParameterName = "R03G10S";
                                            R03G10SParameter.SourceColumn = "R03G10S";
                                            R03G10SParameter.DbType = DbType.String;
                                            R03G10SParameter.Size = 255;

                                            HORIG1Parameter = command.CreateParameter();
                                            HORIG1Parameter.ParameterName = "HORIG1";
                                            HORIG1Parameter.SourceColumn = "HORIG1";
                                            HORIG1Parameter.DbType = DbType.Boolean;

                                            HTYPRParameter = command.CreateParameter();
                                            HTYPRParameter.ParameterName = "HTYPR";
                                            HTYPRParameter.SourceColumn = "HTYPR";
                                            HTYPRParameter.DbType = DbType.String;
                                            HTYPRParameter.Size = 255;

                                            fileNameParameter = command.CreateParameter();
                                            fileNameParameter.ParameterName = "FileName";
                                            fileNameParameter.SourceColumn = "FileName";
                                            fileNameParameter.DbType = DbType.String;
                                            fileNameParameter.Size = 255;

                                            // The order is seller, buyer, HERPN0, HERPN, H03,
                                            // R03G10S, HORIG1, HTYPR, FileName, matching the
                                            // placeholders one for one.
                                            command.Parameters.AddRange(new[]
                                            {
                                                sellerParameter, buyerParameter, HERPN0Parameter, HERPNParameter, H03Parameter, R03G10SParameter, HORIG1Parameter, HTYPRParameter, fileNameParameter
                                            });
                                        }

                                        fileNameParameter.Value = entity.FileName;
                                        // Null strings are sent as DBNull so the column is set to
                                        // NULL; the four boolean fields are assigned as they are.
                                        sellerParameter.Value = entity.SellerBranchNumber ?? (object)DBNull.Value;
                                        buyerParameter.Value = entity.BuyerBranchNumber ?? (object)DBNull.Value;
                                        HERPN0Parameter.Value = entity.HERPN0;
                                        HERPNParameter.Value = entity.HERPN;
                                        H03Parameter.Value = entity.H03;
                                        HORIG1Parameter.Value = entity.HORIG1;
                                        R03G10SParameter.Value = entity.R03G10S ?? (object)DBNull.Value;
                                        HTYPRParameter.Value = entity.HTYPR ?? (object)DBNull.Value; 
                                        
                                        command.ExecuteNonQuery();
                                        ++i;
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failure for one report is logged and the scan goes on;
                                        // the open batch keeps its earlier updates and is
                                        // committed later with the rest.
                                        Console.WriteLine(ex);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            // A failure outside the per-report handling is logged and rethrown,
                            // ending the fill; the final commit below is then skipped.
                            throw;
                        }
                }

                // Commits the last partial batch, e.g. the final 350 updates after 2000 were
                // committed in earlier batches; transaction stays null when no update succeeded.
                if (transaction != null)
                {
                    transaction.Commit();
                    command.Dispose();
                    transaction.Dispose();
                }
            }
            Debug.WriteLine("Done " + DateTime.Now);
        }
    }
}
