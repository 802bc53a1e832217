/*
 * Refreshes a department reference table, GNAUDepartments, in a SQLite database file named "user"
 * that sits in the same folder as the path given to Execute, and keeps the Organizations rows that
 * point at those departments in step with it. Execute works out that path and stores it in
 * _userDbPath. UpdateData then opens one connection through GetUserConnection and makes every
 * change inside a single transaction. Two hard-coded arrays drive the work: entries in _remove are
 * deleted after the organizations that reference them are detached, and entries in _renew are
 * updated in place or inserted. Execute reports success as (0, null) and an escaping exception as
 * (-1, exception).
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;


namespace ExecutableUpdates
{
    /// <summary>
    /// Keeps no state other than the derived database path. Each Execute call rebuilds that path
    /// and opens a fresh connection.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Full path of the user database. Only Execute writes it and only GetUserConnection reads
        /// it, so UpdateData can only work after Execute has set it.
        /// </summary>
        private string _userDbPath;


        /// <exclude />
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");

            // Any exception that escapes UpdateData becomes a result code rather than being
            // rethrown. That includes one thrown before the transaction's Commit.
            try
            {

                // All database reads and writes happen in this call, inside its one transaction.
                UpdateData();

            }
            catch (Exception e)
            {

                // -1 marks failure, and the exception itself travels back as the second item.
                return new Tuple<int, Exception>(-1, e);

            }

            // 0 with a null exception means UpdateData reached its Commit. Statements that fail
            // inside UpdateData's inner try blocks are swallowed there, so 0 does not prove that
            // every row change took effect.
            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Departments to delete, matched only by C_REG and C_RAJ; UpdateData reads no other field
        /// of these entries. The removal pass runs before the renewal pass, so a key listed in both
        /// arrays would first be deleted and then inserted again.
        /// </summary>
        private readonly RemoveItem[] _remove = new RemoveItem[] {

        };

        /// <summary>
        /// Target contents for departments, keyed by the pair C_REG, C_RAJ. All 25 entries share
        /// the same C_REG, T_STI and Edrpou, and C_RAJ runs 1 through 23 and then 26 and 27. No
        /// initializer sets C_STI, so the C_STI column receives whatever DpiDepartment holds by
        /// default.
        /// </summary>
        private readonly DpiDepartment[] _renew = new DpiDepartment[] {
            new DpiDepartment() { C_REG = 11, C_RAJ = 1, NAME_STI = "БОБРИНЕЦЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (БОБРИНЕЦЬКИЙ РАЙОН)", NAME_RAJ = "БОБРИНЕЦЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "27200, М.БОБРИНЕЦЬ, ВУЛ. СОБОРНА, 187А" }, new DpiDepartment() { C_REG = 11, C_RAJ = 2, NAME_STI = "ВІЛЬШАНСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (ВІЛЬШАНСЬКИЙ РАЙОН)", NAME_RAJ = "ВІЛЬШАНСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "26600, СМТ.ВIЛЬШАНКА, ВУЛ. ЦЕНТРАЛЬНА, 40" }, new DpiDepartment() { C_REG = 11, C_RAJ = 3, NAME_STI = "ГАЙВОРОНСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (ГАЙВОРОНСЬКИЙ РАЙОН)", NAME_RAJ = "ГАЙВОРОНСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "26300, М.ГАЙВОРОН, ВУЛ. ВАСИЛЯ СТУСА, 39/88" }, new DpiDepartment() { C_REG = 11, C_RAJ = 4, NAME_STI = "ГОЛОВАНІВСЬКА ДПІ  ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (ГОЛОВАНІВСЬКИЙ РАЙОН)", NAME_RAJ = "ГОЛОВАНІВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "26500, СМТ.ГОЛОВАНIВСЬК, ВУЛ. ПАРКОВА, 11" }, new DpiDepartment() { C_REG = 11, C_RAJ = 5, NAME_STI = "ДОБРОВЕЛИЧКІВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (ДОБРОВЕЛИЧКІВСЬКИЙ РАЙОН)", NAME_RAJ = "ДОБРОВЕЛИЧКІВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "27000, СМТ.ДОБРОВЕЛИЧКIВКА, ВУЛ. ШЕВЧЕНКА, 134" }, new DpiDepartment() { C_REG = 11, C_RAJ = 6, NAME_STI = "ДОЛИНСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (ДОЛИНСЬКИЙ РАЙОН)", NAME_RAJ = "ДОЛИНСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "28500, М.ДОЛИНСЬКА, ВУЛ. СОБОРНОСТI УКРАЇНИ, 60" }, new DpiDepartment() { C_REG = 11, C_RAJ = 7, NAME_STI = "ЗНАМ'ЯНСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ  (ЗНАМ'ЯНСЬКИЙ РАЙОН)", NAME_RAJ = "ЗНАМ'ЯНСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "27400, М.ЗНАМ'ЯНКА, ВУЛ. ЧАЙКОВСЬКОГО, 7/55" }, new DpiDepartment() { C_REG = 11, C_RAJ = 8, NAME_STI = "КРОПИВНИЦЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (КІРОВОГРАДСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "КІРОВОГРАДСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "25009, М.КРОПИВНИЦЬКИЙ, ВУЛ. ГЛИНКИ, 2" }, new DpiDepartment() { C_REG = 11, C_RAJ = 9, NAME_STI = "КОМПАНІЇВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (КОМПАНІЇВСЬКИЙ РАЙОН)", NAME_RAJ = "КОМПАНІЇВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "28400, СМТ.КОМПАНIЇВКА, ВУЛ. ПЕРЕМОГИ, 103А" }, new DpiDepartment() { C_REG = 11, C_RAJ = 10, NAME_STI = "МАЛОВИСКІВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (МАЛОВИСКІВСЬКИЙ РАЙОН)", NAME_RAJ = "МАЛОВИСКІВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "26200, М.МАЛА ВИСКА, ВУЛ. СПОРТИВНА, 8" }, new DpiDepartment() { C_REG = 11, C_RAJ = 11, NAME_STI = "НОВГОРОДКІВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (НОВГОРОДКІВСЬКИЙ РАЙОН)", NAME_RAJ = "НОВГОРОДКІВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "28200, СМТ.НОВГОРОДКА, ВУЛ. КРИВОРIЗЬКА, 10" }, new DpiDepartment() { C_REG = 11, C_RAJ = 12, NAME_STI = "НОВОАРХАНГЕЛЬСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (НОВОАРХАНГЕЛЬСЬКИЙ РАЙОН)", NAME_RAJ = "НОВОАРХАНГЕЛЬСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "26100, СМТ.НОВОАРХАНГЕЛЬСЬК, ВУЛ. БАРВИСТА, 22" }, new DpiDepartment() { C_REG = 11, C_RAJ = 13, NAME_STI = "НОВОМИРГОРОДСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (НОВОМИРГОРОДСЬКИЙ РАЙОН)", NAME_RAJ = "НОВОМИРГОРОДСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "26000, М.НОВОМИРГОРОД, ВУЛ. СОБОРНОСТI, 91" }, new DpiDepartment() { C_REG = 11, C_RAJ = 14, NAME_STI = "НОВОУКРАЇНСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (НОВОУКРАЇНСЬКИЙ РАЙОН)", NAME_RAJ = "НОВОУКРАЇНСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "27100, М.НОВОУКРАЇНКА, ВУЛ. СОБОРНА, 52/1" }, new DpiDepartment() { C_REG = 11, C_RAJ = 15, NAME_STI = "ОЛЕКСАНДРІВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (ОЛЕКСАНДРІВСЬКИЙ РАЙОН)", NAME_RAJ = "ОЛЕКСАНДРІВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "27300, СМТ.ОЛЕКСАНДРIВКА, ВУЛ. НЕЗАЛЕЖНОСТI УКРАЇНИ, 63" }, new DpiDepartment() { C_REG = 11, C_RAJ = 16, NAME_STI = "ОЛЕКСАНДРІЙСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (ОЛЕКСАНДРІЙСЬКИЙ РАЙОН)", NAME_RAJ = "ОЛЕКСАНДРІЙСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "28000, М.ОЛЕКСАНДРIЯ, ВУЛ. СВЯТОМИКОЛАЇВСЬКА, 17" }, new DpiDepartment() { C_REG = 11, C_RAJ = 17, NAME_STI = "ОНУФРІЇВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ,ОЛЕКСАНДРІЙСЬКЕ УПРАВЛІННЯ,ОНУФРІЇВСЬКА ДПІ(ОНУФРІЇВСЬКИЙ РАЙОН)", NAME_RAJ = "ОНУФРІЇВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "28100, СМТ.ОНУФРIЇВКА, ВУЛ.ГРАФА ТОЛСТОГО, 68" }, new DpiDepartment() { C_REG = 11, C_RAJ = 18, NAME_STI = "ПЕТРІВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (ПЕТРІВСЬКИЙ РАЙОН)", NAME_RAJ = "ПЕТРІВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "28300, СМТ.ПЕТРОВЕ, ВУЛ. ЦЕНТРАЛЬНА, 41" }, new DpiDepartment() { C_REG = 11, C_RAJ = 19, NAME_STI = "СВІТЛОВОДСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (СВІТЛОВОДСЬКИЙ РАЙОН)", NAME_RAJ = "СВІТЛОВОДСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "27501, М.СВIТЛОВОДСЬК, ВУЛ. ГЕРОЇВ УКРАЇНИ, 14" }, new DpiDepartment() { C_REG = 11, C_RAJ = 20, NAME_STI = "БЛАГОВІЩЕНСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (БЛАГОВІЩЕНСЬКИЙ РАЙОН)", NAME_RAJ = "БЛАГОВІЩЕНСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "26400, М.БЛАГОВIЩЕНСЬКЕ, ВУЛ. ГЕРОЇВ УКРАЇНИ, 48Ж" }, new DpiDepartment() { C_REG = 11, C_RAJ = 21, NAME_STI = "УСТИНІВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (УСТИНІВСЬКИЙ РАЙОН)", NAME_RAJ = "УСТИНІВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43142606", Address = "28600, СМТ.УСТИНIВКА, ВУЛ. ЮВIЛЕЙНА, 6" }, new DpiDepartment() { C_REG = 11, C_RAJ = 22, NAME_STI = "ЗНАМ'ЯНСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (М.ЗНАМ'ЯНКА)", NAME_RAJ = "М.ЗНАМ'ЯНКА", T_STI = 6, Edrpou = "43142606", Address = "27400, М.ЗНАМ'ЯНКА, ВУЛ. ЧАЙКОВСЬКОГО, 7/55" }, new DpiDepartment() { C_REG = 11, C_RAJ = 23, NAME_STI = "КРОПИВНИЦЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (М.КРОПИВНИЦЬКИЙ)", NAME_RAJ = "М.КРОПИВНИЦЬКИЙ", T_STI = 6, Edrpou = "43142606", Address = "25009, М.КРОПИВНИЦЬКИЙ, ВУЛ. ГЛИНКИ, 2" }, new DpiDepartment() { C_REG = 11, C_RAJ = 26, NAME_STI = "ОЛЕКСАНДРІЙСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (М.ОЛЕКСАНДРІЯ)", NAME_RAJ = "М.ОЛЕКСАНДРІЯ", T_STI = 6, Edrpou = "43142606", Address = "28000, М.ОЛЕКСАНДРIЯ, ВУЛ. СВЯТОМИКОЛАЇВСЬКА, 17" }, new DpiDepartment() { C_REG = 11, C_RAJ = 27, NAME_STI = "СВІТЛОВОДСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (М.СВІТЛОВОДСЬК)", NAME_RAJ = "М.СВІТЛОВОДСЬК", T_STI = 6, Edrpou = "43142606", Address = "27501, М.СВIТЛОВОДСЬК, ВУЛ. ГЕРОЇВ УКРАЇНИ, 14" },
        };


        /// <summary>
        /// Asks ConnectionHelper for a connection to _userDbPath. UpdateData begins a transaction
        /// on it straight away, so it relies on the connection coming back already open.
        /// </summary>
        private SQLiteConnection GetUserConnection()
        {
            // The caller owns the returned connection and disposes it through its using block.
            return ConnectionHelper.Open(_userDbPath);
        }


        /// <summary>
        /// Applies both arrays on one connection in one transaction. Six commands are built once,
        /// each bound to the transaction, and reused for every entry by reassigning their parameter
        /// Values before each run. Commit comes only after both loops finish. An exception that
        /// escapes, for example from reading a NULL ID, leaves the transaction disposed without a
        /// commit, which rolls back every change made so far.
        /// </summary>
        private void UpdateData()
        {
            // The nested using blocks dispose the commands first, then the transaction, then the
            // connection, so the transaction is released before its connection closes.
            using (var connUser = GetUserConnection())
            {
                using (var transUser = connUser.BeginTransaction())
                {
                    // cmdUser_Select_Department is given the SELECT lookup and
                    // cmd_Select_Department the DELETE statement. Both are keyed on the same two
                    // columns.
                    using (var cmdUser_Select_Department = connUser.CreateCommand())
                    using (var cmd_Select_Department = connUser.CreateCommand())
                    using (var cmd_Update_Org_SetNull = connUser.CreateCommand())
                    using (var cmd_Update_Org = connUser.CreateCommand())
                    using (var cmdUser_Insert = connUser.CreateCommand())
                    using (var cmdUser_Update = connUser.CreateCommand())
                    {
                        // This lookup finds a department row by its two-part key. Both passes
                        // reuse it and read Edrpou and ID from the first row it returns.
                        cmdUser_Select_Department.Transaction = transUser;
                        cmdUser_Select_Department.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                        // SourceColumn only matters when a data adapter maps DataRow columns. Here
                        // each Value is assigned directly before execution, so the parameter names
                        // in CommandText are what bind.
                        var cmdUser_Select_Department_C_REG = cmdUser_Select_Department.CreateParameter();
                        cmdUser_Select_Department_C_REG.ParameterName = "@C_REG";
                        cmdUser_Select_Department_C_REG.SourceColumn = "C_REG";
                        cmdUser_Select_Department_C_REG.DbType = DbType.Int32;
                        var cmdUser_Select_Department_C_RAJ = cmdUser_Select_Department.CreateParameter();
                        cmdUser_Select_Department_C_RAJ.ParameterName = "@C_RAJ";
                        cmdUser_Select_Department_C_RAJ.SourceColumn = "C_RAJ";
                        cmdUser_Select_Department_C_RAJ.DbType = DbType.Int32;
                        cmdUser_Select_Department.Parameters.AddRange
                         (new SQLiteParameter[] { cmdUser_Select_Department_C_REG, cmdUser_Select_Department_C_RAJ }
                        );

                        // Deletes the department rows matching the same two-part key. Only the
                        // removal pass runs it, after organizations that reference the row have
                        // been detached.
                        cmd_Select_Department.Transaction = transUser;
                        cmd_Select_Department.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                        var cmd_Select_Department_C_REG = cmd_Select_Department.CreateParameter();
                        cmd_Select_Department_C_REG.ParameterName = "@C_REG";
                        cmd_Select_Department_C_REG.SourceColumn = "C_REG";
                        cmd_Select_Department_C_REG.DbType = DbType.Int32;
                        var cmd_Select_Department_C_RAJ = cmd_Select_Department.CreateParameter();
                        cmd_Select_Department_C_RAJ.ParameterName = "@C_RAJ";
                        cmd_Select_Department_C_RAJ.SourceColumn = "C_RAJ";
                        cmd_Select_Department_C_RAJ.DbType = DbType.Int32;
                        cmd_Select_Department.Parameters.AddRange
                         (new SQLiteParameter[] { cmd_Select_Department_C_REG, cmd_Select_Department_C_RAJ }
                        );
                        
                        // Detaches every organization linked to a department that is being
                        // removed. It clears both InspectionId and GnauEdrpou, so no organization
                        // keeps the code of a deleted department.
                        cmd_Update_Org_SetNull.Transaction = transUser;
                        cmd_Update_Org_SetNull.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [InspectionId]=@InspectionId;";
                        var cmd_Update_Org_InspectionId = cmd_Update_Org_SetNull.CreateParameter();
                        cmd_Update_Org_InspectionId.ParameterName = "@InspectionId";
                        cmd_Update_Org_InspectionId.SourceColumn = "InspectionId";
                        cmd_Update_Org_InspectionId.DbType = DbType.Int64;
                        cmd_Update_Org_SetNull.Parameters.AddRange
                         (new SQLiteParameter[] { cmd_Update_Org_InspectionId }
                        );
                        
                        // Rewrites GnauEdrpou on organizations linked to a department whose Edrpou
                        // changed. The link is the department's ID stored in InspectionId, typed
                        // Int64 to match the value read from the ID column.
                        cmd_Update_Org.Transaction = transUser;
                        cmd_Update_Org.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";
                        var cmd_Update_Org_GnauEdrpou = cmd_Update_Org.CreateParameter();
                        cmd_Update_Org_GnauEdrpou.ParameterName = "@GnauEdrpou";
                        cmd_Update_Org_GnauEdrpou.SourceColumn = "GnauEdrpou";
                        cmd_Update_Org_GnauEdrpou.DbType = DbType.String;
                        cmd_Update_Org_GnauEdrpou.Size = 10;
                        var cmd_Update_Org_InspectionId1 = cmd_Update_Org.CreateParameter();
                        cmd_Update_Org_InspectionId1.ParameterName = "@InspectionId";
                        cmd_Update_Org_InspectionId1.SourceColumn = "InspectionId";
                        cmd_Update_Org_InspectionId1.DbType = DbType.Int64;
                        cmd_Update_Org.Parameters.AddRange
                         (new SQLiteParameter[] { cmd_Update_Org_GnauEdrpou, cmd_Update_Org_InspectionId1 }
                        );

                        // Creates a department row with the eight listed columns. AutoUpdate is
                        // not supplied, so a new row gets whatever the table defines for that
                        // column.
                        cmdUser_Insert.Transaction = transUser;
                        cmdUser_Insert.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";
                        var cmdUser_Insert_C_REG = cmdUser_Insert.CreateParameter();
                        cmdUser_Insert_C_REG.ParameterName = "@C_REG";
                        cmdUser_Insert_C_REG.SourceColumn = "C_REG";
                        cmdUser_Insert_C_REG.DbType = DbType.Int32;
                        var cmdUser_Insert_C_RAJ = cmdUser_Insert.CreateParameter();
                        cmdUser_Insert_C_RAJ.ParameterName = "@C_RAJ";
                        cmdUser_Insert_C_RAJ.SourceColumn = "C_RAJ";
                        cmdUser_Insert_C_RAJ.DbType = DbType.Int32;
                        var cmdUser_Insert_T_STI = cmdUser_Insert.CreateParameter();
                        cmdUser_Insert_T_STI.ParameterName = "@T_STI";
                        cmdUser_Insert_T_STI.SourceColumn = "T_STI";
                        cmdUser_Insert_T_STI.DbType = DbType.Int32;
                        var cmdUser_Insert_C_STI = cmdUser_Insert.CreateParameter();
                        cmdUser_Insert_C_STI.ParameterName = "@C_STI";
                        cmdUser_Insert_C_STI.SourceColumn = "C_STI";
                        cmdUser_Insert_C_STI.DbType = DbType.String;
                        cmdUser_Insert_C_STI.Size = 10;
                        var cmdUser_Insert_NAME_STI = cmdUser_Insert.CreateParameter();
                        cmdUser_Insert_NAME_STI.ParameterName = "@NAME_STI";
                        cmdUser_Insert_NAME_STI.SourceColumn = "NAME_STI";
                        cmdUser_Insert_NAME_STI.DbType = DbType.String;
                        cmdUser_Insert_NAME_STI.Size = 250;
                        var cmdUser_Insert_NAME_RAJ = cmdUser_Insert.CreateParameter();
                        cmdUser_Insert_NAME_RAJ.ParameterName = "@NAME_RAJ";
                        cmdUser_Insert_NAME_RAJ.SourceColumn = "NAME_RAJ";
                        cmdUser_Insert_NAME_RAJ.DbType = DbType.String;
                        cmdUser_Insert_NAME_RAJ.Size = 250;
                        var cmdUser_Insert_Edrpou = cmdUser_Insert.CreateParameter();
                        cmdUser_Insert_Edrpou.ParameterName = "@Edrpou";
                        cmdUser_Insert_Edrpou.SourceColumn = "Edrpou";
                        cmdUser_Insert_Edrpou.DbType = DbType.String;
                        cmdUser_Insert_Edrpou.Size = 10;
                        var cmdUser_Insert_Address = cmdUser_Insert.CreateParameter();
                        cmdUser_Insert_Address.ParameterName = "@Address";
                        cmdUser_Insert_Address.SourceColumn = "Address";
                        cmdUser_Insert_Address.DbType = DbType.String;
                        cmdUser_Insert_Address.Size = 250;
                        cmdUser_Insert.Parameters.AddRange
                         (new SQLiteParameter[] { cmdUser_Insert_C_REG, cmdUser_Insert_C_RAJ, cmdUser_Insert_T_STI, cmdUser_Insert_C_STI, cmdUser_Insert_NAME_STI, cmdUser_Insert_NAME_RAJ, cmdUser_Insert_Edrpou, cmdUser_Insert_Address }
                        );

                        // The trailing AND [AutoUpdate] restricts the update to rows whose
                        // AutoUpdate is non-zero. A row with 0 or NULL there keeps its values, and
                        // the command then affects zero rows without raising an error.
                        cmdUser_Update.Transaction = transUser;
                        cmdUser_Update.CommandText = "UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ AND [AutoUpdate];";
                        var cmdUser_Update_T_STI = cmdUser_Update.CreateParameter();
                        cmdUser_Update_T_STI.ParameterName = "@T_STI";
                        cmdUser_Update_T_STI.SourceColumn = "T_STI";
                        cmdUser_Update_T_STI.DbType = DbType.Int32;
                        var cmdUser_Update_C_STI = cmdUser_Update.CreateParameter();
                        cmdUser_Update_C_STI.ParameterName = "@C_STI";
                        cmdUser_Update_C_STI.SourceColumn = "C_STI";
                        cmdUser_Update_C_STI.DbType = DbType.String;
                        cmdUser_Update_C_STI.Size = 10;
                        var cmdUser_Update_NAME_STI = cmdUser_Update.CreateParameter();
                        cmdUser_Update_NAME_STI.ParameterName = "@NAME_STI";
                        cmdUser_Update_NAME_STI.SourceColumn = "NAME_STI";
                        cmdUser_Update_NAME_STI.DbType = DbType.String;
                        cmdUser_Update_NAME_STI.Size = 250;
                        var cmdUser_Update_NAME_RAJ = cmdUser_Update.CreateParameter();
                        cmdUser_Update_NAME_RAJ.ParameterName = "@NAME_RAJ";
                        cmdUser_Update_NAME_RAJ.SourceColumn = "NAME_RAJ";
                        cmdUser_Update_NAME_RAJ.DbType = DbType.String;
                        cmdUser_Update_NAME_RAJ.Size = 250;
                        var cmdUser_Update_Edrpou = cmdUser_Update.CreateParameter();
                        cmdUser_Update_Edrpou.ParameterName = "@Edrpou";
                        cmdUser_Update_Edrpou.SourceColumn = "Edrpou";
                        cmdUser_Update_Edrpou.DbType = DbType.String;
                        cmdUser_Update_Edrpou.Size = 10;
                        var cmdUser_Update_Address = cmdUser_Update.CreateParameter();
                        cmdUser_Update_Address.ParameterName = "@Address";
                        cmdUser_Update_Address.SourceColumn = "Address";
                        cmdUser_Update_Address.DbType = DbType.String;
                        cmdUser_Update_Address.Size = 250;
                        var cmdUser_Update_C_REG = cmdUser_Update.CreateParameter();
                        cmdUser_Update_C_REG.ParameterName = "@C_REG";
                        cmdUser_Update_C_REG.SourceColumn = "C_REG";
                        cmdUser_Update_C_REG.DbType = DbType.Int32;
                        var cmdUser_Update_C_RAJ = cmdUser_Update.CreateParameter();
                        cmdUser_Update_C_RAJ.ParameterName = "@C_RAJ";
                        cmdUser_Update_C_RAJ.SourceColumn = "C_RAJ";
                        cmdUser_Update_C_RAJ.DbType = DbType.Int32;
                        cmdUser_Update.Parameters.AddRange
                         (new SQLiteParameter[] { cmdUser_Update_T_STI, cmdUser_Update_C_STI, cmdUser_Update_NAME_STI, cmdUser_Update_NAME_RAJ, cmdUser_Update_Edrpou, cmdUser_Update_Address, cmdUser_Update_C_REG, cmdUser_Update_C_RAJ }
                        );


                        // Removal pass. A department is removed only when its row exists and holds
                        // a non-empty Edrpou. A missing row or an empty Edrpou skips both
                        // statements for that entry.
                        foreach (var item in this._remove)
                        {
                            // Null slots in the array are skipped rather than dereferenced.
                            if (item == null) continue;

                            // Overwrites the previous entry's key values, so each lookup sees only
                            // the current entry's key.
                            cmdUser_Select_Department_C_REG.Value = item.C_REG;
                            cmdUser_Select_Department_C_RAJ.Value = item.C_RAJ;

                            // Reset for every entry, so a value from an earlier entry cannot leak
                            // into this one when no row is found.
                            string edrpou = null;
                            long inspId = 0;

                            // Only the first matching row is read. If the key occurs more than
                            // once, the Organizations update uses only that first row's ID, while
                            // the DELETE below removes every matching row.
                            using (var read = cmdUser_Select_Department.ExecuteReader())
                            {
                                // Using continue inside the using block still disposes the reader
                                // before the next entry starts.
                                if (read == null) continue;

                                if (read.Read())
                                {
                                    // Convert.ToString turns a NULL column (DBNull) into an empty
                                    // string, which the check below treats like a missing row. ID
                                    // has no such guard: a NULL ID makes Convert.ToInt64 throw
                                    // outside any inner try, which ends UpdateData, and Execute
                                    // returns -1 with nothing committed.
                                    edrpou = Convert.ToString(read["Edrpou"]);
                                    inspId = Convert.ToInt64(read["ID"]);
                                }
                            }

                            if (!String.IsNullOrEmpty(edrpou))
                            {

                                // Organizations are detached before the department row is deleted.
                                // Each statement sits in its own try, so a failure in one is
                                // ignored, the other still runs, and the loop moves on.
                                try
                                {
                                    // The ID read from the department row is the value
                                    // organizations hold in InspectionId.
                                    cmd_Update_Org_InspectionId.Value = inspId;

                                    cmd_Update_Org_SetNull.ExecuteNonQuery();
                                }
                                catch (Exception )
                                {

                                }

                                try
                                {
                                    // The DELETE command has its own parameter objects, so the key
                                    // is copied into them separately from the lookup parameters.
                                    cmd_Select_Department_C_REG.Value = item.C_REG;
                                    cmd_Select_Department_C_RAJ.Value = item.C_RAJ;

                                    cmd_Select_Department.ExecuteNonQuery();
                                }
                                catch (Exception )
                                {

                                }

                            }

                        }

                        // Renewal pass. The lookup result picks the case for each entry: an
                        // existing row goes to the update branch, subject to AutoUpdate, and a
                        // missing row is inserted.
                        foreach (var item in this._renew)
                        {
                            // Null slots are skipped, as in the removal pass.
                            if (item == null) continue;

                            cmdUser_Select_Department_C_REG.Value = item.C_REG;
                            cmdUser_Select_Department_C_RAJ.Value = item.C_RAJ;

                            // Reset for every entry. edrpou stays null only when no row was read,
                            // and that is the test for the insert branch below.
                            string edrpou = null;
                            long inspId = 0;

                            using (var read = cmdUser_Select_Department.ExecuteReader())
                            {
                                // Using continue here still disposes the reader, and the entry is
                                // neither updated nor inserted.
                                if (read == null) continue;

                                if (read.Read())
                                {
                                    // A NULL Edrpou column converts to an empty string. An
                                    // existing row with no Edrpou therefore still counts as
                                    // existing here and takes the update branch, unlike in the
                                    // removal pass, which needs a non-empty value.
                                    edrpou = Convert.ToString(read["Edrpou"]);
                                    inspId = Convert.ToInt64(read["ID"]);
                                }
                            }

                            // Only null, meaning no row was read, selects the insert branch; an
                            // empty string counts as an existing row.
                            if (edrpou != null)
                            {

                                // Ordinal comparison, so a stored "a1" against a new "A1" gives a
                                // non-zero result and organizations are rewritten, while identical
                                // strings give 0 and skip that step. This rewrite does not depend
                                // on AutoUpdate, which only cmdUser_Update checks.
                                if (String.CompareOrdinal(item.Edrpou, edrpou) != 0)
                                {
                                    // A failed Organizations update is swallowed, and the
                                    // department update below still runs.
                                    try
                                    {
                                        cmd_Update_Org_GnauEdrpou.Value = item.Edrpou;
                                        cmd_Update_Org_InspectionId1.Value = inspId;

                                        // Affects every organization whose InspectionId equals
                                        // this department's ID, or none if no organization
                                        // references it.
                                        cmd_Update_Org.ExecuteNonQuery();
                                    }
                                    catch (Exception )
                                    {

                                    }
                                }

                                // The department update is attempted even when Edrpou is
                                // unchanged, so names, address and the other fields are refreshed
                                // on every run. AutoUpdate in the WHERE clause can still turn it
                                // into a no-op.
                                try
                                {
                                    // All eight parameters are reassigned for each entry, so no
                                    // field carries over from the previous one.
                                    cmdUser_Update_C_STI.Value = item.C_STI;
                                    cmdUser_Update_NAME_STI.Value = item.NAME_STI;
                                    cmdUser_Update_C_REG.Value = item.C_REG;
                                    cmdUser_Update_C_RAJ.Value = item.C_RAJ;
                                    cmdUser_Update_NAME_RAJ.Value = item.NAME_RAJ;
                                    cmdUser_Update_T_STI.Value = item.T_STI;
                                    cmdUser_Update_Edrpou.Value = item.Edrpou;
                                    cmdUser_Update_Address.Value = item.Address;

                                    cmdUser_Update.ExecuteNonQuery();
                                }
                                catch (Exception )
                                {

                                }
                                

                            }
                            else
                            {

                                // Runs only when the lookup returned no row. An insert that fails,
                                // for example on a table constraint, is swallowed and the loop
                                // moves on.
                                try
                                {
                                    cmdUser_Insert_C_STI.Value = item.C_STI;
                                    cmdUser_Insert_NAME_STI.Value = item.NAME_STI;
                                    cmdUser_Insert_C_REG.Value = item.C_REG;
                                    cmdUser_Insert_C_RAJ.Value = item.C_RAJ;
                                    cmdUser_Insert_NAME_RAJ.Value = item.NAME_RAJ;
                                    cmdUser_Insert_T_STI.Value = item.T_STI;
                                    cmdUser_Insert_Edrpou.Value = item.Edrpou;
                                    cmdUser_Insert_Address.Value = item.Address;

                                    cmdUser_Insert.ExecuteNonQuery();
                                }
                                catch (Exception )
                                {

                                }
                            }

                        }
                    }


                    // Reached only when no exception escaped either loop. Because the inner
                    // statements swallow their own failures, this commits whichever subset of
                    // changes succeeded, while disposing transUser without reaching this line
                    // rolls everything back.
                    transUser.Commit();
                }
            }
        }
    }
}
