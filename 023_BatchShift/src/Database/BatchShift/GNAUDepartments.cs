/*
 * Applies a hard-coded set of department records, keyed by a region code and a district code, to
 * the GNAUDepartments table of a password-protected Jet database, and keeps the Organizations
 * table's code references in step. Execute stores the database path and runs UpdateData, which
 * opens the connection through ConnectionHelper.Open and prepares six parameterized commands on
 * one transaction. UpdateData first handles the _remove list, clearing organization references and
 * deleting matching department rows. It then goes through _renew, updating each existing row and
 * passing a changed Edrpou on to linked organizations, or inserting the row if it is absent.
 * Everything commits at once at the end; an exception that escapes before the commit leaves
 * nothing committed and reaches the caller as result code -1.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Threading;

namespace ExecutableUpdates
{
    /// <summary>
    /// Opens Jet database connections, retrying when the open fails, for example while the file is
    /// briefly locked by another process.
    /// </summary>
    public class ConnectionHelper
    {
        /// <summary>
        /// Returns an already opened connection, which the caller owns and must dispose. It makes
        /// up to eight attempts and rethrows the last failure.
        /// </summary>
        public static OleDbConnection Open(string dbPath)
        {
            // The path is checked once, before any retry. A missing file fails at once instead of
            // going through all eight attempts and their waits.
            if (!File.Exists(dbPath))
                throw new FileNotFoundException("Вказаний файл " + dbPath + " не існує.");

            const int attempts = 8;
            // The counter runs down from 7 to 0, so i is the number of attempts still left after
            // this one. The value 0 marks the final attempt.
            for (int i = attempts - 1; i >= 0; i--)
            {
                try
                {
                    // A new connection object is built on each attempt. The Jet 4.0 OLE DB
                    // provider opens the file given by dbPath with the database password in the
                    // connection string.
                    var conn = new OleDbConnection($"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={dbPath}; Jet OLEDB:Database Password=<DB_PASSWORD>");
                    conn.Open();
                    return conn;
                }
                catch (Exception)
                {
                    // On the last attempt the original exception is rethrown with its stack trace
                    // intact, so the caller sees the real cause of the final failure.
                    if (i == 0)
                        throw;
                    // The wait grows by 500 ms per failed attempt: 200, 700, 1200, 1700, 2200,
                    // 2700 and 3200 ms, about 13.9 seconds in all before the eighth and last try.
                    Thread.Sleep(200 + (attempts - 1 - i) * 500);
                }                
            }
            return null;
        }
    }

    /// <summary>
    /// Holds the region and district key of a department row to delete. The pair matches the C_REG
    /// and C_RAJ columns of GNAUDepartments.
    /// </summary>
    public class RemoveItem
    {
        public int C_RAJ;
        public int C_REG;
    }

    /// <summary>
    /// One department row as it is written to GNAUDepartments. C_REG and C_RAJ together form the
    /// lookup key, and the other properties are the values that get stored.
    /// </summary>
    public class DpiDepartment
    {
        /// <summary>
        /// Built from the two key codes, each padded to two digits. C_REG 5 and C_RAJ 3 give
        /// "0503", and C_REG 11 with C_RAJ 28 gives "1128". A code above 99 is not cut, so the
        /// result then has more than four characters.
        /// </summary>
        public string C_STI
        {
            get { return $"{C_REG:00}{C_RAJ:00}"; }
        }

        public string NAME_STI { get; set; }
        public int C_REG { get; set; }
        public int C_RAJ { get; set; }
        public string NAME_RAJ { get; set; }
        public int T_STI { get; set; }
        public string Edrpou { get; set; }
        public string Address { get; set; }
    }

    /// <summary>
    /// Runs the batch update. The two arrays below are the data to apply, and UpdateData holds all
    /// the database logic.
    /// </summary>
    public class Program
    {
        // Базы данных для обновления
        private string _userDbPath;

        // Справочник для удаления
        readonly RemoveItem[] _remove = new RemoveItem[0];

        // Справочник для обновления
        readonly DpiDepartment[] _renew = new[]
        {
            new DpiDepartment { C_REG = 5, C_RAJ = 3, NAME_STI = "БАХМУТСЬКА ОДПІ ГУ ДФС У ДОН.ОБЛ.(М.ГОРЛІВКА)", NAME_RAJ = "М.ГОРЛІВКА", T_STI = 6, Edrpou = "39884035", Address = "84500, М.БАХМУТ, ВУЛ.ВАСИЛЯ ПЕРШИНА, БУД. 8" },
            new DpiDepartment { C_REG = 5, C_RAJ = 29, NAME_STI = "ДОБРОПІЛЬСЬКА ОДПІ ГУ ДФС У ДОН О(ОЛЕКСАНДРІВСЬКЕ ВІД)", NAME_RAJ = "ОЛЕКСАНДРІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39884187", Address = "84000, СМТ.ОЛЕКСАНДРIВКА, ПЛ. ОЛЕКСАНДРА НЕВСЬКОГО, БУД. 3" },
            new DpiDepartment { C_REG = 5, C_RAJ = 5, NAME_STI = "КОСТЯНТИНІВСЬКА ОДПІ ГУ ДФС У ДОН.ОБЛ(ТОРЕЦЬКЕ ВІД-НЯ)", NAME_RAJ = "М.ТОРЕЦЬК", T_STI = 6, Edrpou = "39883581", Address = "85200, М.ТОРЕЦЬК, ВУЛ. МАЯКОВСЬКОГО, БУД. 2А" },
            new DpiDepartment { C_REG = 5, C_RAJ = 11, NAME_STI = "КОСТЯНТИНІВСЬКА ОДПІ ГУ ДФС У ДОН.ОБЛ.(М.ЄНАКІЄВО)", NAME_RAJ = "М.ЄНАКІЄВО", T_STI = 6, Edrpou = "39883581", Address = "85110, М.КОСТЯНТИНIВКА, ПР-Т ЛОМОНОСОВА, БУД. 125" },
            new DpiDepartment { C_REG = 5, C_RAJ = 6, NAME_STI = "ПОКРОВСЬКА ОДПІ (МИРНОГРАДСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "М.МИРНОГРАД", T_STI = 6, Edrpou = "39882614", Address = "85323, М.МИРНОГРАД, ВУЛ.ЦЕНТРАЛЬНА, БУД. 19" },
            new DpiDepartment { C_REG = 5, C_RAJ = 18, NAME_STI = "ПОКРОВСЬКА ОДПІ (М.МАКІЇВКА)", NAME_RAJ = "М.МАКІЇВКА", T_STI = 6, Edrpou = "39882614", Address = "85300, М.ПОКРОВСЬК, ВУЛ.ЄВРОПЕЙСЬКА, БУД. 1" },
            new DpiDepartment { C_REG = 5, C_RAJ = 21, NAME_STI = "ПОКРОВСЬКА ОДПІ (СЕЛИДІВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "М.СЕЛИДОВЕ", T_STI = 6, Edrpou = "39882614", Address = "85400, М.СЕЛИДОВЕ, ВУЛ.ГОГОЛЯ, БУД. 1" },
            new DpiDepartment { C_REG = 5, C_RAJ = 28, NAME_STI = "ПОКРОВСЬКА ОДПІ (ЯСИНУВАТСЬКО-АВДІЇВСЬКЕ ВІД-НЯ)", NAME_RAJ = "М.ЯСИНУВАТА", T_STI = 6, Edrpou = "39882614", Address = "85323, М.МИРНОГРАД, ВУЛ.ЦЕНТРАЛЬНА, БУД. 19" },
            new DpiDepartment { C_REG = 5, C_RAJ = 62, NAME_STI = "МАРІУПОЛЬСЬКА ОДПІ (ПІВНІЧНЕ ВІДДІЛЕННЯ)", NAME_RAJ = "ВОРОШИЛОВСЬКИЙ Р-Н М.ДОНЕЦЬК", T_STI = 6, Edrpou = "39883670", Address = "87549, М.МАРIУПОЛЬ, ВУЛ.КУЇНДЖI, БУД. 93" },
            new DpiDepartment { C_REG = 5, C_RAJ = 63, NAME_STI = "МАРІУПОЛЬСЬКА ОДПІ (КАЛІНІНСЬКИЙ Р-Н М.ДОНЕЦЬК)", NAME_RAJ = "КАЛІНІНСЬКИЙ Р-Н М.ДОНЕЦЬК", T_STI = 6, Edrpou = "39883670", Address = "87524, М.МАРIУПОЛЬ, ПР-Т МЕТАЛУРГIВ, БУД. 193" },
            new DpiDepartment { C_REG = 5, C_RAJ = 66, NAME_STI = "МАРІУПОЛЬСЬКА ОДПІ (КУЙБИШЕВСЬКИЙ Р-Н М.ДОНЕЦЬК)", NAME_RAJ = "КУЙБИШЕВСЬКИЙ Р-Н М.ДОНЕЦЬК", T_STI = 6, Edrpou = "39883670", Address = "87524, М.МАРIУПОЛЬ, ПР-Т МЕТАЛУРГIВ, БУД. 193" },
            new DpiDepartment { C_REG = 5, C_RAJ = 27, NAME_STI = "СЛОВ'ЯНСЬКА ОДПІ ГУ ДФС У ДОН.ОБЛ.(М.ШАХТАРСЬК)", NAME_RAJ = "М.ШАХТАРСЬК", T_STI = 6, Edrpou = "39883094", Address = "84100, М.СЛОВ'ЯНСЬК, ПЛ. СОБОРНА, БУД. 3" },
            new DpiDepartment { C_REG = 5, C_RAJ = 30, NAME_STI = "ВОЛНОВАСЬКА ОДПІ (АМВРОСІЇВСЬКИЙ Р-Н)", NAME_RAJ = "АМВРОСІЇВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39901702", Address = "85700, М.ВОЛНОВАХА, ВУЛ. МЕНДЕЛЄЄВА, БУД. 4" },
            new DpiDepartment { C_REG = 5, C_RAJ = 39, NAME_STI = "ВОЛНОВАСЬКА ОДПІ (НОВОАЗОВСЬКИЙ Р-Н)", NAME_RAJ = "НОВОАЗОВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39901702", Address = "85700, М.ВОЛНОВАХА, ВУЛ. МЕНДЕЛЄЄВА, БУД. 4" },
            new DpiDepartment { C_REG = 11, C_RAJ = 16, NAME_STI = "ОЛЕКСАНДРІЙСЬКА ОДПІ ГУ ДФС (ОЛЕКСАНДРІЙСЬКИЙ РАЙОН)", NAME_RAJ = "ОЛЕКСАНДРІЙСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "39481571", Address = "28000, М.ОЛЕКСАНДРIЯ, ВУЛ. СВЯТОМИКОЛАЇВСЬКА, 17" },
            new DpiDepartment { C_REG = 11, C_RAJ = 26, NAME_STI = "ОЛЕКСАНДРІЙСЬКА ОДПІ ГУ ДФС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ", NAME_RAJ = "М.ОЛЕКСАНДРІЯ", T_STI = 6, Edrpou = "39481571", Address = "28000, М.ОЛЕКСАНДРIЯ, ВУЛ. СВЯТОМИКОЛАЇВСЬКА, 17" },
            new DpiDepartment { C_REG = 11, C_RAJ = 28, NAME_STI = "ГУ ДФС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ", NAME_RAJ = "КІРОВОГРАДСЬКА ОБЛАСТЬ", T_STI = 1, Edrpou = "39393501", Address = "25006, М.КРОПИВНИЦЬКИЙ, ВУЛ. ВЕЛИКА ПЕРСПЕКТИВНА, 55" }
        };

        /// <summary>
        /// Returns 0 with a null exception on success. On any exception from opening, the SQL
        /// commands or the commit, it returns -1 together with that exception instead of throwing.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = userDbPath;
            try
            {
                UpdateData();
                return new Tuple<int, Exception>(0, null);
            }
            catch (Exception error)
            {
                return new Tuple<int, Exception>(-1, error);
            }
        }

        /// <summary>
        /// Each call opens a new connection to the path stored by Execute, so Execute must run
        /// first.
        /// </summary>
        private OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Runs the whole batch on one connection and one transaction. The commands are built once,
        /// and their parameter objects are reused with new values for every record.
        /// </summary>
        private void UpdateData()
        {
            // The using blocks are disposed in reverse order, so the transaction is disposed
            // before the connection. Disposing it without a commit rolls back everything done so
            // far.
            using (var userConn = GetUserConnection())
            using (var tr = userConn.BeginTransaction())
            using (var gnauSelectCommand = userConn.CreateCommand())
            using(var gnauDeleteCommand = userConn.CreateCommand())
            using (var orgRemoveCommand = userConn.CreateCommand())
            using (var orgUpdateCommand = userConn.CreateCommand())
            using (var gnauInsertCommand = userConn.CreateCommand())
            using (var gnauUpdateCommand = userConn.CreateCommand())
            {
                // Each command is bound to the open transaction. ADO.NET refuses to run a command
                // on a connection with a pending local transaction unless the command carries that
                // transaction.
                gnauSelectCommand.Transaction = tr;
                // OLE DB fills the question-mark placeholders by position, not by name. The
                // parameters must therefore be added in the same order as the placeholders: C_REG
                // first, then C_RAJ.
                gnauSelectCommand.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=? AND [C_RAJ]=?;";
                var s_c_reg = gnauSelectCommand.CreateParameter();
                s_c_reg.ParameterName = "C_REG";
                s_c_reg.SourceColumn = "C_REG";
                s_c_reg.DbType = DbType.Int32;
                var s_c_raj = gnauSelectCommand.CreateParameter();
                s_c_raj.ParameterName = "C_RAJ";
                s_c_raj.SourceColumn = "C_RAJ";
                s_c_raj.DbType = DbType.Int32;
                gnauSelectCommand.Parameters.AddRange(new[] { s_c_reg, s_c_raj });

                gnauDeleteCommand.Transaction = tr;
                gnauDeleteCommand.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=? AND [C_RAJ]=?;";
                var c_reg = gnauDeleteCommand.CreateParameter();
                c_reg.ParameterName = "C_REG";
                c_reg.SourceColumn = "C_REG";
                c_reg.DbType = DbType.Int32;
                var c_raj = gnauDeleteCommand.CreateParameter();
                c_raj.ParameterName = "C_RAJ";
                c_raj.SourceColumn = "C_RAJ";
                c_raj.DbType = DbType.Int32;
                gnauDeleteCommand.Parameters.AddRange(new[] { c_reg, c_raj });

                orgRemoveCommand.Transaction = tr;
                // Detaches organizations from a department being removed by clearing both their
                // inspection link and their stored code, matched on the department's Edrpou value.
                orgRemoveCommand.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=?;";
                var orgRemoveEdrpouCode = orgRemoveCommand.CreateParameter();
                orgRemoveEdrpouCode.ParameterName = "GnauEdrpou";
                orgRemoveEdrpouCode.SourceColumn = "GnauEdrpou";
                orgRemoveEdrpouCode.DbType = DbType.String;
                orgRemoveEdrpouCode.Size = 10;
                orgRemoveCommand.Parameters.AddRange(new[] { orgRemoveEdrpouCode });

                orgUpdateCommand.Transaction = tr;
                // Writes a new code into organizations whose InspectionId equals the department
                // row's ID. This keeps the copied code in step when a department's Edrpou changes.
                orgUpdateCommand.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=? WHERE [InspectionId]=?;";
                var gnauEdrpou = orgUpdateCommand.CreateParameter();
                gnauEdrpou.ParameterName = "GnauEdrpou";
                gnauEdrpou.SourceColumn = "GnauEdrpou";
                gnauEdrpou.DbType = DbType.String;
                gnauEdrpou.Size = 10;
                var gnauId = orgUpdateCommand.CreateParameter();
                gnauId.ParameterName = "InspectionId";
                gnauId.SourceColumn = "InspectionId";
                gnauId.DbType = DbType.Int64;
                orgUpdateCommand.Parameters.AddRange(new[] { gnauEdrpou, gnauId });

                gnauInsertCommand.Transaction = tr;
                // The eight parameters below are added in the same order as the column list,
                // because OLE DB binds them by position.
                gnauInsertCommand.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (?,?,?,?,?,?,?,?);";
                var i_c_reg = gnauInsertCommand.CreateParameter();
                i_c_reg.ParameterName = "C_REG";
                i_c_reg.SourceColumn = "C_REG";
                i_c_reg.DbType = DbType.Int32;
                var i_c_raj = gnauInsertCommand.CreateParameter();
                i_c_raj.ParameterName = "C_RAJ";
                i_c_raj.SourceColumn = "C_RAJ";
                i_c_raj.DbType = DbType.Int32;
                var i_t_sti = gnauInsertCommand.CreateParameter();
                i_t_sti.ParameterName = "T_STI";
                i_t_sti.SourceColumn = "T_STI";
                i_t_sti.DbType = DbType.Int32;
                var i_c_sti = gnauInsertCommand.CreateParameter();
                i_c_sti.ParameterName = "C_STI";
                i_c_sti.SourceColumn = "C_STI";
                i_c_sti.DbType = DbType.String;
                i_c_sti.Size = 10;
                var i_name_sti = gnauInsertCommand.CreateParameter();
                i_name_sti.ParameterName = "NAME_STI";
                i_name_sti.SourceColumn = "NAME_STI";
                i_name_sti.DbType = DbType.String;
                i_name_sti.Size = 250;
                var i_name_raj = gnauInsertCommand.CreateParameter();
                i_name_raj.ParameterName = "NAME_RAJ";
                i_name_raj.SourceColumn = "NAME_RAJ";
                i_name_raj.DbType = DbType.String;
                i_name_raj.Size = 250;
                var i_edrpou = gnauInsertCommand.CreateParameter();
                i_edrpou.ParameterName = "Edrpou";
                i_edrpou.SourceColumn = "Edrpou";
                i_edrpou.DbType = DbType.String;
                i_edrpou.Size = 10;
                var i_address = gnauInsertCommand.CreateParameter();
                i_address.ParameterName = "Address";
                i_address.SourceColumn = "Address";
                i_address.DbType = DbType.String;
                i_address.Size = 250;
                gnauInsertCommand.Parameters.AddRange(new[] { i_c_reg, i_c_raj, i_t_sti, i_c_sti, i_name_sti, i_name_raj, i_edrpou, i_address });

                gnauUpdateCommand.Transaction = tr;
                // The SET columns come before the WHERE key here, so the parameter list below puts
                // C_REG and C_RAJ last to match that order.
                gnauUpdateCommand.CommandText = "UPDATE [GNAUDepartments] SET [T_STI]=?, [C_STI]=?, [NAME_STI]=?, [NAME_RAJ]=?, [Edrpou]=?, [Address]=? WHERE [C_REG]=? AND [C_RAJ]=?;";
                var u_c_reg = gnauUpdateCommand.CreateParameter();
                u_c_reg.ParameterName = "C_REG";
                u_c_reg.SourceColumn = "C_REG";
                u_c_reg.DbType = DbType.Int32;
                var u_c_raj = gnauUpdateCommand.CreateParameter();
                u_c_raj.ParameterName = "C_RAJ";
                u_c_raj.SourceColumn = "C_RAJ";
                u_c_raj.DbType = DbType.Int32;
                var u_t_sti = gnauUpdateCommand.CreateParameter();
                u_t_sti.ParameterName = "T_STI";
                u_t_sti.SourceColumn = "T_STI";
                u_t_sti.DbType = DbType.Int32;
                var u_c_sti = gnauUpdateCommand.CreateParameter();
                u_c_sti.ParameterName = "C_STI";
                u_c_sti.SourceColumn = "C_STI";
                u_c_sti.DbType = DbType.String;
                u_c_sti.Size = 10;
                var u_name_sti = gnauUpdateCommand.CreateParameter();
                u_name_sti.ParameterName = "NAME_STI";
                u_name_sti.SourceColumn = "NAME_STI";
                u_name_sti.DbType = DbType.String;
                u_name_sti.Size = 250;
                var u_name_raj = gnauUpdateCommand.CreateParameter();
                u_name_raj.ParameterName = "NAME_RAJ";
                u_name_raj.SourceColumn = "NAME_RAJ";
                u_name_raj.DbType = DbType.String;
                u_name_raj.Size = 250;
                var u_edrpou = gnauUpdateCommand.CreateParameter();
                u_edrpou.ParameterName = "Edrpou";
                u_edrpou.SourceColumn = "Edrpou";
                u_edrpou.DbType = DbType.String;
                u_edrpou.Size = 10;
                var u_address = gnauUpdateCommand.CreateParameter();
                u_address.ParameterName = "Address";
                u_address.SourceColumn = "Address";
                u_address.DbType = DbType.String;
                u_address.Size = 250;
                // This order differs from the order in which the parameters were declared. It must
                // follow the placeholders in the SQL text, or the values would land in the wrong
                // columns.
                gnauUpdateCommand.Parameters.AddRange(new[]
                {
                    u_t_sti, u_c_sti, u_name_sti, u_name_raj, u_edrpou, u_address, u_c_reg, u_c_raj
                });

                // With _remove declared as an empty array, this loop currently runs zero times.
                // Null entries are skipped.
                foreach (var dep in _remove)
                {
                    if (dep != null)
                    {
                        s_c_reg.Value = dep.C_REG;
                        s_c_raj.Value = dep.C_RAJ;
                        string gnau_edrpou = null;
                        // Only the first matching row is read. The using block closes the reader
                        // before the next command runs on the same connection.
                        using (var reader = gnauSelectCommand.ExecuteReader())
                        {
                            if (reader != null && reader.Read())
                            {
                                // A DBNull Edrpou turns into an empty string, and the check below
                                // then treats that row like a missing one.
                                gnau_edrpou = Convert.ToString(reader["Edrpou"]);
                            }
                        }

                        // Both the organization clean-up and the delete happen only when a row
                        // with a non-empty code was found. Each statement has its own catch, so a
                        // failure in one is ignored and does not stop the other or the rest of the
                        // batch.
                        if (!string.IsNullOrEmpty(gnau_edrpou))
                        {
                            try
                            {
                                orgRemoveEdrpouCode.Value = gnau_edrpou;
                                orgRemoveCommand.ExecuteNonQuery();
                            } catch(Exception) { }

                            try
                            {
                                c_reg.Value = dep.C_REG;
                                c_raj.Value = dep.C_RAJ;
                                gnauDeleteCommand.ExecuteNonQuery();
                            }
                            catch (Exception) { }
                        }
                    }
                }

                // For each record, the code looks up the key, then either updates the existing row
                // or inserts a new one.
                foreach (var dep in _renew)
                {
                    if (dep != null)
                    {
                        s_c_reg.Value = dep.C_REG;
                        s_c_raj.Value = dep.C_RAJ;
                        string gnau_edrpou = null;
                        long id = 0;
                        using (var reader = gnauSelectCommand.ExecuteReader())
                        {
                            // If no reader comes back, the record is skipped and the loop moves on
                            // to the next one.
                            if (reader == null)
                                continue;
                            if (reader.Read())
                            {
                                // ID is read from the same row and later used to match
                                // organizations by InspectionId. Convert.ToInt64 throws if ID is
                                // DBNull, and that exception ends the whole batch without a
                                // commit.
                                gnau_edrpou = Convert.ToString(reader["Edrpou"]);
                                id = Convert.ToInt64(reader["ID"]);
                            }
                        }

                        // The test is for null, not for empty. A row with a DBNull Edrpou becomes
                        // "" and still takes the update path. Only a missing row leads to the
                        // insert.
                        if (gnau_edrpou != null)
                        {
                            // The ordinal comparison is exact and case-sensitive. For example, if
                            // the stored code for C_REG 5, C_RAJ 3 is not exactly "39884035", the
                            // linked organizations get the new code before the department row
                            // itself is rewritten.
                            if (string.CompareOrdinal(dep.Edrpou, gnau_edrpou) != 0)
                            {
                                try
                                {
                                    gnauEdrpou.Value = dep.Edrpou;
                                    gnauId.Value = id;
                                    orgUpdateCommand.ExecuteNonQuery();
                                }
                                catch (Exception) { }
                            }

                            // Every non-key column is overwritten from the record, even when the
                            // values are unchanged. Any error here is caught and ignored, and the
                            // batch goes on.
                            try
                            {
                                u_c_sti.Value = dep.C_STI;
                                u_name_sti.Value = dep.NAME_STI;
                                u_c_reg.Value = dep.C_REG;
                                u_c_raj.Value = dep.C_RAJ;
                                u_name_raj.Value = dep.NAME_RAJ;
                                u_t_sti.Value = dep.T_STI;
                                u_edrpou.Value = dep.Edrpou;
                                u_address.Value = dep.Address;
                                gnauUpdateCommand.ExecuteNonQuery();
                            }
                            catch (Exception) { }
                        }
                        else
                        {
                            // The insert runs only for keys that had no row. C_STI is computed
                            // from the key, so a new row gets, for example, "0529" for C_REG 5,
                            // C_RAJ 29.
                            try
                            {
                                i_c_sti.Value = dep.C_STI;
                                i_name_sti.Value = dep.NAME_STI;
                                i_c_reg.Value = dep.C_REG;
                                i_c_raj.Value = dep.C_RAJ;
                                i_name_raj.Value = dep.NAME_RAJ;
                                i_t_sti.Value = dep.T_STI;
                                i_edrpou.Value = dep.Edrpou;
                                i_address.Value = dep.Address;
                                gnauInsertCommand.ExecuteNonQuery();
                            }
                            catch (Exception) { }
                        }
                    }
                }

                // This is the only commit. Changes from all records become visible together, and
                // any exception that escapes before this point leaves the database as it was.
                tr.Commit();
            }
        }
    }
}
