/*
 * Gives each test its own temporary folder standing for the host's data directory, plus static
 * helpers that run SQL against a SQLite file in it. Exec, Rows and Scalar each open and close
 * their own connection, so no connection is held between calls and the code under test can open
 * the same file in between. Dispose removes the folder and everything in it.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

namespace Security.Tests
{
    // A folder with the host's files: user.mdb (a SQLite file standing for the Jet DB), user, binary.db.
    public sealed class Db : IDisposable
    {
        /// <summary>
        /// Created when the instance is built, so every Db gets a fresh, empty folder with a
        /// "security-" prefix.
        /// </summary>
        public readonly string Dir = Directory.CreateTempSubdirectory("security-").FullName;

        public string UserMdb => Path.Combine(Dir, "user.mdb");
        public string User => Path.Combine(Dir, "user");
        public string BinaryDb => Path.Combine(Dir, "binary.db");

        /// <summary>
        /// Each object in args becomes an unnamed parameter in the order given, matching the "?"
        /// placeholders left to right; the tests pass several semicolon-separated statements in one
        /// call.
        /// </summary>
        public static void Exec(string file, string sql, params object[] args)
        {
            using (var connection = new SQLiteConnection("Data Source=" + file))
            {
                connection.Open();
                using (var command = new SQLiteCommand(sql, connection))
                {
                    foreach (var arg in args)
                        command.Parameters.Add(new SQLiteParameter { Value = arg });
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads every row into its own object array via GetValues, with values as the provider
        /// returns them; the tests compare SQL NULL with DBNull.Value and integer columns with
        /// long.
        /// </summary>
        public static List<object[]> Rows(string file, string sql)
        {
            var rows = new List<object[]>();
            using (var connection = new SQLiteConnection("Data Source=" + file))
            {
                connection.Open();
                using (var command = new SQLiteCommand(sql, connection))
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
            }
            return rows;
        }

        /// <summary>
        /// Returns the first column of the first row; a query with no rows throws from the list
        /// index.
        /// </summary>
        public static object Scalar(string file, string sql) => Rows(file, sql)[0][0];

        public void Dispose() => Directory.Delete(Dir, true);
    }
}
