/*
 * Recomputes a sortable numeric creation date for each row of the TaxBills table in the user
 * database. Execute stores the database path and runs the update, returning (0, null) on success
 * or (-1, exception) on any failure. The update reads every Id and CreationDate pair into memory,
 * GetStringIds cuts them into batches of 2000, and each batch is written in its own transaction on
 * the same connection.
 */
using ExecutableUpdates.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;

namespace ExecutableUpdates
{
    public class Program
    {
        private string _userDbPath = null;

        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = userDbPath;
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
        #region commands

        #region common

        private OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Gives null both for DBNull and for any value Convert.ToDateTime cannot convert, so a bad
        /// CreationDate is later stored as 0 instead of stopping the run.
        /// </summary>
        private DateTime? GetD(object obj)
        {
            try
            {
                return (!(obj is System.DBNull)) ? (DateTime?)Convert.ToDateTime(obj) : null;
            }
            catch
            {
                return null;
            }
        }
        #endregion common

			private void UpdateTaxBillStoppedState()
        {
            System.Diagnostics.Debug.WriteLine("Update TaxBill StoppedState Start " + DateTime.Now);

            List<Tuple<long, DateTime?>> ids = new List<Tuple<long, DateTime?>>();

            using (OleDbConnection con = GetUserConnection())
            {
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandText = @"SELECT [Id], [CreationDate] FROM [TaxBills];";
                    // All rows are read into the list and the reader closed before any UPDATE runs
                    // on this connection.
                    using (OleDbDataReader r = cmd.ExecuteReader())
                    {
                        if (r != null)
                        {
                            while (r.Read())
                            {
                                ids.Add(new Tuple<long, DateTime?>(Convert.ToInt64(r[0]), GetD(r[1])));
                            }
                        }
                    }
                }
                System.Diagnostics.Debug.WriteLine("Update TaxBill StoppedState Select " + DateTime.Now);
                foreach (List<Tuple<long, DateTime?>> portions in GetStringIds(ids))
                {
                    // Batches commit one by one, so if a later batch throws, earlier batches stay
                    // written and the failing one is rolled back when its uncommitted transaction
                    // is disposed.
                    using (OleDbTransaction trans = con.BeginTransaction())
                    {
                        using (OleDbCommand cmd = new OleDbCommand())
                        {
                            cmd.Connection = con;
                            cmd.Transaction = trans;
                            cmd.CommandText = @"UPDATE [TaxBills] SET [NumericCreateDate] = ? WHERE [Id] = ?";

                            OleDbParameter pNumericCreateDate = cmd.CreateParameter();
                            pNumericCreateDate.ParameterName = "NumericCreateDate";
                            pNumericCreateDate.SourceColumn = "NumericCreateDate";
                            pNumericCreateDate.DbType = System.Data.DbType.Int64;

                            OleDbParameter pId = cmd.CreateParameter();
                            pId.ParameterName = "Id";
                            pId.SourceColumn = "Id";
                            pId.DbType = System.Data.DbType.Int64;

                            // OleDb binds ? placeholders by position, so this order must match the
                            // SET value first and the Id second.
                            cmd.Parameters.AddRange(new OleDbParameter[] { pNumericCreateDate, pId });

                            foreach (var t in portions)
                            {
                                // Year times 400 plus day of year keeps dates in order because day
                                // of year never exceeds 366; 1 February 2024 gives 2024*400+32 =
                                // 809632, and a missing date gives 0.
                                pNumericCreateDate.Value = t.Item2.HasValue ? (t.Item2.Value.Year * 400 + t.Item2.Value.DayOfYear) : 0;
                                pId.Value = t.Item1;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        trans.Commit();
                    }
                    System.Diagnostics.Debug.WriteLine("Update TaxBill StoppedState Portion " + DateTime.Now);
                }
            }
        }

        /// <summary>
        /// Splits the list into ordered batches of 2000; 4500 items give 2000, 2000 and 500, and an
        /// empty list yields nothing.
        /// </summary>
        private IEnumerable<List<Tuple<long, DateTime?>>> GetStringIds(List<Tuple<long, DateTime?>> ids)
        {
            List<Tuple<long, DateTime?>> is10000 = new List<Tuple<long, DateTime?>>();
            for (int i = 0; i < ids.Count; i++)
            {
                is10000.Add(ids[i]);
                if (is10000.Count == 2000)
                {
                    // A copy is yielded because the working list is cleared right after.
                    yield return is10000.ToList();
                    is10000.Clear();
                }
            }
            if (is10000.Count != 0)
            {
                yield return is10000.ToList();
            }
        }
		#endregion commands
    }
}
