/*
 * Migrates data from an Access user database into SQLite files in the same folder. Execute derives
 * the paths, then runs three steps in a fixed order. CreateDb writes the embedded template to the
 * "user" file. MoveData copies the listed tables into it and keeps the password-protected
 * "binary.db" in step for Reports and Tickets. Compact vacuums both files, strips the password
 * from binary.db, renames it to "binary" and deletes the Access files. The path fields are shared
 * state set only by Execute, and any exception stops the chain and is returned rather than thrown.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Data.OleDb;
using ExecutableUpdates.Common;
using System.Data;
using System.Threading;
using System.Diagnostics;

namespace ExecutableUpdates
{
    /// <summary>
    /// Библиотека для перенесения данных из базы данных acces в sqlite
    /// </summary>
    public class Program
    {
        /// <summary>
        /// These paths are set by Execute and read by every other method, so none of them works
        /// before Execute has run.
        /// </summary>
        private string _userDbPath;
        private string _metaDbPath;
        private string _binaryDbPath;
        private string _binaryLitePath;
        private string _userLitePath;
        /// <summary>
        /// Returns (0, null) on success or (-1, exception) if any step throws. A failure leaves the
        /// files already written in place, and the Access and meta files are deleted only when
        /// Compact reaches its end. The meta database is never read, only deleted.
        /// </summary>
        public Tuple<int,Exception> Execute(string userDbPath,string metaDbPath)
        {
            _metaDbPath = metaDbPath;
            _userDbPath = userDbPath;
            // All three SQLite paths sit in the folder of userDbPath: "binary.db" is read during
            // the move, and "binary" is the name it gets afterwards.
            _binaryDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "binary.db");
            _binaryLitePath = Path.Combine(Path.GetDirectoryName(userDbPath), "binary");
            _userLitePath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
            try
            {
                // CreateDb must come first, because MoveData reads each table's column list from
                // the file it writes, and Compact needs the data MoveData committed.
                CreateDb();
                MoveData();
                 Compact();
            }
            catch (Exception ex)
            {
                return new Tuple<int, Exception>(-1,ex);
            }
            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Tables are copied in this order, each in its own transaction. Every name must exist as a
        /// table in the Access file, since its rows are read with SELECT *.
        /// </summary>
        private readonly string[] tablesToMove = {
                                             "ActiveUsers",
                                             "Keys",
                                             "EmailServerParams", 
                                             "Organizations",
                                             "ReceivedEmailMessages",
                                             "OrganizationInstanceSettings",
                                             "Contragents",
                                             "ContragentAccounts",
                                             "ContragentCertificates",
                                             "Persons",
                                             "Employees",
                                             "Address",
                                             "Driver",
                                             "Messages",
                                             "Reports",
                                             "Nomenclature",
                                             "ReportIdentity",
                                             "DeclarationPeriods",
                                             "TaxBills",
                                             "Tickets",
                                             "AZRelations",
                                             "Params",
                                             "Roles",
                                             "RoleReportTypes",
                                             "UserOrganizations",
                                             "UserReadOnlyDictionary",
                                             "UserRoles",
                                      };

        /// <summary>
        /// Устанавливает соединение с sqlite бінарной базой
        /// </summary>
        /// <returns></returns>
        private SQLiteConnection GetBinaryConnection()
        {
            // Uses the same retry pattern as ConnectionHelper.Open: eight tries, with pauses
            // starting at 200 ms and growing by 500 ms. Opens binary.db with its password, and
            // MoveData uses it for the FileData/ProcessedData rows of Reports and Tickets.
            var i = 7;
            while (i >= 0)
            {
                try
                {
                    var conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;Password=BINARY_DB_PASSWORD",
                                                                  _binaryDbPath));
                    conn.Open();
                    return conn;
                }
                catch (Exception)
                {
                    if (i == 0)
                        throw;
                    Thread.Sleep(200 + (7 - i) * 500);
                }
                i--;
            }
            return null;
        }

        /// <summary>
        /// Устанавливает соединение с user sqlite базой
        /// </summary>
        /// <returns></returns>
        private SQLiteConnection GetUserSqliteConnection()
        {
            var i = 7;
            while (i >= 0)
            {
                try
                {
                    // No password is given here: this is the template file written by CreateDb,
                    // into which MoveData inserts the table rows.
                    var conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;",
                                                                  _userLitePath));
                    conn.Open();
                    return conn;
                }
                catch (Exception)
                {
                    if (i == 0)
                        throw;
                    Thread.Sleep(200 + (7 - i) * 500);
                }
                i--;
            }
            return null;
        }

         /// <summary>
        /// Устанавливает соединение с sqlite бінарной базой
        /// </summary>
        /// <returns></returns>
        private SQLiteConnection GetBinarySqliteConnection()
        {
            var i = 7;
            while (i >= 0)
            {
                try
                {
                    // Opens the file named "binary" without a password, which works only after
                    // Compact has removed the password and moved binary.db to this name.
                    var conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;",
                                                                  _binaryLitePath));
                    conn.Open();
                    return conn;
                }
                catch (Exception)
                {
                    if (i == 0)
                        throw;
                    Thread.Sleep(200 + (7 - i) * 500);
                }
                i--;
            }
            return null;
        }

        /// <summary>
        /// Устанавливает соединение с user базой
        /// </summary>
        /// <returns></returns>
        private OleDbConnection GetUserConnection() 
        {
            // Throws FileNotFoundException at once if the Access file is missing; otherwise it
            // retries as ConnectionHelper.Open does.
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Перемещает данные из баз дынных Acces в базы данных Sqlite
        /// </summary>
        private void MoveData()
        {
            Debug.WriteLine("MoveData " + DateTime.Now);
            // Restriction array for the OLE DB Columns schema (catalog, schema, table, column);
            // only the table slot is set, once per table.
            var param = new object[4];
            using (var userConn = GetUserConnection())
            {
                // Despite the variable names, binaryConn is the "user" SQLite file that receives
                // the rows, and userSqliteConn is the password-protected binary.db.
                using (var binaryConn = GetUserSqliteConnection())
                {
                    using (var userSqliteConn = GetBinaryConnection())
                    {
                           foreach (var tableName in tablesToMove)
                           {
                               Debug.WriteLine("MoveData " + tableName + " " + DateTime.Now);
                               param[2] = tableName;
                               // получение названий комун таблица для acces и sqlite баз

                               var sqliteColumns = new List<string>();
                               using (var columnReader = binaryConn.GetSchema("Columns", new string[4] {
                                                                                                    null,
                                                                                                    null,
                                                                                                    tableName,
                                                                                                    null
                                                                                                }))
                                   foreach (DataRow columnRow in columnReader.Rows)
                                       sqliteColumns.Add(columnRow["COLUMN_NAME"].ToString());
                               // Sorted so that BinarySearch below works. Both use the default
                               // string comparer, so matching is case-sensitive and an Access
                               // column "id" would not match "Id".
                               sqliteColumns.Sort();
                               var commonColumns = new List<string>();
                                // Only columns present in both databases are copied. Access
                                // columns absent from the SQLite table are dropped, and SQLite
                                // columns absent from Access get their defaults.
                                using (var columnReader = userConn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns,
                                                                                                  param))
                                    foreach (DataRow columnRow in columnReader.Rows)
                                    {
                                        var columnName = columnRow["COLUMN_NAME"].ToString();
                                        if (sqliteColumns.BinarySearch(columnName) >= 0)
                                            // добавление только тех столбцов, что есть и в acces и в sqlite
                                             commonColumns.Add(columnName);
                                    }

                               // One transaction per table on the user file, so a failure rolls
                               // back only the current table. Earlier tables stay committed,
                               // though the exception still ends the whole run.
                               using (var transaction = binaryConn.BeginTransaction())
                               {
                                   // Rows the template already holds for these two tables are
                                   // removed, so only the Access rows remain.
                                   if (tableName == "Roles" || "RoleReportTypes" == tableName) // для таблиц ролей значения бинарных таблиц удаляются для обновления данных
                                   {
                                       using (var cmd = binaryConn.CreateCommand())
                                       {
                                           cmd.Connection = binaryConn;
                                           cmd.Transaction = transaction;
                                           cmd.CommandText = "DELETE FROM [" + tableName + "]";
                                           cmd.ExecuteNonQuery();
                                       }
                                   }
                                   // Only for ReceivedEmailMessages: a key built from
                                   // EmailServerParamsId and ServerMessageUid, where later rows
                                   // whose key was already seen are skipped.
                                   var generatedETags = tableName == "ReceivedEmailMessages" ? new Dictionary<long, int>() : null; // проверка уникальности писем, как в функции GenerateETag
                                   // For these five tables, repeated Id values in the Access data
                                   // are renumbered past the current maximum.
                                   var generatedIds = (tableName == "ReceivedEmailMessages" || tableName == "Reports" || tableName == "Tickets" || tableName == "Contragents" || tableName == "TaxBills") ? new Dictionary<long, int>() : null;
                                   // Reports and Tickets also have file data in binary.db that
                                   // must follow a renumbered Id.
                                   var isSimpleTable = tableName == "Reports" || tableName == "Tickets";
                                   SQLiteTransaction simpleTransaction = null;
                                   SQLiteCommand simpleCmd = null;
                                   try
                                   {
                                       if (isSimpleTable)
                                       {
                                           // A second transaction, on binary.db. The INSERT copies
                                           // FileData and ProcessedData of the old Id into a new
                                           // row with the new Id in the same table.
                                           simpleTransaction = userSqliteConn.BeginTransaction();
                                           simpleCmd = userSqliteConn.CreateCommand();
                                           simpleCmd.Connection = userSqliteConn;
                                           simpleCmd.Transaction = simpleTransaction;
                                           simpleCmd.CommandText = string.Format(
                                               "INSERT INTO [{0}] ([Id],[FileData],[ProcessedData]) SELECT @newid,[FileData],[ProcessedData] FROM [{0}] WHERE [Id]=@oldid",
                                               tableName);
                                           simpleCmd.Parameters.Add(new SQLiteParameter("@newid"));
                                           simpleCmd.Parameters.Add(new SQLiteParameter("@oldid"));
                                       }
                                       using (var cmd = binaryConn.CreateCommand())
                                       {
                                           cmd.Connection = binaryConn;
                                           cmd.Transaction = transaction;
                                           // создание insert запроса для sqlite бух базы
                                           var columnNames = new System.Text.StringBuilder();
                                           var columnParams = new System.Text.StringBuilder();
                                           foreach (var columnName in commonColumns)
                                           {
                                               // Parameters are added in the same order as
                                               // commonColumns, which the row loop relies on when
                                               // it sets Parameters[i] from commonColumns[i].
                                               cmd.Parameters.Add(new SQLiteParameter(string.Format("@{0}", columnName)));
                                               if (columnNames.Length > 0) columnNames.Append(", ");
                                               columnNames.Append(columnName);
                                               if (columnParams.Length > 0) columnParams.Append(", ");
                                               columnParams.Append('@');
                                               columnParams.Append(columnName);
                                           }
                                           cmd.CommandText = string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})",
                                                                                    tableName, columnNames, columnParams);
                                           // Stays 0 when the table is not renumbered, or when MAX
                                           // returns NULL for an empty table.
                                           var lastId = 0L;
                                           using (var acceCmd = userConn.CreateCommand())
                                           {
                                               acceCmd.Connection = userConn;
                                               if (generatedIds != null) // получение краинего id
                                               {
                                                   // The Access maximum is the base for new Ids, so
                                                   // these five tables need an Id column in Access or
                                                   // this query fails.
                                                   acceCmd.CommandText = "SELECT MAX([Id]) FROM [" + tableName + "]";
                                                   var sqliteId = acceCmd.ExecuteScalar();
                                                   if (!(sqliteId is DBNull)) lastId = Convert.ToInt64(sqliteId);
                                                   // для таблиц с интернета = удаление данных, которые неактуальны
                                                   if (isSimpleTable)
                                                   {
                                                       using (var cmd2 = userSqliteConn.CreateCommand())
                                                       {
                                                           cmd2.Connection = userSqliteConn;
                                                           cmd2.Transaction = simpleTransaction;
                                                           // For Reports and Tickets, binary.db rows with Id
                                                           // above the Access maximum are removed before new
                                                           // Ids are handed out, so copies made under lastId+1
                                                           // and up do not meet stale rows with the same Id.
                                                           cmd2.CommandText = "DELETE FROM [" + tableName +
                                                                              "] WHERE [Id]>" + lastId;
                                                           cmd2.ExecuteNonQuery();
                                                       }
                                                   }
                                               }
                                               // получение значений из базы acces
                                               acceCmd.CommandText = "SELECT * FROM [" + tableName + "]";
                                               using (var result = acceCmd.ExecuteReader())
                                                   while (result.Read())
                                                   {
                                                       if (generatedETags != null)
                                                       {
                                                           // Example: hashes 5 and 9 give (5 << 32) + 9 =
                                                           // 21474836489. The first message with a given key is
                                                           // kept.
                                                           var eTag = ((long)result["EmailServerParamsId"].GetHashCode() << 32) + result["ServerMessageUid"].GetHashCode();
                                                           if (generatedETags.ContainsKey(eTag))
                                                               continue;
                                                           generatedETags[eTag] = 1;
                                                       }
                                                       // Each value is taken by column name from the Access
                                                       // row, and DBNull goes into SQLite as NULL.
                                                       for (var i = 0; i < commonColumns.Count; i++)
                                                           cmd.Parameters[i].Value = result[commonColumns[i]];
                                                       if (generatedIds != null)
                                                       {
                                                           // A NULL Id makes Convert.ToInt64 throw, which
                                                           // aborts the migration.
                                                           var id = Convert.ToInt64(result["Id"]);
                                                           if (generatedIds.ContainsKey(id))
                                                           {
                                                               // Example: with a maximum of 10 and Ids read as 3,
                                                               // 5, 3, the second 3 is written as 11, and for
                                                               // Reports and Tickets its binary.db data is copied
                                                               // from Id 3 to Id 11. This needs "@Id" among the
                                                               // parameters, so Id must be a common column.
                                                               cmd.Parameters["@Id"].Value = ++lastId;
                                                               /*// в результирующей таблице у всех данных из интернета будут уникальные id и в последующем применится update, если данные отличаются
                                                                * кроме того так не будет коллизий при еще одном обновлении, когда старые данные в acces не будут существовать
                                                                */
                                                               if (simpleCmd != null)
                                                               {
                                                                   simpleCmd.Parameters["@newid"].Value = lastId;
                                                                   simpleCmd.Parameters["@oldid"].Value = id;
                                                                   simpleCmd.ExecuteNonQuery();
                                                               }
                                                           }
                                                           else
                                                               generatedIds[id] = 1;
                                                       }
                                                       // Runs once per kept row; rows skipped by the key
                                                       // check never reach it.
                                                       cmd.ExecuteNonQuery();
                                                   }
                                           }
                                       }
                                       // The user file commits before binary.db, so if the second
                                       // commit fails, this table's rows stay in the user file
                                       // while the binary copies roll back.
                                       transaction.Commit();
                                       if (simpleTransaction != null)
                                           simpleTransaction.Commit();
                                   }
                                   finally
                                  {
                                      // Disposing the binary.db transaction without a commit rolls
                                      // it back, so an error in this table leaves binary.db
                                      // unchanged for it.
                                      if (simpleCmd!=null)
                                        simpleCmd.Dispose();
                                      if (simpleTransaction!=null)
                                         simpleTransaction.Dispose();
                                  }
                               }
                           }
                    }
                }
            }
            Debug.WriteLine("MoveData " + DateTime.Now);
        }
         
    /// <summary>
    /// Must run after MoveData has committed. The steps run in order: vacuum the user file, clear
    /// the password on binary.db, move it to "binary", vacuum it, then delete both Access source
    /// files.
    /// </summary>
    internal void Compact()
        {
            Debug.WriteLine("VACUUM user " + DateTime.Now);
            // команда компактности для sqlite базы
            using (var conn = GetUserSqliteConnection())
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Connection = conn;
                    // VACUUM rebuilds the file to reclaim free space; it runs on its own
                    // connection outside any transaction.
                    cmd.CommandText = "VACUUM;";
                    cmd.ExecuteNonQuery();
                }
            
            Debug.WriteLine("ChangePassword binary " + DateTime.Now);
            using (var conn = GetBinaryConnection())
                conn.ChangePassword("");
            // File.Move fails when the target exists, so an earlier "binary" is renamed to the
            // first free "binary (n)". Example: if "binary" and "binary (1)" exist, the old file
            // becomes "binary (2)".
            if (File.Exists(_binaryLitePath))
            {
                var newName = _binaryLitePath;
                var i = 1;
                do
                    newName = _binaryLitePath + " (" + (i++) + ")";
                while (File.Exists(newName));
                File.Move(_binaryLitePath, newName);
            }
            File.Move(_binaryDbPath, _binaryLitePath);
            Debug.WriteLine("VACUUM binary " + DateTime.Now);
            using (var conn = GetBinarySqliteConnection())
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = "VACUUM;";
                    cmd.ExecuteNonQuery();
                }
            Debug.WriteLine("Compact " + DateTime.Now);
            // The Access files are deleted only after both SQLite files are in place; an exception
            // earlier leaves them for another run.
            File.Delete(_userDbPath); // удаляем обработанные файлы
             File.Delete(_metaDbPath);
        }

        /// <summary>
        /// Writes the embedded template bytes as the "user" file. FileMode.Create truncates any
        /// file already there, so each run starts from the template's schema and rows.
        /// </summary>
        private void CreateDb()
        {
            var resource = MoveSqlite.Resource.user;
            using (Stream fileStream = new FileStream(_userLitePath, FileMode.Create))
            {
                fileStream.Write(resource, 0, resource.Length);
            }
        }
    }
}
