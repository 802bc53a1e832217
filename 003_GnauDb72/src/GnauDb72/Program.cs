/*
 * Applies a fixed list of department records to the GNAUDepartments table of a Jet database and
 * keeps the Organizations table's links to those records in step. Program.Execute stores the
 * database path and runs UpdateData, turning any exception that escapes into a (-1, error) result
 * and success into (0, null). UpdateData gets its connection from ConnectionHelper.Open, which
 * retries with growing pauses, then runs every statement inside one transaction that is committed
 * only after both passes finish. The first pass deletes departments listed in _remove and detaches
 * organizations pointing at them; the second pass updates or inserts each entry of _renew, matched
 * by the C_REG and C_RAJ pair.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ExecutableUpdates
{
    /// <summary>
    /// Static helper with no state; Program calls it once per UpdateData run to obtain a connection
    /// that is already open.
    /// </summary>
    public class ConnectionHelper
    {
        /// <summary>
        /// Returns an open connection to the database file at dbPath, making at most eight
        /// attempts; each failed attempt except the last waits before the next one. The caller owns
        /// the returned connection and must dispose it, as UpdateData does with its using block.
        /// </summary>
        public static OleDbConnection Open(string dbPath)
        {
            // The file check runs once, before any attempt, so a missing file fails at once with
            // FileNotFoundException rather than after all the retries and waits; the Ukrainian
            // message says that the given file does not exist and includes the path.
            if (!System.IO.File.Exists(dbPath))
            {
                throw new System.IO.FileNotFoundException(
                    "Вказаний файл " + dbPath + " не існує.");
            }
            // Counter is the number of attempts left after the current one; going from 7 down to 0
            // gives at most eight attempts.
            for (int counter = 7; counter >= 0; counter--)
            {
                try
                {
                    // The connection string is joined from three pieces: the Jet 4.0 OLE DB
                    // provider, the data source and a Jet database password setting.
                    const string provider = "Provider=Microsoft.Jet.OLEDB.4.0;";
                    const string jet = "Jet OLEDB:Database Password=DATABASE_PASSWORD";
                    // The data source piece ends with "; " so the key appended after it starts a
                    // new pair; the provider piece already ends with its own semicolon.
                    string source = "Data Source=" + dbPath + "; ";
                    string connectionString = provider + source + jet;
                    // A new connection object is built on every attempt, so each retry starts from
                    // a fresh object instead of one whose Open failed.
                    var connection = new OleDbConnection(connectionString);
                    // Any exception raised while building the connection or inside Open lands in
                    // the catch block below.
                    connection.Open();
                    // On success the method leaves here at once; no further attempts or waits
                    // happen.
                    return connection;
                }
                catch (Exception)
                {
                    // Any exception type triggers a retry. On the last attempt (counter 0) the
                    // original exception is rethrown with its stack trace kept; otherwise the
                    // thread sleeps 200 + (7 - counter) * 500 ms: 200 ms after the first failure,
                    // then 700, 1200 and so on up to 3200 ms after the seventh, about 11.9 seconds
                    // of waiting in all before the eighth failure is thrown.
                    if (counter == 0)
                        throw;
                    else
                        System.Threading.Thread.Sleep(200 + (7 - counter) * 500);
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Key of a department to delete: the C_REG and C_RAJ pair that UpdateData matches against
    /// GNAUDepartments rows.
    /// </summary>
    public class RemoveItem
    {
        public int C_RAJ;
        public int C_REG;
    }

    /// <summary>
    /// One department record as written to GNAUDepartments; C_REG and C_RAJ together form the key
    /// UpdateData uses to find an existing row, and the other properties are the values inserted or
    /// updated.
    /// </summary>
    public class DpiDepartment
    {
        /// <summary>
        /// Computed on every read, not stored: each code is formatted as at least two digits and
        /// the two are joined, so C_REG 4 with C_RAJ 16 gives "0416" and C_REG 11 with C_RAJ 70
        /// gives "1170". A code above 99 yields three digits, making the result longer than four
        /// characters.
        /// </summary>
        public string C_STI
        {
            get { return string.Format("{0:00}{1:00}", C_REG, C_RAJ); }
        }

        public string NAME_STI { get; set; }

        /// <summary>
        /// Part of the lookup key and the first half of C_STI.
        /// </summary>
        public int C_REG { get; set; }

        /// <summary>
        /// Part of the lookup key and the second half of C_STI.
        /// </summary>
        public int C_RAJ { get; set; }

        public string NAME_RAJ { get; set; }

        public int T_STI { get; set; }

        /// <summary>
        /// Compared ordinally with the stored Edrpou in the update pass; a difference triggers
        /// rewriting GnauEdrpou on the organizations linked to that department.
        /// </summary>
        public string Edrpou { get; set; }

        public string Address { get; set; }
    }

    /// <summary>
    /// Holds the fixed removal and renewal lists and the database path set by Execute; UpdateData
    /// reads all three. Execute must run before UpdateData, since the path is assigned only there.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Keys to delete in the first pass of UpdateData. The array is empty, so that pass runs
        /// zero times; adding RemoveItem entries activates it.
        /// </summary>
        private readonly RemoveItem[] _remove = new RemoveItem[0];

        /// <summary>
        /// Departments written in the second pass, processed in array order: 24 entries, each with
        /// a distinct C_REG and C_RAJ pair, so no entry overwrites another within one run. Several
        /// entries share one Edrpou value; the organization links are rewritten per department ID,
        /// not per Edrpou.
        /// </summary>
        private readonly DpiDepartment[] _renew = new[]
            {
                new DpiDepartment
                    {
                        // For this entry C_STI evaluates to "0401"; the pair 4 and 1 decides
                        // whether the row is updated or inserted.
                        C_REG = 4,
                        C_RAJ = 1,
                        NAME_STI = "КАМ'ЯНСЬКА ОДПІ (ВІЛЬНОГІРСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "М.ВІЛЬНОГІРСЬК",
                        T_STI = 6,
                        Edrpou = "39522811",
                        Address = "51700, М.ВIЛЬНОГIРСЬК, Б-Р МИРУ, 15"
                    },
                new DpiDepartment
                    {
                        C_REG = 4,
                        C_RAJ = 3,
                        NAME_STI = "КАМ'ЯНСЬКА ОДПІ ГУ ДФС У ДНІПРОПЕТРОВСЬКІЙ ОБЛ.",
                        NAME_RAJ = "М.КАМ'ЯНСЬКЕ",
                        T_STI = 6,
                        Edrpou = "39522811",
                        Address = "51931, М.КАМ'ЯНСЬКЕ ВУЛ. МЕДИЧНА, 9"
                    },
                new DpiDepartment
                    {
                        C_REG = 4,
                        C_RAJ = 4,
                        NAME_STI = "КАМ'ЯНСЬКА ОДПІ (ЖОВТОВОДСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "М.ЖОВТІ ВОДИ",
                        T_STI = 6,
                        Edrpou = "39522811",
                        Address = "52200, М.ЖОВТI ВОДИ, ВУЛ. ПЕРШОТРАВНЕВА, 24А"
                    },
                new DpiDepartment
                    {
                        C_REG = 4,
                        C_RAJ = 16,
                        NAME_STI = "КАМ'ЯНСЬКА ОДПІ (ВЕРХНЬОДНІПРОВСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "ВЕРХНЬОДНІПРОВСЬКИЙ Р-Н",
                        T_STI = 6,
                        Edrpou = "39522811",
                        Address = "51600, М.ВЕРХНЬОДНIПРОВСЬК, ПЛ. ОЛЕКСАНДРА ПОЛЯ, 2"
                    },
                new DpiDepartment
                    {
                        C_REG = 4,
                        C_RAJ = 19,
                        NAME_STI = "КАМ'ЯНСЬКА ОДПІ (КРИНИЧАНСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "КРИНИЧАНСЬКИЙ Р-Н",
                        T_STI = 6,
                        Edrpou = "39522811",
                        Address = "52300, СМТ.КРИНИЧКИ, ВУЛ. НАГIРНА, 2"
                    },
                new DpiDepartment
                    {
                        C_REG = 4,
                        C_RAJ = 26,
                        NAME_STI = "КАМ'ЯНСЬКА ОДПІ (ПЕТРИКІВСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "ПЕТРИКІВСЬКИЙ РАЙОН/СМТ ПЕТРИКІВКА",
                        T_STI = 6,
                        Edrpou = "39522811",
                        Address = "51800, СМТ.ПЕТРИКIВКА, ВУЛ. ПЕТРА КАЛНИШЕВСЬКОГО, 38"
                    },
                new DpiDepartment
                    {
                        C_REG = 4,
                        C_RAJ = 28,
                        NAME_STI = "КАМ'ЯНСЬКА ОДПІ (П'ЯТИХАТСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "П'ЯТИХАТСЬКИЙ Р-Н",
                        T_STI = 6,
                        Edrpou = "39522811",
                        Address = "52100, М.П'ЯТИХАТКИ, ВУЛ. ШЕВЧЕНКА, 116"
                    },
                new DpiDepartment
                    {
                        C_REG = 4,
                        C_RAJ = 33,
                        NAME_STI = "КАМ'ЯНСЬКА ОДПІ (ЦАРИЧАНСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "ЦАРИЧАНСЬКИЙ РАЙОН/СМТ ЦАРИЧАНКА",
                        T_STI = 6,
                        Edrpou = "39522811",
                        Address = "51000, СМТ.ЦАРИЧАНКА, ВУЛ. 14-Ї ГВ.ДИВIЗIЇ, 8"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 2,
                        NAME_STI = "ГОЛОВАНІВСЬКА ОДПІ ГУ ДФС (ВІЛЬШАНСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "ВІЛЬШАНСЬКИЙ РАЙОН",
                        T_STI = 6,
                        Edrpou = "38857943",
                        Address = "26600, СМТ.ВIЛЬШАНКА, ВУЛ. ЦЕНТРАЛЬНА, 40"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 20,
                        NAME_STI = "ГОЛОВАНІВСЬКА ОДПІ ГУ ДФС (БЛАГОВІЩЕНСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "БЛАГОВІЩЕНСЬКИЙ РАЙОН",
                        T_STI = 6,
                        Edrpou = "38857943",
                        Address = "26400, М.БЛАГОВIЩЕНСЬКЕ, ВУЛ. ГЕРОЇВ УКРАЇНИ, 48Ж"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 1,
                        NAME_STI = "НОВОУКРАЇНСЬКА ОДПІ ГУ ДФС  (БОБРИНЕЦЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "БОБРИНЕЦЬКИЙ РАЙОН",
                        T_STI = 6,
                        Edrpou = "39483008",
                        Address = "27200, М.БОБРИНЕЦЬ, ВУЛ. СОБОРНА, 187А"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 9,
                        NAME_STI = "НОВОУКРАЇНСЬКА ОДПІ ГУ ДФС (КОМПАНІЇВСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "КОМПАНІЇВСЬКИЙ РАЙОН",
                        T_STI = 6,
                        Edrpou = "39483008",
                        Address = "28400, СМТ.КОМПАНIЇВКА, ВУЛ. ПЕРЕМОГИ, 103А"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 10,
                        NAME_STI = "НОВОУКРАЇНСЬКА ОДПІ ГУ ДФС (МАЛОВИСКІВСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "МАЛОВИСКІВСЬКИЙ РАЙОН",
                        T_STI = 6,
                        Edrpou = "39483008",
                        Address = "26200, М.МАЛА ВИСКА, ВУЛ. СПОРТИВНА, 8"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 13,
                        NAME_STI = "НОВОУКРАЇНСЬКА  ОДПІ ГУ ДФС (НОВОМИРГОРОДСЬКЕ ВІД-НЯ)",
                        NAME_RAJ = "НОВОМИРГОРОДСЬКИЙ РАЙОН",
                        T_STI = 6,
                        Edrpou = "39483008",
                        Address = "26000, СМТ.НОВОМИРГОРОД, ВУЛ. СОБОРНОСТI, 91"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 14,
                        NAME_STI = "НОВОУКРАЇНСЬКА  ОДПІ ГУ ДФС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                        NAME_RAJ = "НОВОУКРАЇНСЬКИЙ РАЙОН",
                        T_STI = 6,
                        Edrpou = "39483008",
                        Address = "27100, М.НОВОУКРАЇНКА, ВУЛ. СОБОРНА, 52/1"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 6,
                        NAME_STI = "КРОПИВНИЦЬКА ОДПІ ГУ ДФС (ДОЛИНСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "ДОЛИНСЬКИЙ РАЙОН",
                        T_STI = 6,
                        Edrpou = "39484073",
                        Address = "28500, М.ДОЛИНСЬКА, ВУЛ. СОБОРНОСТI УКРАЇНИ, 60"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 8,
                        NAME_STI = "КРОПИВНИЦЬКА ОДПІ ГУ ДФС (КІРОВОГРАДСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "КІРОВОГРАДСЬКИЙ РАЙОН",
                        T_STI = 6,
                        Edrpou = "39484073",
                        Address = "25009, М.КРОПИВНИЦЬКИЙ, ВУЛ. ГЛIНКИ, 2"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 11,
                        NAME_STI = "КРОПИВНИЦЬКА ОДПІ ГУ ДФС (НОВГОРОДКІВСЬКЕ ВІДДІЛЕННЯ",
                        NAME_RAJ = "НОВГОРОДКІВСЬКИЙ РАЙОН",
                        T_STI = 6,
                        Edrpou = "39484073",
                        Address = "28200, СМТ.НОВГОРОДКА, ВУЛ. КРИВОРIЗЬКА, 10"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 23,
                        NAME_STI = "КРОПИВНИЦЬКА ОДПІ ГУ ДФС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                        NAME_RAJ = "М.КРОПИВНИЦЬКИЙ",
                        T_STI = 6,
                        Edrpou = "39484073",
                        Address = "25009, М.КРОПИВНИЦЬКИЙ, ВУЛ. ГЛIНКИ, 2"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 15,
                        NAME_STI = "ОЛЕКСАНДРІЙСЬКА ОДПІ ГУ ДФС (ОЛЕКСАНДРІВСЬКЕ ВІДДІЛЕНН",
                        NAME_RAJ = "ОЛЕКСАНДРІВСЬКИЙ РАЙОН",
                        T_STI = 6,
                        Edrpou = "39481571",
                        Address = "27300, СМТ.ОЛЕКСАНДРIВКА, ВУЛ. НЕЗАЛЕЖНОСТI УКРАЇНИ, 63"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 18,
                        NAME_STI = "ОЛЕКСАНДРІЙСЬКА ОДПІ ГУ ДФС (ПЕТРІВСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "ПЕТРІВСЬКИЙ РАЙОН",
                        T_STI = 6,
                        Edrpou = "39481571",
                        Address = "28300, СМТ.ПЕТРОВЕ, ВУЛ. ЦЕНТРАЛЬНА, 41"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 19,
                        NAME_STI = "ОЛЕКСАНДРІЙСЬКА ОДПІ ГУ ДФС (СВІТЛОВОДСЬКИЙ РАЙОН)",
                        NAME_RAJ = "СВІТЛОВОДСЬКИЙ РАЙОН",
                        T_STI = 6,
                        Edrpou = "39481571",
                        Address = "27501, М.СВIТЛОВОДСЬК, ВУЛ. ГЕРОЇВ УКРАЇНИ, 14"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 27,
                        NAME_STI = "ОЛЕКСАНДРІЙСЬКА ОДПІ ГУ ДФС (СВІТЛОВОДСЬКЕ ВІДДІЛЕННЯ)",
                        NAME_RAJ = "М.СВІТЛОВОДСЬК",
                        T_STI = 6,
                        Edrpou = "39481571",
                        Address = "27501, М.СВIТЛОВОДСЬК, ВУЛ. ГЕРОЇВ УКРАЇНИ, 14"
                    },
                new DpiDepartment
                    {
                        C_REG = 11,
                        C_RAJ = 70,
                        NAME_STI = "КІРОВОГРАДСЬКА МИТНИЦЯ ДФС",
                        NAME_RAJ = "М.КРОПИВНИЦЬКИЙ",
                        T_STI = 14,
                        Edrpou = "39640963",
                        Address = "25006, М.КРОПИВНИЦЬКИЙ, ВУЛ. КАВАЛЕРIЙСЬКА, 15"
                    }
            };

        /// <summary>
        /// Returns (0, null) when UpdateData finishes, and (-1, exception) when anything escapes
        /// it, such as a missing file, a connection failure after all retries, a failed select or a
        /// failed commit.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            // Must be assigned before UpdateData runs, because GetUserConnection opens the file
            // named by this field.
            _userDbPath = userDbPath;
            try
            {
                UpdateData();
            }
            catch (Exception error)
            {
                // The exception is returned rather than thrown, so callers must inspect the tuple;
                // by this point the using blocks in UpdateData have already disposed the
                // transaction and the connection.
                return new Tuple<int, Exception>(-1, error);
            }
            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Path of the database file; null until Execute assigns it.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// Opens a new connection on each call through ConnectionHelper.Open, including its file
        /// check and retry waits.
        /// </summary>
        private OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Runs both passes on one connection and one transaction. Failures of individual write
        /// statements inside the loops are caught and ignored one statement at a time, so one bad
        /// row does not stop the rest; exceptions from opening, from the select readers or from the
        /// commit are not caught here and reach Execute.
        /// </summary>
        private void UpdateData()
        {
            // The connection is disposed when this block exits, whether after the commit or
            // through an exception.
            using (OleDbConnection connection = GetUserConnection())
            {
                // All six commands join this transaction; if an exception leaves the block before
                // Commit, disposing the uncommitted transaction rolls back every change made in
                // both passes.
                using (OleDbTransaction transaction = connection.BeginTransaction())
                {
                    // Six parameterized commands are built once and re-run for every item by
                    // assigning new parameter values.
                    using (OleDbCommand selectCommand = connection.CreateCommand())
                    using (OleDbCommand removeCommand = connection.CreateCommand())
                    using (OleDbCommand removeEdrpouCommand = connection.CreateCommand())
                    using (OleDbCommand prepareEdrpouCommand = connection.CreateCommand())
                    using (OleDbCommand insertCommand = connection.CreateCommand())
                    using (OleDbCommand updateCommand = connection.CreateCommand())
                    {
                        // OLE DB binds '?' placeholders by position, not by ParameterName, so
                        // parameters must be added in the order the placeholders appear in the SQL
                        // text.
                        selectCommand.Transaction = transaction;
                        selectCommand.CommandText =
                            "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=? AND [C_RAJ]=?;";
                        var selectCommandParameterC_REG = selectCommand.CreateParameter();
                        selectCommandParameterC_REG.ParameterName = "C_REG";
                        selectCommandParameterC_REG.SourceColumn = "C_REG";
                        selectCommandParameterC_REG.DbType = DbType.Int32;
                        var selectCommandParameterC_RAJ = selectCommand.CreateParameter();
                        selectCommandParameterC_RAJ.ParameterName = "C_RAJ";
                        selectCommandParameterC_RAJ.SourceColumn = "C_RAJ";
                        selectCommandParameterC_RAJ.DbType = DbType.Int32;
                        selectCommand.Parameters.AddRange(
                            new[] {selectCommandParameterC_REG, selectCommandParameterC_RAJ});
                        // Deletes the department row matching the key; the parameters follow the
                        // same order as the select.
                        removeCommand.Transaction = transaction;
                        removeCommand.CommandText =
                            "DELETE FROM [GNAUDepartments] WHERE [C_REG]=? AND [C_RAJ]=?;";
                        var removeCommandParameterC_REG = removeCommand.CreateParameter();
                        removeCommandParameterC_REG.ParameterName = "C_REG";
                        removeCommandParameterC_REG.SourceColumn = "C_REG";
                        removeCommandParameterC_REG.DbType = DbType.Int32;
                        var removeCommandParameterC_RAJ = removeCommand.CreateParameter();
                        removeCommandParameterC_RAJ.ParameterName = "C_RAJ";
                        removeCommandParameterC_RAJ.SourceColumn = "C_RAJ";
                        removeCommandParameterC_RAJ.DbType = DbType.Int32;
                        removeCommand.Parameters.AddRange(
                            new[] {removeCommandParameterC_REG, removeCommandParameterC_RAJ});
                        // Detaches every organization whose GnauEdrpou equals the given value by
                        // setting both InspectionId and GnauEdrpou to NULL; because it matches on
                        // the Edrpou value, it also clears organizations linked to another
                        // department that shares that value.
                        removeEdrpouCommand.Transaction = transaction;
                        removeEdrpouCommand.CommandText =
                            "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=?;";
                        var removeEdrpouCommandParameterEdrpou = removeEdrpouCommand.CreateParameter();
                        removeEdrpouCommandParameterEdrpou.ParameterName = "GnauEdrpou";
                        removeEdrpouCommandParameterEdrpou.SourceColumn = "GnauEdrpou";
                        removeEdrpouCommandParameterEdrpou.DbType = DbType.String;
                        // Declares a parameter length of 10, the same length used for the other
                        // Edrpou and C_STI parameters below.
                        removeEdrpouCommandParameterEdrpou.Size = 10;
                        removeEdrpouCommand.Parameters.AddRange(
                            new[] {removeEdrpouCommandParameterEdrpou});
                        // Writes a new GnauEdrpou into every organization whose InspectionId
                        // equals a department's ID; the first '?' takes the Edrpou and the second
                        // the ID, matching the AddRange order below.
                        prepareEdrpouCommand.Transaction = transaction;
                        prepareEdrpouCommand.CommandText =
                            "UPDATE [Organizations] SET [GnauEdrpou]=? WHERE [InspectionId]=?;";
                        var prepareEdrpouCommandParameterEdrpou = prepareEdrpouCommand.CreateParameter();
                        prepareEdrpouCommandParameterEdrpou.ParameterName = "GnauEdrpou";
                        prepareEdrpouCommandParameterEdrpou.SourceColumn = "GnauEdrpou";
                        prepareEdrpouCommandParameterEdrpou.DbType = DbType.String;
                        prepareEdrpouCommandParameterEdrpou.Size = 10;
                        var prepareEdrpouCommandParameterId = prepareEdrpouCommand.CreateParameter();
                        prepareEdrpouCommandParameterId.ParameterName = "InspectionId";
                        prepareEdrpouCommandParameterId.SourceColumn = "InspectionId";
                        // Int64 matches the long read from the ID column in the update pass.
                        prepareEdrpouCommandParameterId.DbType = DbType.Int64;
                        prepareEdrpouCommand.Parameters.AddRange(
                            new[]
                                {
                                    prepareEdrpouCommandParameterEdrpou, prepareEdrpouCommandParameterId
                                });
                        // The column list and the AddRange order below both run C_REG, C_RAJ,
                        // T_STI, C_STI, NAME_STI, NAME_RAJ, Edrpou, Address; changing one without
                        // the other would put values into the wrong columns.
                        insertCommand.Transaction = transaction;
                        insertCommand.CommandText =
                            "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (?,?,?,?,?,?,?,?);";
                        var insertCommandParameterC_REG = insertCommand.CreateParameter();
                        insertCommandParameterC_REG.ParameterName = "C_REG";
                        insertCommandParameterC_REG.SourceColumn = "C_REG";
                        insertCommandParameterC_REG.DbType = DbType.Int32;
                        var insertCommandParameterC_RAJ = insertCommand.CreateParameter();
                        insertCommandParameterC_RAJ.ParameterName = "C_RAJ";
                        insertCommandParameterC_RAJ.SourceColumn = "C_RAJ";
                        insertCommandParameterC_RAJ.DbType = DbType.Int32;
                        var insertCommandParameterT_STI = insertCommand.CreateParameter();
                        insertCommandParameterT_STI.ParameterName = "T_STI";
                        insertCommandParameterT_STI.SourceColumn = "T_STI";
                        insertCommandParameterT_STI.DbType = DbType.Int32;
                        var insertCommandParameterC_STI = insertCommand.CreateParameter();
                        insertCommandParameterC_STI.ParameterName = "C_STI";
                        insertCommandParameterC_STI.SourceColumn = "C_STI";
                        insertCommandParameterC_STI.DbType = DbType.String;
                        insertCommandParameterC_STI.Size = 10;
                        var insertCommandParameterNAME_STI = insertCommand.CreateParameter();
                        insertCommandParameterNAME_STI.ParameterName = "NAME_STI";
                        insertCommandParameterNAME_STI.SourceColumn = "NAME_STI";
                        insertCommandParameterNAME_STI.DbType = DbType.String;
                        insertCommandParameterNAME_STI.Size = 250;
                        var insertCommandParameterNAME_RAJ = insertCommand.CreateParameter();
                        insertCommandParameterNAME_RAJ.ParameterName = "NAME_RAJ";
                        insertCommandParameterNAME_RAJ.SourceColumn = "NAME_RAJ";
                        insertCommandParameterNAME_RAJ.DbType = DbType.String;
                        insertCommandParameterNAME_RAJ.Size = 250;
                        var insertCommandParameterEdrpou = insertCommand.CreateParameter();
                        insertCommandParameterEdrpou.ParameterName = "Edrpou";
                        insertCommandParameterEdrpou.SourceColumn = "Edrpou";
                        insertCommandParameterEdrpou.DbType = DbType.String;
                        insertCommandParameterEdrpou.Size = 10;
                        var insertCommandParameterAddress = insertCommand.CreateParameter();
                        insertCommandParameterAddress.ParameterName = "Address";
                        insertCommandParameterAddress.SourceColumn = "Address";
                        insertCommandParameterAddress.DbType = DbType.String;
                        insertCommandParameterAddress.Size = 250;
                        insertCommand.Parameters.AddRange(
                            new[]
                                {
                                    insertCommandParameterC_REG,
                                    insertCommandParameterC_RAJ,
                                    insertCommandParameterT_STI,
                                    insertCommandParameterC_STI,
                                    insertCommandParameterNAME_STI,
                                    insertCommandParameterNAME_RAJ,
                                    insertCommandParameterEdrpou,
                                    insertCommandParameterAddress
                                });
                        // The key parameters are declared first here but must be added last,
                        // because the SQL lists the six SET values before the two WHERE keys; the
                        // AddRange call below follows the SQL order.
                        updateCommand.Transaction = transaction;
                        updateCommand.CommandText =
                            "UPDATE [GNAUDepartments] SET [T_STI]=?, [C_STI]=?, [NAME_STI]=?, [NAME_RAJ]=?, [Edrpou]=?, [Address]=? WHERE [C_REG]=? AND [C_RAJ]=?;";
                        var updateCommandParameterC_REG = updateCommand.CreateParameter();
                        updateCommandParameterC_REG.ParameterName = "C_REG";
                        updateCommandParameterC_REG.SourceColumn = "C_REG";
                        updateCommandParameterC_REG.DbType = DbType.Int32;
                        var updateCommandParameterC_RAJ = updateCommand.CreateParameter();
                        updateCommandParameterC_RAJ.ParameterName = "C_RAJ";
                        updateCommandParameterC_RAJ.SourceColumn = "C_RAJ";
                        updateCommandParameterC_RAJ.DbType = DbType.Int32;
                        var updateCommandParameterT_STI = updateCommand.CreateParameter();
                        updateCommandParameterT_STI.ParameterName = "T_STI";
                        updateCommandParameterT_STI.SourceColumn = "T_STI";
                        updateCommandParameterT_STI.DbType = DbType.Int32;
                        var updateCommandParameterC_STI = updateCommand.CreateParameter();
                        updateCommandParameterC_STI.ParameterName = "C_STI";
                        updateCommandParameterC_STI.SourceColumn = "C_STI";
                        updateCommandParameterC_STI.DbType = DbType.String;
                        updateCommandParameterC_STI.Size = 10;
                        var updateCommandParameterNAME_STI = updateCommand.CreateParameter();
                        updateCommandParameterNAME_STI.ParameterName = "NAME_STI";
                        updateCommandParameterNAME_STI.SourceColumn = "NAME_STI";
                        updateCommandParameterNAME_STI.DbType = DbType.String;
                        updateCommandParameterNAME_STI.Size = 250;
                        var updateCommandParameterNAME_RAJ = updateCommand.CreateParameter();
                        updateCommandParameterNAME_RAJ.ParameterName = "NAME_RAJ";
                        updateCommandParameterNAME_RAJ.SourceColumn = "NAME_RAJ";
                        updateCommandParameterNAME_RAJ.DbType = DbType.String;
                        updateCommandParameterNAME_RAJ.Size = 250;
                        var updateCommandParameterEdrpou = updateCommand.CreateParameter();
                        updateCommandParameterEdrpou.ParameterName = "Edrpou";
                        updateCommandParameterEdrpou.SourceColumn = "Edrpou";
                        updateCommandParameterEdrpou.DbType = DbType.String;
                        updateCommandParameterEdrpou.Size = 10;
                        var updateCommandParameterAddress = updateCommand.CreateParameter();
                        updateCommandParameterAddress.ParameterName = "Address";
                        updateCommandParameterAddress.SourceColumn = "Address";
                        updateCommandParameterAddress.DbType = DbType.String;
                        updateCommandParameterAddress.Size = 250;
                        updateCommand.Parameters.AddRange(
                            new[]
                                {
                                    updateCommandParameterT_STI,
                                    updateCommandParameterC_STI,
                                    updateCommandParameterNAME_STI,
                                    updateCommandParameterNAME_RAJ,
                                    updateCommandParameterEdrpou,
                                    updateCommandParameterAddress,
                                    updateCommandParameterC_REG,
                                    updateCommandParameterC_RAJ
                                });
                        // First pass, deletions; null entries are skipped.
                        foreach (var item in _remove)
                        {
                            if (item == null)
                                continue;
                            // find and remove edrpou from inspections
                            // where deleting
                            selectCommandParameterC_REG.Value = item.C_REG;
                            selectCommandParameterC_RAJ.Value = item.C_RAJ;
                            string edrpou = null;
                            // Only the first matching row is read; its Edrpou is copied into a
                            // local so the reader is closed before the write commands run.
                            using (var dataReader = selectCommand.ExecuteReader())
                            {
                                if (dataReader == null)
                                {
                                    continue;
                                }
                                if (dataReader.Read())
                                {
                                    // Convert.ToString turns a DBNull column into an empty string,
                                    // so edrpou stays null when no row matched and becomes empty
                                    // when the column holds NULL.
                                    edrpou = Convert.ToString(dataReader["Edrpou"]);
                                }
                            }
                            // An item is processed only when its row was found and has a non-empty
                            // Edrpou; otherwise neither the organizations nor the department row
                            // are touched. For example, a key with no matching row leaves edrpou
                            // null, so the loop moves on to the next item.
                            if (!string.IsNullOrEmpty(edrpou))
                            {
                                // Organizations are detached before the department row is deleted;
                                // the empty catch lets the delete below run even if this update
                                // fails.
                                try
                                {
                                    removeEdrpouCommandParameterEdrpou.Value = edrpou;
                                    removeEdrpouCommand.ExecuteNonQuery();
                                }
                                catch (Exception)
                                {
                                }
                                // remove departments from list
                                try
                                {
                                    // The key comes from the item itself, the same pair the select
                                    // above matched.
                                    removeCommandParameterC_REG.Value = item.C_REG;
                                    removeCommandParameterC_RAJ.Value = item.C_RAJ;
                                    removeCommand.ExecuteNonQuery();
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        // Second pass, updates and inserts. It runs after all deletions, so a key
                        // present in both lists would be inserted again when its deletion went
                        // through.
                        foreach (var item in _renew)
                        {
                            if (item == null)
                                continue;
                            // The select command is shared with the removal pass; its two
                            // parameter values are overwritten for each item.
                            selectCommandParameterC_REG.Value = item.C_REG;
                            selectCommandParameterC_RAJ.Value = item.C_RAJ;
                            string edrpou = null;
                            // id stays 0 when no row is found, but it is read only on the found
                            // branch.
                            long id = 0;
                            using (var dataReader = selectCommand.ExecuteReader())
                            {
                                if (dataReader == null)
                                {
                                    continue;
                                }
                                // Reads the first matching row's Edrpou and ID; a row whose Edrpou
                                // is DBNull still yields an empty, non-null string.
                                if (dataReader.Read())
                                {
                                    edrpou = Convert.ToString(dataReader["Edrpou"]);
                                    id = Convert.ToInt64(dataReader["ID"]);
                                }
                            }
                            // A non-null edrpou means a row was found, so the entry takes the
                            // update path; unlike the removal pass, a row with an empty stored
                            // Edrpou still counts as found.
                            if (edrpou != null)
                            {
                                // Ordinal comparison counts any character difference, including
                                // case or spacing, as a change. For example, a stored "39522811"
                                // against an item value of "39522811" skips the relink, and any
                                // other stored value triggers it.
                                if (
                                    string.CompareOrdinal(item.Edrpou, edrpou) != 0)
                                {
                                    try
                                    {
                                        prepareEdrpouCommandParameterEdrpou.Value = item.Edrpou;
                                        prepareEdrpouCommandParameterId.Value = id;
                                        // Relinks organizations by the department's ID before the
                                        // department row itself changes, so they carry the Edrpou
                                        // the row is about to receive.
                                        prepareEdrpouCommand.ExecuteNonQuery();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                try
                                {
                                    // Values are assigned here in any order; the SQL receives them
                                    // in the AddRange order set above.
                                    updateCommandParameterC_STI.Value = item.C_STI;
                                    updateCommandParameterNAME_STI.Value = item.NAME_STI;
                                    updateCommandParameterC_REG.Value = item.C_REG;
                                    updateCommandParameterC_RAJ.Value = item.C_RAJ;
                                    updateCommandParameterNAME_RAJ.Value = item.NAME_RAJ;
                                    updateCommandParameterT_STI.Value = item.T_STI;
                                    updateCommandParameterEdrpou.Value = item.Edrpou;
                                    updateCommandParameterAddress.Value = item.Address;
                                    // Writes all six SET columns from the item, even when only
                                    // some of them differ from the stored row.
                                    updateCommand.ExecuteNonQuery();
                                }
                                catch (Exception)
                                {
                                }
                                // Skips the insert below, so a found row is not inserted a second
                                // time.
                                continue;
                            }
                            // Reached only when no row matched the key; the new row gets values
                            // for all eight listed columns.
                            try
                            {
                                // C_STI is computed from the key at this moment, for example
                                // "1170" for the entry with C_REG 11 and C_RAJ 70.
                                insertCommandParameterC_STI.Value = item.C_STI;
                                insertCommandParameterNAME_STI.Value = item.NAME_STI;
                                insertCommandParameterC_REG.Value = item.C_REG;
                                insertCommandParameterC_RAJ.Value = item.C_RAJ;
                                insertCommandParameterNAME_RAJ.Value = item.NAME_RAJ;
                                insertCommandParameterT_STI.Value = item.T_STI;
                                insertCommandParameterEdrpou.Value = item.Edrpou;
                                insertCommandParameterAddress.Value = item.Address;
                                insertCommand.ExecuteNonQuery();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    // Committed only after both passes; the ignored statement failures do not
                    // block the commit, so every change that succeeded is kept.
                    transaction.Commit();
                }
            }
        }
    }
}
