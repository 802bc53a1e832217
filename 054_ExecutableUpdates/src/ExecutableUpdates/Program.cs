/*
 * Remaps the ProfessionId column of the Employees table with Redirect, either in a SQLite file
 * beside a given database path or in a SQL Server database reached by a connection string. Both
 * public entry points open a connection and hand it to Process. They report success as code 0 with
 * no exception, and failure as -1 with the caught exception, instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.IO;
using ExecutableUpdates.Common;
using RenewProfessionList;

namespace ExecutableUpdates
{
    public class Program
    {

        #region Fields

        private string _connectString;
        private string _userLitePath;

        #endregion

        #region Public
        
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            // The SQLite file is named user and sits in the same folder as userDbPath, so
            // data/main.mdb leads to data/user.
            _userLitePath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
            try
            {
                this.ProcessLite();
            }
            catch (Exception e)
            {
                return new Tuple<int, Exception>(-1, e);
            }

            return new Tuple<int, Exception>(0, null);
        }

        public Tuple<int, Exception> ExecuteConnect(string connectString)
        {
            this._connectString = connectString;
            try
            {
                this.ProcessMsSql();
            }
            catch (Exception e)
            {
                return new Tuple<int, Exception>(-1, e);
            }

            return new Tuple<int, Exception>(0, null);
        }

        #endregion

        #region Private methods

        private void ProcessMsSql()
        {
            using (var connection = new SqlConnection(_connectString))
            {
                connection.Open();

                this.Process(connection);
            }
        }

        private void ProcessLite()
        {
            using (var connection = new SQLiteConnection(string.Format("Data Source={0};Version=3;", _userLitePath)))
            {
                connection.Open();

                this.Process(connection);
            }
        }

        private void Process(DbConnection connection)
        {
            using (var transaction = connection.BeginTransaction())
            using (var command = connection.CreateCommand())
            using (var updateCommand = connection.CreateCommand())
            {
                command.Transaction = transaction;
                // Only distinct values are read, so each id gets at most one WHEN branch. Rows
                // with a null ProfessionId are skipped below and keep their null, because the CASE
                // falls through to ELSE.
                command.CommandText = "SELECT DISTINCT [ProfessionId] FROM [Employees]";
                List<long> professionIds = new List<long>();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        if (reader[0] is DBNull)
                            continue;
                        professionIds.Add(Convert.ToInt64(reader[0]));
                    }

                // With no ids the method returns before Commit, but nothing has been written yet,
                // so the uncommitted transaction loses nothing.
                if (professionIds.Count == 0)
                    return;

                updateCommand.Transaction = transaction;

                var cases = new System.Text.StringBuilder();
                foreach (var professionId in professionIds)
                {
                    var newId = Redirect.Value(professionId);
                    if (!newId.HasValue)
                        continue;

                    // Invariant culture keeps the numbers as plain digits in the SQL text. Ids
                    // with no replacement get no branch and stay unchanged through ELSE.
                    cases.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " WHEN {0} THEN {1}", professionId, newId.Value);
                }

                if (cases.Length > 0)
                {
                    // A single UPDATE with a CASE on the original value maps every row exactly
                    // once. A row holding 23 becomes 24 and is not then carried on to 52, as
                    // separate UPDATE statements run in turn could do.
                    updateCommand.CommandText = "UPDATE [Employees] SET [ProfessionId] = CASE [ProfessionId]" + cases + " ELSE [ProfessionId] END";
                    updateCommand.ExecuteNonQuery();
                }

                transaction.Commit();
            }
        }
        

        #endregion

    }
}
