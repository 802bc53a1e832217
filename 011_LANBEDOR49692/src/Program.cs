/*
 * Copies tax-bill data parsed from stored report blobs into a TaxBills table, working either on a
 * pair of SQLite files or on a SQL Server or PostgreSQL database. Execute derives the paths of two
 * SQLite files from a given path and runs ProcessLite. ExecuteConnect sends a connection string to
 * ProcessPostgre or ProcessSql. Each process method first reads Reports rows of a fixed set of
 * report type ids, parses every non-null blob with TaxBillEntity.Process and buffers the entities
 * in memory, then inserts them all in one transaction. Outcomes come back as a tuple: 0 with null
 * on success, or -1 with the caught exception.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SQLite;

using Npgsql;
using ALDERIA;

// ReSharper disable once CheckNamespace
// ReSharper disable once UnusedMemberInSuper.Global
namespace ExecutableUpdates
{
    public class Program
    {
        /// <summary>
        /// Path of the SQLite file whose Reports table holds the FileData blobs; set by Execute and
        /// opened read-only by ProcessLite.
        /// </summary>
        private string _binaryDbPath;
        /// <summary>
        /// Connection string stored by ExecuteConnect and read by ProcessSql and ProcessPostgre, so
        /// it must be set before either runs.
        /// </summary>
        private string _connectstring;
        /// <summary>
        /// Path of the SQLite file that lists report ids and file names and also receives the
        /// TaxBills rows.
        /// </summary>
        private string _userLitePath;

        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userLitePath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
            _binaryDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "binary");

            // Any exception from ProcessLite, including a failure to open either file, is returned
            // with -1 rather than rethrown.
            try
            {
                ProcessLite();
            }
            catch (Exception ex)
            {
                return new Tuple<int, Exception>(-1, ex);
            }

            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Opens both SQLite files at once. Report ids and names come from the user file, and for
        /// each id the blob is looked up in the binary file's Reports table under the same Id, so
        /// the two tables must share id values.
        /// </summary>
        private void ProcessLite()
        {
            using (var sqlite = new SQLiteConnection($@"Data Source={_userLitePath};Version=3;"))
            {
                sqlite.Open();

                using (var sqlite1 = new SQLiteConnection($@"Data Source={_binaryDbPath};Version=3;"))
                {
                    sqlite1.Open();

                    List<TaxBillEntity> list = new List<TaxBillEntity>();

                    using (var cmd = sqlite.CreateCommand())
                    {
                        // The timeout is in seconds, so the scan of Reports may run for a long
                        // time before failing.
                        cmd.CommandTimeout = 1000;
                        cmd.CommandText = @"SELECT Id, FileName FROM Reports WHERE ReportTypeId in (1573,1574,1579,1580,1581,1582,1583,1584)";

                        using (var cmd1 = sqlite1.CreateCommand())
                        {
                            cmd1.CommandText = @"SELECT FileData FROM Reports WHERE Id = @Id";
                            // The lookup command and its parameter are built once; only the
                            // parameter's value changes per report row.
                            var id = cmd1.Parameters.Add("@Id", System.Data.DbType.Int64);

                            using (var reader = cmd.ExecuteReader())
                                while (reader.Read())
                                {
                                    // Binds the user file's report Id so the next query fetches
                                    // that report's blob.
                                    id.Value = reader[0];

                                    // Only the first matching row is used; if the binary file has
                                    // no row for this Id, the report is skipped without error.
                                    using (var reader1 = cmd1.ExecuteReader())
                                        if (reader1.Read())
                                        {
                                            // Reports without data are skipped; continue leaves
                                            // the using block, so reader1 is disposed before the
                                            // next row.
                                            if (reader1[0] is DBNull)
                                                continue;

                                            // A failed parse, or a value that is not a byte array,
                                            // drops only this report; the remaining rows are still
                                            // processed.
                                            try
                                            {
                                                var entity = TaxBillEntity.Process((Byte[])reader1[0]);
                                                // The file name always comes from the user file's
                                                // Reports row and overwrites whatever Process put
                                                // there.
                                                entity.FileName = Convert.ToString(reader[1]);
                                                list.Add(entity);
                                            }
                                            catch
                                            {
                                                // ignored
                                            }
                                        }
                                }
                        }
                    }


                    // All entities were buffered in the list, so the reading commands are finished
                    // before the write transaction starts on the same user connection.
                    using (var transaction = sqlite.BeginTransaction())
                    {
                        using (var cmd = sqlite.CreateCommand())
                        {
                            cmd.Transaction = transaction;
                            // DeclarationPeriod and BuyerDeclarationPeriod are written as the
                            // literal 0 for every row, not taken from the entity.
                            cmd.CommandText = @"INSERT INTO TaxBills (FileName, Number, Seller, Buyer, SellerCode, BuyerCode, SellerEdrpou, BuyerEdrpou, CreationDate, TaxBillNumber, TaxBillDate, CorrectionNumber, Weight, Volume, UKTZED, NumericCreateDate, SellerBranchNumber, BuyerBranchNumber, DeclarationPeriod, BuyerDeclarationPeriod) 
VALUES (@FileName, @Number, @Seller, @Buyer, @SellerCode, @BuyerCode, @SellerEdrpou, @BuyerEdrpou, @CreationDate, @TaxBillNumber, @TaxBillDate, @CorrectionNumber, @Weight, @Volume, @UKTZED, @NumericCreateDate, @SellerBranchNumber, @BuyerBranchNumber, 0, 0)";

                            // Parameters are created once and reused for every insert; only their
                            // Value fields are reassigned in the loop.
                            var @FileName = cmd.Parameters.Add("@FileName", System.Data.DbType.String);
                            var @Number = cmd.Parameters.Add("@Number", System.Data.DbType.String);
                            var @Seller = cmd.Parameters.Add("@Seller", System.Data.DbType.String);
                            var @Buyer = cmd.Parameters.Add("@Buyer", System.Data.DbType.String);
                            var @SellerCode = cmd.Parameters.Add("@SellerCode", System.Data.DbType.String);
                            var @BuyerCode = cmd.Parameters.Add("@BuyerCode", System.Data.DbType.String);
                            var @SellerEdrpou = cmd.Parameters.Add("@SellerEdrpou", System.Data.DbType.String);
                            var @BuyerEdrpou = cmd.Parameters.Add("@BuyerEdrpou", System.Data.DbType.String);
                            var @CreationDate = cmd.Parameters.Add("@CreationDate", System.Data.DbType.DateTime);
                            var @TaxBillNumber = cmd.Parameters.Add("@TaxBillNumber", System.Data.DbType.String);
                            var @TaxBillDate = cmd.Parameters.Add("@TaxBillDate", System.Data.DbType.DateTime);
                            var @CorrectionNumber = cmd.Parameters.Add("@CorrectionNumber", System.Data.DbType.String);
                            var @Weight = cmd.Parameters.Add("@Weight", System.Data.DbType.Double);
                            var @Volume = cmd.Parameters.Add("@Volume", System.Data.DbType.Double);
                            var @UKTZED = cmd.Parameters.Add("@UKTZED", System.Data.DbType.String);
                            var @NumericCreateDate = cmd.Parameters.Add("@NumericCreateDate", System.Data.DbType.Int64);
                            var @SellerBranchNumber = cmd.Parameters.Add("@SellerBranchNumber", System.Data.DbType.String);
                            var @BuyerBranchNumber = cmd.Parameters.Add("@BuyerBranchNumber", System.Data.DbType.String);

                            foreach (var item in list)
                            {
                                @FileName.Value = item.FileName;
                                @Number.Value = item.Number;
                                @Seller.Value = item.Seller;
                                @Buyer.Value = item.Buyer;
                                @SellerCode.Value = item.SellerCode;
                                @BuyerCode.Value = item.BuyerCode;
                                @SellerEdrpou.Value = item.SellerEdrpou;
                                @BuyerEdrpou.Value = item.BuyerEdrpou;
                                @CreationDate.Value = item.CreationDate;
                                @TaxBillNumber.Value = item.TaxBillNumber;
                                @TaxBillDate.Value = item.TaxBillDate;
                                @CorrectionNumber.Value = item.CorrectionNumber;
                                @Weight.Value = item.Weight;
                                @Volume.Value = item.Volume;
                                @UKTZED.Value = item.UKTZED;
                                @NumericCreateDate.Value = item.NumericCreateDate;
                                @SellerBranchNumber.Value = item.SellerBranchNumber;
                                @BuyerBranchNumber.Value = item.BuyerBranchNumber;

                                // One insert per entity. If any insert throws, Commit is never
                                // reached, the transaction is disposed uncommitted, and Execute
                                // reports -1.
                                cmd.ExecuteNonQuery();
                            }
                        }

                        // With an empty list this commits a transaction that inserted nothing.
                        transaction.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// The string chooses the backend. "Host = db1; Database=x" loses its spaces to
        /// "Host=db1;Database=x", contains "host=" ignoring case, and goes to PostgreSQL.
        /// "Server=.;Database=x" or a null string goes to SQL Server.
        /// </summary>
        public Tuple<int, Exception> ExecuteConnect(string connectstring)
        {
            _connectstring = connectstring;

            // Exceptions from either backend, including connection failures, are returned with -1
            // instead of propagating.
            try
            {
                if (connectstring != null &&  connectstring.Replace(" ", "").IndexOf("host=", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    ProcessPostgre();
                }
                else
                {
                    ProcessSql();
                }
            }
            catch (Exception ex)
            {
                return new Tuple<int, Exception>(-1, ex);
            }

            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Same flow as ProcessLite on one SQL Server connection, but the blob comes in the same
        /// query as Id and FileName, so no second lookup is needed.
        /// </summary>
        private void ProcessSql()
        {
            using (var connection = new SqlConnection(_connectstring))
            {
                connection.Open();

                List<TaxBillEntity> list = new List<TaxBillEntity>();

                using (var cmd = connection.CreateCommand())
                {
                    // Timeout is in seconds and applies only to the read query; the insert command
                    // keeps its default.
                    cmd.CommandTimeout = 1000;
                    cmd.CommandText = @"SELECT [Id], [FileName], [FileData] FROM [Reports] WHERE [ReportTypeId] in (1573,1574,1579,1580,1581,1582,1583,1584)";

                    // The reader must be disposed before BeginTransaction below, since the same
                    // connection is used for both phases.
                    using (var reader = cmd.ExecuteReader())

                        while (reader.Read())
                        {
                            // Column 2 is FileData; rows where it is NULL give no entity.
                            if (reader[2] is DBNull)
                                continue;

                            // A parse or cast failure skips just this report.
                            try
                            {
                                var item = TaxBillEntity.Process((Byte[])reader[2]);
                                item.FileName = Convert.ToString(reader[1]);
                                list.Add(item);
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                }

                // Inserts run in a single transaction, so either every buffered entity is stored
                // or, on an exception, none of them are.
                using (var transaction = connection.BeginTransaction())
                {
                    using (var cmd = connection.CreateCommand())
                    {
                        cmd.Transaction = transaction;
                        // Bracketed identifiers quote the table and column names; the two
                        // declaration-period columns are fixed at 0.
                        cmd.CommandText = @"INSERT INTO [TaxBills] ([FileName], [Number], [Seller], [Buyer], [SellerCode], [BuyerCode], [SellerEdrpou], [BuyerEdrpou], [CreationDate], [TaxBillNumber], [TaxBillDate], [CorrectionNumber], [Weight], [Volume], [UKTZED], [NumericCreateDate], [SellerBranchNumber], [BuyerBranchNumber], [DeclarationPeriod], [BuyerDeclarationPeriod]) 
VALUES (@FileName, @Number, @Seller, @Buyer, @SellerCode, @BuyerCode, @SellerEdrpou, @BuyerEdrpou, @CreationDate, @TaxBillNumber, @TaxBillDate, @CorrectionNumber, @Weight, @Volume, @UKTZED, @NumericCreateDate, @SellerBranchNumber, @BuyerBranchNumber, 0, 0)";

                        var @FileName = cmd.Parameters.Add("@FileName", System.Data.SqlDbType.NVarChar);
                        var @Number = cmd.Parameters.Add("@Number", System.Data.SqlDbType.NVarChar);
                        var @Seller = cmd.Parameters.Add("@Seller", System.Data.SqlDbType.NVarChar);
                        var @Buyer = cmd.Parameters.Add("@Buyer", System.Data.SqlDbType.NVarChar);
                        var @SellerCode = cmd.Parameters.Add("@SellerCode", System.Data.SqlDbType.NVarChar);
                        var @BuyerCode = cmd.Parameters.Add("@BuyerCode", System.Data.SqlDbType.NVarChar);
                        var @SellerEdrpou = cmd.Parameters.Add("@SellerEdrpou", System.Data.SqlDbType.NVarChar);
                        var @BuyerEdrpou = cmd.Parameters.Add("@BuyerEdrpou", System.Data.SqlDbType.NVarChar);
                        var @CreationDate = cmd.Parameters.Add("@CreationDate", System.Data.SqlDbType.DateTime);
                        var @TaxBillNumber = cmd.Parameters.Add("@TaxBillNumber", System.Data.SqlDbType.NVarChar);
                        var @TaxBillDate = cmd.Parameters.Add("@TaxBillDate", System.Data.SqlDbType.DateTime);
                        var @CorrectionNumber = cmd.Parameters.Add("@CorrectionNumber", System.Data.SqlDbType.NVarChar);
                        // Weight and Volume are bound as Decimal here, so their values are
                        // converted from whatever numeric type the entity holds.
                        var @Weight = cmd.Parameters.Add("@Weight", System.Data.SqlDbType.Decimal);
                        var @Volume = cmd.Parameters.Add("@Volume", System.Data.SqlDbType.Decimal);
                        var @UKTZED = cmd.Parameters.Add("@UKTZED", System.Data.SqlDbType.NVarChar);
                        var @NumericCreateDate = cmd.Parameters.Add("@NumericCreateDate", System.Data.SqlDbType.BigInt);
                        var @SellerBranchNumber = cmd.Parameters.Add("@SellerBranchNumber", System.Data.SqlDbType.NVarChar);
                        var @BuyerBranchNumber = cmd.Parameters.Add("@BuyerBranchNumber", System.Data.SqlDbType.NVarChar);

                        foreach (var item in list)
                        {
                            // With SqlClient, a parameter whose Value is null counts as not
                            // supplied, so ToObject turns null into DBNull.Value to store SQL
                            // NULL.
                            @FileName.Value = ToObject(item.FileName);
                            @Number.Value = ToObject(item.Number);
                            @Seller.Value = ToObject(item.Seller);
                            @Buyer.Value = ToObject(item.Buyer);
                            @SellerCode.Value = ToObject(item.SellerCode);
                            @BuyerCode.Value = ToObject(item.BuyerCode);
                            @SellerEdrpou.Value = ToObject(item.SellerEdrpou);
                            @BuyerEdrpou.Value = ToObject(item.BuyerEdrpou);
                            @CreationDate.Value = ToObject(item.CreationDate);
                            @TaxBillNumber.Value = ToObject(item.TaxBillNumber);
                            @TaxBillDate.Value = ToObject(item.TaxBillDate);
                            @CorrectionNumber.Value = ToObject(item.CorrectionNumber);
                            // Weight, Volume and NumericCreateDate are assigned directly, without
                            // passing through ToObject.
                            @Weight.Value = item.Weight;
                            @Volume.Value = item.Volume;
                            @UKTZED.Value = ToObject(item.UKTZED);
                            @NumericCreateDate.Value = item.NumericCreateDate;
                            @SellerBranchNumber.Value = ToObject(item.SellerBranchNumber);
                            @BuyerBranchNumber.Value = ToObject(item.BuyerBranchNumber);

                            cmd.ExecuteNonQuery();
                        }
                    }

                    transaction.Commit();
                }
            }
        }


        /// <summary>
        /// Maps null to DBNull.Value and returns every other value as is; e.g. a null SellerCode
        /// becomes DBNull.Value, while "123" stays "123". A boxed value type is never null here, so
        /// it is always returned unchanged.
        /// </summary>
        private Object ToObject(Object o)
        {
            if (o == null)
                return DBNull.Value;

            return o;
        }

        /// <summary>
        /// PostgreSQL version of the same read-then-insert flow, using one Npgsql connection for
        /// both phases.
        /// </summary>
        private void ProcessPostgre()
        {
            using (var connection = new NpgsqlConnection(_connectstring))
            {
                connection.Open();

                var list = new List<TaxBillEntity>();

                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandTimeout = 1000;
                    // Double-quoted identifiers keep the mixed-case table and column names, which
                    // PostgreSQL would otherwise fold to lower case.
                    cmd.CommandText = @"SELECT ""Id"", ""FileName"", ""FileData"" FROM public.""Reports"" WHERE ""ReportTypeId"" in (1573,1574,1579,1580,1581,1582,1583,1584)";

                    // Disposing the reader before BeginTransaction frees the connection for the
                    // insert phase.
                    using (var reader = cmd.ExecuteReader())

                        while (reader.Read())
                        {
                            // NULL FileData rows are skipped.
                            if (reader[2] is DBNull)
                                continue;

                            // Reports that fail to parse are dropped and the scan continues.
                            try
                            {
                                var item = TaxBillEntity.Process((Byte[])reader[2]);
                                item.FileName = Convert.ToString(reader[1]);
                                list.Add(item);
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                }

                // All inserts share one transaction; an exception before Commit leaves nothing
                // stored and surfaces as -1 from ExecuteConnect.
                using (var transaction = connection.BeginTransaction())
                {
                    using (var cmd = connection.CreateCommand())
                    {
                        cmd.Transaction = transaction;
                        // Placeholders use the colon prefix, and the parameters below are named
                        // without a prefix so Npgsql matches them to these placeholders.
                        cmd.CommandText = @"INSERT INTO public.""TaxBills"" (""FileName"", ""Number"", ""Seller"", ""Buyer"", ""SellerCode"", ""BuyerCode"", ""SellerEdrpou"", ""BuyerEdrpou"", ""CreationDate"", ""TaxBillNumber"", ""TaxBillDate"", ""CorrectionNumber"", ""Weight"", ""Volume"", ""UKTZED"", ""NumericCreateDate"", ""SellerBranchNumber"", ""BuyerBranchNumber"", ""DeclarationPeriod"", ""BuyerDeclarationPeriod"") 
VALUES (:FileName, :Number, :Seller, :Buyer, :SellerCode, :BuyerCode, :SellerEdrpou, :BuyerEdrpou, :CreationDate, :TaxBillNumber, :TaxBillDate, :CorrectionNumber, :Weight, :Volume, :UKTZED, :NumericCreateDate, :SellerBranchNumber, :BuyerBranchNumber, 0, 0)";

                        var @FileName = cmd.Parameters.Add("FileName", NpgsqlTypes.NpgsqlDbType.Text);
                        var @Number = cmd.Parameters.Add("Number", NpgsqlTypes.NpgsqlDbType.Text);
                        var @Seller = cmd.Parameters.Add("Seller", NpgsqlTypes.NpgsqlDbType.Text);
                        var @Buyer = cmd.Parameters.Add("Buyer", NpgsqlTypes.NpgsqlDbType.Text);
                        var @SellerCode = cmd.Parameters.Add("SellerCode", NpgsqlTypes.NpgsqlDbType.Text);
                        var @BuyerCode = cmd.Parameters.Add("BuyerCode", NpgsqlTypes.NpgsqlDbType.Text);
                        var @SellerEdrpou = cmd.Parameters.Add("SellerEdrpou", NpgsqlTypes.NpgsqlDbType.Text);
                        var @BuyerEdrpou = cmd.Parameters.Add("BuyerEdrpou", NpgsqlTypes.NpgsqlDbType.Text);
                        // Dates are bound as Timestamp, i.e. without time zone.
                        var @CreationDate = cmd.Parameters.Add("CreationDate", NpgsqlTypes.NpgsqlDbType.Timestamp);
                        var @TaxBillNumber = cmd.Parameters.Add("TaxBillNumber", NpgsqlTypes.NpgsqlDbType.Text);
                        var @TaxBillDate = cmd.Parameters.Add("TaxBillDate", NpgsqlTypes.NpgsqlDbType.Timestamp);
                        var @CorrectionNumber = cmd.Parameters.Add("CorrectionNumber", NpgsqlTypes.NpgsqlDbType.Text);
                        var @Weight = cmd.Parameters.Add("Weight", NpgsqlTypes.NpgsqlDbType.Numeric);
                        var @Volume = cmd.Parameters.Add("Volume", NpgsqlTypes.NpgsqlDbType.Numeric);
                        var @UKTZED = cmd.Parameters.Add("UKTZED", NpgsqlTypes.NpgsqlDbType.Text);
                        // NumericCreateDate is bound as a 32-bit Integer in this path, so its
                        // value has to fit that range.
                        var @NumericCreateDate = cmd.Parameters.Add("NumericCreateDate", NpgsqlTypes.NpgsqlDbType.Integer);
                        var @SellerBranchNumber = cmd.Parameters.Add("SellerBranchNumber", NpgsqlTypes.NpgsqlDbType.Text);
                        var @BuyerBranchNumber = cmd.Parameters.Add("BuyerBranchNumber", NpgsqlTypes.NpgsqlDbType.Text);

                        foreach (var item in list)
                        {
                            // Nulls become DBNull.Value through ToObject before binding.
                            @FileName.Value = ToObject(item.FileName);
                            @Number.Value = ToObject(item.Number);
                            @Seller.Value = ToObject(item.Seller);
                            @Buyer.Value = ToObject(item.Buyer);
                            @SellerCode.Value = ToObject(item.SellerCode);
                            @BuyerCode.Value = ToObject(item.BuyerCode);
                            @SellerEdrpou.Value = ToObject(item.SellerEdrpou);
                            @BuyerEdrpou.Value = ToObject(item.BuyerEdrpou);
                            @CreationDate.Value = ToObject(item.CreationDate);
                            @TaxBillNumber.Value = ToObject(item.TaxBillNumber);
                            @TaxBillDate.Value = ToObject(item.TaxBillDate);
                            @CorrectionNumber.Value = ToObject(item.CorrectionNumber);
                            @Weight.Value = item.Weight;
                            @Volume.Value = item.Volume;
                            @UKTZED.Value = ToObject(item.UKTZED);
                            @NumericCreateDate.Value = item.NumericCreateDate;
                            @SellerBranchNumber.Value = ToObject(item.SellerBranchNumber);
                            @BuyerBranchNumber.Value = ToObject(item.BuyerBranchNumber);

                            // Executes one insert per buffered entity inside the open transaction.
                            cmd.ExecuteNonQuery();
                        }
                    }

                    // Reached only after every insert succeeds; with no entities it commits an
                    // empty transaction.
                    transaction.Commit();
                }
            }
        }
    }
}
