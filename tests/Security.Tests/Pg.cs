/*
 * Gives each test a PostgreSQL database of its own. The constructor creates a database with a
 * unique name through the postgres maintenance database. Exec and Rows each open a new connection
 * per call, and Dispose drops the database.
 */
using System;
using Npgsql;

namespace Security.Tests
{
    // A fresh database on the PostgreSQL server that SECURITY_PG points to (.ci/run starts one on this machine).
    public sealed class Pg : IDisposable
    {
        static readonly string Server = Environment.GetEnvironmentVariable("SECURITY_PG") ?? "Host=localhost;Username=postgres;Password=postgres";
        /// <summary>
        /// The N format gives 32 lower-case hex digits with no dashes, so the name is a valid
        /// unquoted identifier in CREATE and DROP.
        /// </summary>
        readonly string _name = "security_" + Guid.NewGuid().ToString("N");

        public Pg()
        {
            Admin($"CREATE DATABASE {_name}");
            ConnectionString = Server + ";Database=" + _name;
        }

        public string ConnectionString { get; }

        static void Admin(string sql)
        {
            using var connection = new NpgsqlConnection(Server + ";Database=postgres");
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            command.ExecuteNonQuery();
        }

        public void Exec(string sql, params object[] args)
        {
            using var connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            // Parameters have no names and are bound by position, so the SQL must use $1, $2 and
            // so on in the order of args.
            foreach (var arg in args)
                command.Parameters.Add(new NpgsqlParameter { Value = arg });
            command.ExecuteNonQuery();
        }

        public System.Collections.Generic.List<object[]> Rows(string sql)
        {
            var rows = new System.Collections.Generic.List<object[]>();
            using var connection = new NpgsqlConnection(ConnectionString);
            connection.Open();
            using var command = new NpgsqlCommand(sql, connection);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            return rows;
        }

        public void Dispose()
        {
            // Pooled connections left by Exec and Rows would keep sessions open on the database;
            // clearing the pools first and using FORCE let the drop go ahead.
            NpgsqlConnection.ClearAllPools();
            Admin($"DROP DATABASE IF EXISTS {_name} WITH (FORCE)");
        }
    }
}
