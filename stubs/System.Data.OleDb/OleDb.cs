// Stand-in for System.Data.OleDb with the Microsoft Jet 4.0 provider, which exists only on Windows.
// Same namespace and type names, only the members the Jet update parts call; the work goes to
// System.Data.SQLite on the file that "Data Source" names (provider and password are ignored).
// It carries what Jet did for the SQL these parts send: "?" and "@name" placeholders bound by
// position (names ignored, as OleDb does), #m/d/yyyy# date literals and DROP INDEX x ON t.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Integer = 3,
        Date = 7,
    }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
    }

    public sealed class OleDbConnection : IDisposable
    {
        internal readonly SQLiteConnection Inner;

        public OleDbConnection(string connectionString)
        {
            var builder = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = connectionString };
            Inner = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = (string)builder["Data Source"], FailIfMissing = true }.ConnectionString);
        }

        public void Open() => Inner.Open();

        public void Close() => Inner.Close();

        public void Dispose() => Inner.Dispose();

        public OleDbTransaction BeginTransaction() => new OleDbTransaction(Inner.BeginTransaction());

        public OleDbCommand CreateCommand() => new OleDbCommand { Connection = this };

        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // Only the Columns schema is served, and of the restrictions only the table name at
            // index 2 is read; OleDb also serves other schemas and filters by catalog, schema and
            // column name too.
            if (schema != OleDbSchemaGuid.Columns)
                throw new NotSupportedException(schema.ToString());
            var table = new DataTable("Columns");
            table.Columns.Add("TABLE_NAME", typeof(string));
            table.Columns.Add("COLUMN_NAME", typeof(string));
            table.Columns.Add("ORDINAL_POSITION", typeof(long));
            using (var command = new SQLiteCommand("SELECT [name], [cid] FROM pragma_table_info(?)", Inner))
            {
                command.Parameters.Add(new SQLiteParameter { Value = restrictions[2] });
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        table.Rows.Add(restrictions[2], reader.GetString(0), reader.GetInt64(1) + 1);
            }
            return table;
        }
    }

    public sealed class OleDbTransaction : IDisposable
    {
        internal readonly SQLiteTransaction Inner;

        internal OleDbTransaction(SQLiteTransaction inner) => Inner = inner;

        public void Commit() => Inner.Commit();

        public void Dispose() => Inner.Dispose();
    }

    public sealed class OleDbParameter
    {
        public OleDbParameter()
        {
        }

        public OleDbParameter(string name, OleDbType type)
        {
            ParameterName = name;
            DbType = type == OleDbType.Date ? DbType.DateTime : DbType.Int32;
        }

        public string ParameterName { get; set; }
        public string SourceColumn { get; set; }
        // Without a type set, the provider takes it from the value, as OleDb does.
        public DbType DbType { get => TypeSet ?? DbType.Object; set => TypeSet = value; }
        internal DbType? TypeSet { get; private set; }
        /// <summary>
        /// Size is kept but never passed to SQLite, so no value is cut to it, unlike OleDb, where
        /// it caps the bytes or characters sent for variable-length types.
        /// </summary>
        public int Size { get; set; }
        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection : List<OleDbParameter>
    {
        public OleDbParameter AddWithValue(string name, object value)
        {
            var parameter = new OleDbParameter { ParameterName = name, Value = value };
            Add(parameter);
            return parameter;
        }
    }

    public sealed class OleDbCommand : IDisposable
    {
        static readonly Regex JetLiterals = new Regex(@"'(?:[^']|'')*'|@\w+|#(\d{1,2})/(\d{1,2})/(\d{4})#");
        static readonly Regex DropIndexOn = new Regex(@"^(\s*DROP\s+INDEX\s+\S+)\s+ON\s+[^;]+", RegexOptions.IgnoreCase);

        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbParameter CreateParameter() => new OleDbParameter();

        public int ExecuteNonQuery()
        {
            using (var command = Translate())
                return command.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (var command = Translate())
                return command.ExecuteScalar();
        }

        public OleDbDataReader ExecuteReader()
        {
            var command = Translate();
            return new OleDbDataReader(command, command.ExecuteReader());
        }

        public void Dispose()
        {
        }

        // Jet SQL to SQLite: placeholders by position, date literals, DROP INDEX without ON.
        SQLiteCommand Translate()
        {
            string sql = DropIndexOn.Replace(JetLiterals.Replace(CommandText, m =>
                m.Value[0] == '\'' ? m.Value
                : m.Value[0] == '@' ? "?"
                : "'" + new DateTime(int.Parse(m.Groups[3].Value), int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'"), "$1");
            var command = new SQLiteCommand(sql, Connection.Inner, Transaction?.Inner);
            foreach (var parameter in Parameters)
                command.Parameters.Add(parameter.TypeSet == null ? new SQLiteParameter { Value = parameter.Value } : new SQLiteParameter(parameter.DbType) { Value = parameter.Value ?? DBNull.Value });
            return command;
        }
    }

    public sealed class OleDbDataReader : IDisposable
    {
        readonly SQLiteCommand _command;
        readonly SQLiteDataReader _reader;

        internal OleDbDataReader(SQLiteCommand command, SQLiteDataReader reader)
        {
            _command = command;
            _reader = reader;
        }

        public object this[int ordinal] => _reader[ordinal];
        public object this[string name] => _reader[name];

        public bool Read() => _reader.Read();
        /// <summary>
        /// Converts whatever Convert.ToInt32 accepts, a long or numeric text included, whereas
        /// OleDb's GetInt32 does no conversion and throws for a column that isn't a 32-bit integer.
        /// </summary>
        public int GetInt32(int ordinal) => Convert.ToInt32(_reader.GetValue(ordinal));
        public string GetString(int ordinal) => _reader.GetString(ordinal);
        public bool IsDBNull(int ordinal) => _reader.IsDBNull(ordinal);
        public int GetOrdinal(string name) => _reader.GetOrdinal(name);
        public long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => _reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);

        public void Dispose()
        {
            _reader.Dispose();
            _command.Dispose();
        }
    }
}
