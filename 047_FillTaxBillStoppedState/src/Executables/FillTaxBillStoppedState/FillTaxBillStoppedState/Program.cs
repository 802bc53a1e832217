/*
 * Marks reports as stopped when their tickets' processed data contains a marker phrase, then
 * resets declaration periods on the matching tax bills. Execute stores the user database path and
 * derives the binary database path from it. UpdateTaxBillStoppedState then works in three phases,
 * each with its own connection that is closed before the next phase. It reads ticket and report
 * ids from the user database, scans ticket data in the SQLite binary database in batches, and
 * writes the report and tax bill updates back to the user database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using ExecutableUpdates.Common;

namespace ExecutableUpdates
{
    public class Program
    {
        private string _binaryDbPath;
        private string _userDbPath;
        /// <summary>
        /// Never throws. It returns (0, null) on success and (-1, exception) on any failure, and
        /// batches already written by then stay applied.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = userDbPath;
            // The binary database must be a file named binary.db in the same folder as the user
            // database.
            _binaryDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "binary.db");

            try
            {
                UpdateTaxBillStoppedState();
            }
            catch (Exception ex)
            {
                return new Tuple<int, Exception>(-1, ex);
            }

            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Uses the same eight-attempt retry and delay schedule as ConnectionHelper.Open, but for
        /// the SQLite file.
        /// </summary>
        private SQLiteConnection GetBinaryConnection()
        {
            if (!File.Exists(_binaryDbPath))
                throw new FileNotFoundException("Вказаний файл " + _binaryDbPath + " не існує.");

            var repeatCount = 7;
            while (repeatCount >= 0)
            {
                try
                {
                    var conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;Password=BINARY_DB_PASSWORD", _binaryDbPath));
                    conn.Open();
                    return conn;
                }
                catch (Exception)
                {
                    if (repeatCount == 0)
                        throw;
                    Thread.Sleep(200 + (7 - repeatCount) * 500);
                }

                repeatCount--;
            }

            return null;
        }

        private OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        private void UpdateTaxBillStoppedState()
        {
            var tickedIds = new List<long>();
            var erReportIds = new List<long>();
            // Each pair holds (report id, ticket id), so a ticket matched later can be traced back
            // to its report.
            var erTickedIds = new List<Tuple<long, long>>();
            var reportIds = new List<long>();
            using (var conn = GetUserConnection())
            {
                using (var cmd = new OleDbCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = @"SELECT [Id], [ReportId] FROM [Tickets] WHERE [ReportId] in (SELECT [Id] FROM [Reports] WHERE [ReportTypeId] in (93,325,94,326,95,327) AND [RegisterDate] > #6/30/2017# AND StateByTickets = 1) AND TicketType = 2;";
                    using (var dr = cmd.ExecuteReader())
                    {
                        if (dr != null)
                        {
                            while (dr.Read())
                            {
                                // Rows with a null ticket Id are skipped, so tickedIds and
                                // erTickedIds only hold real ticket ids.
                                if (dr[0] is DBNull)
                                    continue;
                                var ticketId = Convert.ToInt64(dr[0]);
                                var erReportId = Convert.ToInt64(dr[1]); 
                                erTickedIds.Add(new Tuple<long, long>(erReportId, ticketId));
                                tickedIds.Add(ticketId);
                            }
                        }
                    }
                }
            }

            // With no candidate tickets, neither the binary database nor the user database is
            // touched again.
            if (tickedIds.Count == 0)
                return;

            var enc1251 = Encoding.GetEncoding(1251);

            using (var conn = GetBinaryConnection())
            {
                // Ticket ids go into the IN clause in groups of up to 100, so each query runs
                // against a limited id list.
                foreach (var strIds in GetStringIds(tickedIds))
                {
                    var sql = string.Format("SELECT Id, ProcessedData FROM Tickets where Id in ({0}) ", strIds);
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = sql;
                        using (var dr = cmd.ExecuteReader())
                        {
                            try
                            {
                                while (dr.Read())
                                {
                                    // Tickets with no stored data cannot contain the phrase and
                                    // are skipped.
                                    if (dr[1] is DBNull)
                                        continue;

                                    var ticketId = Convert.ToInt64(dr[0]);
                                    var bytes = (byte[])dr[1];
                                    // The stored bytes are decoded as code page 1251 text before
                                    // the case-insensitive substring search.
                                    var hex = enc1251.GetString(bytes);
                                    if (hex.IndexOf("РЕЄСТРАЦІЯ ЗУПИНЕНА", StringComparison.InvariantCultureIgnoreCase) > -1)
                                        erReportIds.Add(ticketId);
                                }
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex);
                                throw;
                            }
                        }
                    }
                }
            }

            if (erReportIds.Count == 0)
                return;

            // Sorting is required because BinarySearch only works on an ordered list.
            erReportIds.Sort();

            // Ordering by report id puts pairs of the same report next to each other, so comparing
            // with the last added id removes duplicates. E.g. pairs (5,10), (5,11) and (6,12),
            // with tickets 10 and 11 matched, give reportIds [5].
            foreach (var erTicketId in erTickedIds.OrderBy(t => t.Item1))
            {
                if (erReportIds.BinarySearch(erTicketId.Item2) >= 0)
                {
                    if (reportIds.Count == 0 || reportIds[reportIds.Count - 1] != erTicketId.Item1)
                        reportIds.Add(erTicketId.Item1);
                }
            }

            using (var conn = GetUserConnection())
            {
                foreach (var strIds in GetStringIds(reportIds))
                {                    
                    using (var cmd = new OleDbCommand())
                    {
                        cmd.Connection = conn;
                        // The Reports update runs first. The TaxBills statement reuses the same id
                        // batch and matches tax bills by the FileName of those reports.
                        cmd.CommandText = string.Format("UPDATE [Reports] SET [IsStoppedTaxBill] = True, [StateByTickets] = 2 WHERE [Id] in ({0})", strIds);
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = string.Format(@"UPDATE [TaxBills] SET [DeclarationPeriod] = 0, [BuyerDeclarationPeriod] = 0 WHERE [FileName] 
                                    in (SELECT [FileName] FROM [Reports] WHERE [Id] IN ({0}))",
                            strIds);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Lazily splits ids into comma-joined strings of at most 100 ids. E.g. 250 ids yield three
        /// strings of 100, 100 and 50 ids, and an empty list yields nothing.
        /// </summary>
        IEnumerable<string> GetStringIds(List<long> ids)
        {
            const int step = 100;
            var list = new List<long>();
            for (var i = 0; i < ids.Count; i++)
            {
                list.Add(ids[i]);
                if (list.Count == step)
                {
                    yield return string.Join(@",", list);
                    list.Clear();
                }
            }

            if (list.Count > 0)
                yield return string.Join(@",", list);
        } 
    }
}
