/*
 * Renames duplicate reports so that each pair of FileNameWithoutExt and PeriodYear appears only
 * once, then adds a uniqueness rule on that pair. Execute works on a SQLite file, and
 * ExecuteConnect works on PostgreSQL or SQL Server, chosen from the connection string. Each of the
 * three Process methods takes the same steps: read the rows of every duplicated pair, keep the
 * first row seen of each pair and queue new names for the rest, write those names in one
 * transaction, then create the unique index or constraint. Any exception is caught and returned
 * with a result of -1; success returns 0 and null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.IO;
using ELRANIA;
using Npgsql;
using NpgsqlTypes;

namespace ExecutableUpdates
{
    public class Program
    {
        /// <summary>
        /// Connection string saved by ExecuteConnect for ProcessSql and ProcessPostgre to open.
        /// </summary>
        private string _connectstring;
        /// <summary>
        /// Full path of the SQLite file, set by Execute before ProcessLite opens it.
        /// </summary>
        private string _userLitePath;

        /// <summary>
        /// Returns (0, null) when the whole SQLite update succeeds and (-1, exception) when any
        /// step throws, so callers check Item1 instead of catching.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userLitePath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
            try
            {
                ProcessLite();
            }
            catch (Exception e)
            {
                return new Tuple<int, Exception>(-1, e);
            }
            return new Tuple<int, Exception>(0, null);
        }

        private void ProcessLite()
        {
            using (var connection = new SQLiteConnection(string.Format("Data Source={0};Version=3;", _userLitePath)))
            {
                // uq holds the name_year keys already seen; ids maps a row Id to its new
                // FileNameWithoutExt.
                var uq = new List<string>();
                var ids = new Dictionary<string, string>();
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    // The timeout is in seconds and is set only for the select; the update and
                    // index commands keep the default.
                    cmd.CommandTimeout = 1000;
                    cmd.CommandText = QueryStrings.LiteSelect;
                    using (var r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            // Rows (5, rep, 2020) and (9, rep, 2020): row 5 adds rep_2020 to uq,
                            // and row 9 finds it and is queued to become rep_9. Which row keeps
                            // its name follows the read order, because the select has no ORDER BY.
                            if (uq.Contains(Convert.ToString(r[1]) + "_" + Convert.ToString(r[2])))
                            {
                                // The new name appends the row's own Id rather than the year, so
                                // renamed rows of one group differ from each other; Add throws if
                                // the same Id is read twice.
                                ids.Add(Convert.ToString(r[0]), Convert.ToString(r[1]) + "_" + Convert.ToString(r[0]));
                            }
                            else
                            {
                                uq.Add(Convert.ToString(r[1]) + "_" + Convert.ToString(r[2]));
                            }
                        }
                    }
                }

                if (ids.Count > 0)
                {
                    // All renames share one transaction: if an update throws, the transaction is
                    // disposed without commit and none of them are kept.
                    using (var trn = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = trn;
                            cmd.CommandText = QueryStrings.LiteUpdate;
                            // The parameters are added once, and only their values change inside
                            // the loop.
                            var fileName = cmd.Parameters.Add("@FileName", DbType.String);
                            var id = cmd.Parameters.Add("@Id", DbType.Int32);
                            foreach (var k in ids.Keys)
                            {
                                fileName.Value = ids[k];
                                id.Value = k;
                                cmd.ExecuteNonQuery();
                            }
                        }

                        trn.Commit();
                    }
                }


                // Runs even when nothing was renamed, so tables without duplicates also get the
                // index.
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = QueryStrings.LiteCreateUniqueIdx;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public Tuple<int, Exception> ExecuteConnect(string connectstring)
        {
            _connectstring = connectstring;
            try
            {
                // Spaces are removed before the search, so "Host = db" still matches; a null
                // string, or one without host=, goes to SQL Server.
                if (connectstring != null &&
                    connectstring.Replace(" ", "").IndexOf("host=", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    ProcessPostgre();
                }
                else
                {
                    ProcessSql();
                }
            }
            catch (Exception e)
            {
                return new Tuple<int, Exception>(-1, e);
            }
            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Same steps as ProcessLite against SQL Server, using the SQL Server query strings and
        /// SqlDbType parameters.
        /// </summary>
        private void ProcessSql()
        {
            using (var connection = new SqlConnection(_connectstring))
            {
                var uq = new List<string>();
                var ids = new Dictionary<string, string>();
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandTimeout = 1000;
                    cmd.CommandText = QueryStrings.SqlSelect;
                    using (var r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            if (uq.Contains(Convert.ToString(r[1]) + "_" + Convert.ToString(r[2])))
                            {
                                ids.Add(Convert.ToString(r[0]), Convert.ToString(r[1]) + "_" + Convert.ToString(r[0]));
                            }
                            else
                            {
                                uq.Add(Convert.ToString(r[1]) + "_" + Convert.ToString(r[2]));
                            }
                        }
                    }
                }

                if (ids.Count > 0)
                {
                    using (var trn = connection.BeginTransaction())
                    {
                        using (var cmd = connection.CreateCommand())
                        {
                            cmd.Transaction = trn;
                            cmd.CommandText = QueryStrings.SqlUpdate;
                            var fileName = cmd.Parameters.Add("@FileName", SqlDbType.NVarChar);
                            var id = cmd.Parameters.Add("@Id", SqlDbType.Int);
                            foreach (var k in ids.Keys)
                            {
                                fileName.Value = ids[k];
                                id.Value = k;
                                cmd.ExecuteNonQuery();
                            }
                        }

                        trn.Commit();
                    }
                }


                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = QueryStrings.SqlCreateUniqueIdx;
                    cmd.ExecuteNonQuery();                    
                }
            }
        }

        /// <summary>
        /// Turns null into DBNull.Value so that an Npgsql parameter sends SQL NULL.
        /// </summary>
        private object ToObject(object o)
        {
            if (o == null) return DBNull.Value;
            return o;
        }

        /// <summary>
        /// Same steps as ProcessLite against PostgreSQL, with the Pg query strings.
        /// </summary>
        private void ProcessPostgre()
        {
            using (var connection = new NpgsqlConnection(_connectstring))
            {
                var uq = new List<string>();
                var ids = new Dictionary<string, string>();
                connection.Open();
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandTimeout = 1000;
                    cmd.CommandText = QueryStrings.PgSelect;
                    using (var r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            if (uq.Contains(Convert.ToString(r[1]) + "_" + Convert.ToString(r[2])))
                            {
                                ids.Add(Convert.ToString(r[0]), Convert.ToString(r[1]) + "_" + Convert.ToString(r[0]));
                            }
                            else
                            {
                                uq.Add(Convert.ToString(r[1]) + "_" + Convert.ToString(r[2]));
                            }

                        }
                    }
                }

                if (ids.Count > 0)
                {
                    using (var trn = connection.BeginTransaction())
                    {
                        using (var nCommand = connection.CreateCommand())
                        {
                            nCommand.Transaction = trn;
                            nCommand.CommandText = QueryStrings.PgUpdate;
                            // Named FileName and Id to match the :FileName and :Id placeholders in
                            // PgUpdate.
                            var fileName = nCommand.Parameters.Add("FileName", NpgsqlDbType.Text);
                            var id = nCommand.Parameters.Add("Id", NpgsqlDbType.Bigint);
                            foreach (var k in ids.Keys)
                            {
                                fileName.Value = ToObject(ids[k]);
                                // The dictionary key is a string, so it is converted to long to
                                // fit the Bigint parameter.
                                id.Value = Convert.ToInt64(k);
                                nCommand.ExecuteNonQuery();
                            }
                        }
                        trn.Commit();
                    }
                }

                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = QueryStrings.PgCreateUniqueIdx;
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
