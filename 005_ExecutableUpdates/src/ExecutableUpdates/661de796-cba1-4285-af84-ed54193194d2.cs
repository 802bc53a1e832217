/*
 * Applies a fixed set of changes to the GNAUDepartments table of a SQLite user database and keeps
 * the Organizations rows that point at those departments in step. Execute builds the database
 * path, then UpdateData opens one connection and one transaction, prepares six parameterized
 * commands once and reuses them for every entry by setting new parameter values. Each _remove
 * entry is looked up by its C_REG and C_RAJ pair, its organizations are detached and the row is
 * deleted. Each _renew entry is inserted when no row exists; otherwise the row is updated, and the
 * organizations' GnauEdrpou is rewritten when the stored Edrpou differs. All changes are committed
 * together at the end, and Execute turns success or an escaping exception into a result code.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    /// <summary>
    /// Execute must run before UpdateData, because it sets _userDbPath, which GetUserConnection
    /// reads. The two arrays are fixed data that UpdateData walks in order, deletes first.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Departments to delete, each identified by its C_REG and C_RAJ pair; null entries are
        /// skipped. The array is empty here, so the delete loop in UpdateData does no work.
        /// </summary>
        private readonly RemoveItem[] _remove = new RemoveItem[]
        {
        };

        /// <summary>
        /// Departments to insert or refresh, keyed by the (C_REG, C_RAJ) pair used in every WHERE
        /// clause below. Every entry has C_REG = 4, so only rows with that C_REG are read or
        /// written. If two entries shared a pair, the first would insert a row and the second would
        /// take the update path against it, since the lookup sees uncommitted writes of the same
        /// transaction.
        /// </summary>
        private readonly DpiDepartment[] _renew = new DpiDepartment[]
        {
            new DpiDepartment {C_REG = 4, C_RAJ = 1, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ВІЛЬНОГІРСЬКА ДПІ", NAME_RAJ = "КАМ'ЯНСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "51700, М.ВIЛЬНОГIРСЬК, Б-Р МИРУ, 15"},
            new DpiDepartment {C_REG = 4, C_RAJ = 3, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, КАМ'ЯНСЬКА ДПІ", NAME_RAJ = "М.КАМ'ЯНСЬКЕ", T_STI = 6, Edrpou = "44118658", Address = "51931, М.КАМ'ЯНСЬКЕ, ВУЛ. МЕДИЧНА, 9"},
            new DpiDepartment {C_REG = 4, C_RAJ = 4, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ЖОВТОВОДСЬКА ДПІ", NAME_RAJ = "КАМ'ЯНСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "52200, М.ЖОВТI ВОДИ, ВУЛ. ПЕРШОТРАВНЕВА, 24А"},
            new DpiDepartment {C_REG = 4, C_RAJ = 6, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, МАРГАНЕЦЬКА ДПІ", NAME_RAJ = "НІКОПОЛЬСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "53400, М.МАРГАНЕЦЬ, ВУЛ. ТРАВНЕВА, 11"},
            new DpiDepartment {C_REG = 4, C_RAJ = 7, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, НІКОПОЛЬСЬКА ДПІ", NAME_RAJ = "М.НІКОПОЛЬ", T_STI = 6, Edrpou = "44118658", Address = "53210, М.НIКОПОЛЬ, ПР-Т. ТРУБНИКIВ, 27"},
            new DpiDepartment {C_REG = 4, C_RAJ = 8, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, НОВОМОСКОВСЬКА ДПІ", NAME_RAJ = "М.НОВОМОСКОВСЬК", T_STI = 6, Edrpou = "44118658", Address = "51200, М.НОВОМОСКОВСЬК, ВУЛ. М.ГОЛОВКО, 30"},
            new DpiDepartment {C_REG = 4, C_RAJ = 9, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ДПІ У М.ПОКРОВІ", NAME_RAJ = "НІКОПОЛЬСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "53300, М.ПОКРОВ, ВУЛ. ЗАЛУЖНОГО ВАЛЕРIЯ, 7"},
            new DpiDepartment {C_REG = 4, C_RAJ = 10, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ПАВЛОГРАДСЬКА ДПІ", NAME_RAJ = "М.ПАВЛОГРАД", T_STI = 6, Edrpou = "44118658", Address = "51400, М.ПАВЛОГРАД, ВУЛ. ВЕРСТАТОБУДIВНИКIВ, 14-А"},
            new DpiDepartment {C_REG = 4, C_RAJ = 11, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ПЕРШОТРАВЕНСЬКА ДПІ", NAME_RAJ = "СИНЕЛЬНИКІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "52800, М.ПЕРШОТРАВЕНСЬК, ВУЛ. ШАХТАРСЬКОЇ СЛАВИ, 30"},
            new DpiDepartment {C_REG = 4, C_RAJ = 12, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, СИНЕЛЬНИКІВСЬКА ДПІ", NAME_RAJ = "М.СИНЕЛЬНИКОВЕ", T_STI = 6, Edrpou = "44118658", Address = "52500, М.СИНЕЛЬНИКОВЕ, ВУЛ. БОГМИ,3-а"},
            new DpiDepartment {C_REG = 4, C_RAJ = 13, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ТЕРНІВСЬКА ДПІ", NAME_RAJ = "ПАВЛОГРАДСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "51500, М.ТЕРНIВКА, ВУЛ. I.ПЕТРОВА, 9"},
            new DpiDepartment {C_REG = 4, C_RAJ = 14, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, АПОСТОЛІВСЬКА ДПІ", NAME_RAJ = "КРИВОРІЗЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "53800, М.АПОСТОЛОВЕ, ВУЛ. ЦЕНТРАЛЬНА, 63"},
            new DpiDepartment {C_REG = 4, C_RAJ = 15, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ,ВАСИЛЬКІВСЬКА ДПІ", NAME_RAJ = "СИНЕЛЬНИКІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "52600, СМТ.ВАСИЛЬКIВКА, ВУЛ. УСПIШНА, 150"},
            new DpiDepartment {C_REG = 4, C_RAJ = 16, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ,ВЕРХНЬОДНІПРОВСЬКА ДПІ", NAME_RAJ = "КАМ'ЯНСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "51600, М.ВЕРХНЬОДНIПРОВСЬК, ПЛ. ОЛЕКСАНДРА ПОЛЯ, 2"},
            new DpiDepartment {C_REG = 4, C_RAJ = 17, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ПРИДНІПРОВСЬКА ДПІ (ДНІПРОВСЬКИЙ Р-Н)", NAME_RAJ = "ДНІПРОВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "44118658", Address = "52005, М.ДНIПРО, ПРОВ. УНIВЕРСАЛЬНИЙ ,12"},
            new DpiDepartment {C_REG = 4, C_RAJ = 19, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, КРИНИЧАНСЬКА ДПІ", NAME_RAJ = "КАМ'ЯНСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "52300, СМТ.КРИНИЧКИ, ВУЛ. НАГIРНА, 2"},
            new DpiDepartment {C_REG = 4, C_RAJ = 20, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, МАГДАЛИНІВСЬКА ДПІ", NAME_RAJ = "НОВОМОСКОВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "51100, СМТ.МАГДАЛИНIВКА, ВУЛ. ЦЕНТРАЛЬНА, 46"},
            new DpiDepartment {C_REG = 4, C_RAJ = 21, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, МЕЖІВСЬКА ДПІ", NAME_RAJ = "СИНЕЛЬНИКІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "52900, СМТ.МЕЖОВА, ВУЛ. ГРУШЕВСЬКОГО, 1"},
            new DpiDepartment {C_REG = 4, C_RAJ = 24, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ПАВЛОГРАДСЬКА ДПІ (ПАВЛОГРАДСЬКИЙ Р-Н)", NAME_RAJ = "ПАВЛОГРАДСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "05140, М.ПАВЛОГРАД, ВУЛ. ВЕРСТАТОБУДIВНИКIВ, 14-А"},
            new DpiDepartment {C_REG = 4, C_RAJ = 25, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ,ПЕТРОПАВЛІВСЬКА ДПІ", NAME_RAJ = "СИНЕЛЬНИКІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "52700, СМТ.ПЕТРОПАВЛIВКА, ВУЛ. ГЕРОЇВ УКРАЇНИ, 62"},
            new DpiDepartment {C_REG = 4, C_RAJ = 26, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ПЕТРИКІВСЬКА ДПІ", NAME_RAJ = "ДНІПРОВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "51800, СМТ.ПЕТРИКIВКА, ВУЛ. ГОНЧАРА, 3 а"},
            new DpiDepartment {C_REG = 4, C_RAJ = 27, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ПОКРОВСЬКА ДПІ", NAME_RAJ = "СИНЕЛЬНИКІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "53600, СМТ.ПОКРОВСЬКЕ,  ВУЛ. ДМИТРА ЯВОРНИЦЬКОГО, 119"},
            new DpiDepartment {C_REG = 4, C_RAJ = 28, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, П'ЯТИХАТСЬКА ДПІ", NAME_RAJ = "КАМ'ЯНСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "52100, М.П'ЯТИХАТКИ, ВУЛ. ШЕВЧЕНКА, 116"},
            new DpiDepartment {C_REG = 4, C_RAJ = 30, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, СОЛОНЯНСЬКА ДПІ", NAME_RAJ = "ДНІПРОВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "52400, СМТ.СОЛОНЕ, ВУЛ. ГАГАРIНА, 12А"},
            new DpiDepartment {C_REG = 4, C_RAJ = 31, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, СОФІЇВСЬКА ДПІ", NAME_RAJ = "КРИВОРІЗЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "53100, СМТ.СОФIЇВКА, ВУЛ. МЕЛIОРАТИВНА, 3"},
            new DpiDepartment {C_REG = 4, C_RAJ = 32, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ,ТОМАКІВСЬКА ДПІ", NAME_RAJ = "НІКОПОЛЬСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "53500, СМТ.ТОМАКIВКА, ВУЛ. ЛЕСI УКРАЇНКИ, 14"},
            new DpiDepartment {C_REG = 4, C_RAJ = 33, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ЦАРИЧАНСЬКА ДПІ", NAME_RAJ = "ДНІПРОВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "51000, СМТ.ЦАРИЧАНКА, ВУЛ. 14-Ї ГВ.ДИВIЗIЇ, 8"},
            new DpiDepartment {C_REG = 4, C_RAJ = 34, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ШИРОКІВСЬКА ДПІ", NAME_RAJ = "КРИВОРІЗЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "53700, СМТ.ШИРОКЕ, ВУЛ. ВИШНЕВА, 1"},
            new DpiDepartment {C_REG = 4, C_RAJ = 35, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ЮР'ЇВСЬКА ДПІ", NAME_RAJ = "ПАВЛОГРАДСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44118658", Address = "51300, С.ВАРВАРIВКА, ВУЛ. ПРИСТАНЦIЙНА,4"},
            new DpiDepartment {C_REG = 4, C_RAJ = 61, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ПРИДНІПРОВСЬКА ДПІ (АМУР-НИЖНЬОДНІПРОВСЬКИЙ Р-Н  М.ДНІПРА)", NAME_RAJ = "АМУР-НИЖНЬОДНІПРОВСЬКИЙ РАЙОН М.ДНІПРА", T_STI = 2, Edrpou = "44118658", Address = "49087, М.ДНIПРО, ПРОВ. УНIВЕРСАЛЬНИЙ ,12"},
            new DpiDepartment {C_REG = 4, C_RAJ = 62, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ШЕВЧЕНКІВСЬКА ДПІ", NAME_RAJ = "ШЕВЧЕНКІВСЬКИЙ РАЙОН М.ДНІПРА", T_STI = 2, Edrpou = "44118658", Address = "49061, М.ДНIПРО, ПР-Т БОГДАНА ХМЕЛЬНИЦЬКОГО, 25"},
            new DpiDepartment {C_REG = 4, C_RAJ = 63, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, СОБОРНА ДПІ", NAME_RAJ = "СОБОРНИЙ РАЙОН М.ДНІПРА", T_STI = 2, Edrpou = "44118658", Address = "49107, М.ДНIПРО, ВУЛ. ВИСОКОВОЛЬТНА, 24"},
            new DpiDepartment {C_REG = 4, C_RAJ = 64, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ПРИДНІПРОВСЬКА ДПІ (ІНДУСТРІАЛЬНИЙ Р-Н М.ДНІПРА)", NAME_RAJ = "ІНДУСТРІАЛЬНИЙ РАЙОН М.ДНІПРА", T_STI = 6, Edrpou = "44118658", Address = "49026, М.ДНIПРО, ПРОВ. УНIВЕРСАЛЬНИЙ ,12"},
            new DpiDepartment {C_REG = 4, C_RAJ = 66, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ПРАВОБЕРЕЖНА ДПІ (ЧЕЧЕЛІВСЬКИЙ Р-Н М.ДНІПРА)", NAME_RAJ = "ЧЕЧЕЛІВСЬКИЙ РАЙОН М.ДНІПРА", T_STI = 2, Edrpou = "44118658", Address = "49047, М.ДНIПРО, ВУЛ.ТЕАТРАЛЬНА, 1А"},
            new DpiDepartment {C_REG = 4, C_RAJ = 68, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ДНІПРОПЕТРОВСЬКІЙ ОБЛАСТІ, ПРИДНІПРОВСЬКА ДПІ (САМАРСЬКИЙ Р-Н М.ДНІПРА)", NAME_RAJ = "САМАРСЬКИЙ РАЙОН М.ДНІПРА", T_STI = 2, Edrpou = "44118658", Address = "49026, М.ДНIПРО, ПРОВ. УНIВЕРСАЛЬНИЙ ,12"},
        };

        /// <summary>
        /// Full path of the user database file, built by Execute and opened by GetUserConnection;
        /// null until Execute runs.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// Returns (0, null) when UpdateData completes and (-1, exception) when it throws, so
        /// callers test Item1 instead of catching.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");

            try
            {
                // Any exception that escapes UpdateData ends up here, such as a failure to open
                // the connection or to run the lookup SELECT. Because the commit is the last step
                // of UpdateData, none of its changes are committed in that case.
                UpdateData();
            }
            catch (Exception ex)
            {
                return new Tuple<int, Exception>(-1, ex);
            }
            // Reached only after UpdateData has committed its transaction.
            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Opens a new connection on every call through ConnectionHelper; UpdateData calls it once
        /// and owns its disposal through its using block.
        /// </summary>
        private SQLiteConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Runs all deletes and upserts inside one transaction on one connection. Each command is
        /// created and parameterized once, then reused per entry, so its parameter values must be
        /// set before every execution. Individual write failures are caught and ignored, so one bad
        /// entry does not stop the rest. Only a failure in opening, in the lookup SELECT, in
        /// reading its row or in committing aborts the whole run.
        /// </summary>
        private void UpdateData()
        {
            // The connection is disposed when this method returns or throws, after the transaction
            // block inside it has ended.
            using (var conn = GetUserConnection())
            {
                // Every command below is assigned this transaction, so its writes become permanent
                // only on Commit at the end. Leaving this block without reaching Commit disposes
                // the transaction uncommitted.
                using (var tran = conn.BeginTransaction())
                {

                    // The six commands are nested so that each is disposed before the transaction
                    // block ends. None of them is executed until all are fully prepared.
                    using (var cmdSel = conn.CreateCommand())
                    {
                        using (var cmdRemoveDep = conn.CreateCommand())
                        {
                            using (var cmdRemvOrg = conn.CreateCommand())
                            {
                                using (var cmdGnauEdrpou = conn.CreateCommand())
                                {
                                    using (var cmdInsert = conn.CreateCommand())
                                    {
                                        using (var cmdUpdate = conn.CreateCommand())
                                        {
                                            // Lookup used by both loops: finds the department row
                                            // for a (C_REG, C_RAJ) pair and supplies its Edrpou
                                            // and its ID. That ID is the value matched against
                                            // Organizations.InspectionId.
                                            cmdSel.Transaction = tran;
                                            // SELECT * returns every column, but only Edrpou and
                                            // ID are read below.
                                            cmdSel.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                                            var pCREG_SEL = cmdSel.CreateParameter();
                                            pCREG_SEL.ParameterName = "@C_REG";
                                            pCREG_SEL.SourceColumn = "C_REG";
                                            pCREG_SEL.DbType = DbType.Int32;
                                            var pCRAJ_SEL = cmdSel.CreateParameter();
                                            pCRAJ_SEL.ParameterName = "@C_RAJ";
                                            pCRAJ_SEL.SourceColumn = "C_RAJ";
                                            pCRAJ_SEL.DbType = DbType.Int32;
                                            cmdSel.Parameters.AddRange(new[] { pCREG_SEL, pCRAJ_SEL });

                                            // Deletes the department row itself. It runs only
                                            // after cmdRemvOrg has detached the organizations that
                                            // reference the row.
                                            cmdRemoveDep.Transaction = tran;
                                            cmdRemoveDep.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                                            var pCREG = cmdRemoveDep.CreateParameter();
                                            pCREG.ParameterName = "@C_REG";
                                            pCREG.SourceColumn = "C_REG";
                                            pCREG.DbType = DbType.Int32;
                                            var pCRAJ = cmdRemoveDep.CreateParameter();
                                            pCRAJ.ParameterName = "@C_RAJ";
                                            pCRAJ.SourceColumn = "C_RAJ";
                                            pCRAJ.DbType = DbType.Int32;
                                            cmdRemoveDep.Parameters.AddRange(new[] { pCREG, pCRAJ });

                                            // Detaches organizations from a department being
                                            // removed by clearing both InspectionId and
                                            // GnauEdrpou. This way no organization keeps the ID or
                                            // Edrpou of a deleted row.
                                            cmdRemvOrg.Transaction = tran;
                                            cmdRemvOrg.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [InspectionId]=@InspectionId;";
                                            var pInspectionId = cmdRemvOrg.CreateParameter();
                                            pInspectionId.ParameterName = "@InspectionId";
                                            pInspectionId.SourceColumn = "InspectionId";
                                            // Bound as Int64 to match the ID value read with
                                            // Convert.ToInt64.
                                            pInspectionId.DbType = DbType.Int64;
                                            cmdRemvOrg.Parameters.AddRange(new[] { pInspectionId });

                                            // Rewrites the stored GnauEdrpou of every organization
                                            // whose InspectionId equals the department's ID. It is
                                            // used when a renewed department's Edrpou changes, so
                                            // the copies held by organizations match.
                                            cmdGnauEdrpou.Transaction = tran;
                                            cmdGnauEdrpou.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";
                                            var pGnauEdrpou = cmdGnauEdrpou.CreateParameter();
                                            pGnauEdrpou.ParameterName = "@GnauEdrpou";
                                            pGnauEdrpou.SourceColumn = "GnauEdrpou";
                                            pGnauEdrpou.DbType = DbType.String;
                                            pGnauEdrpou.Size = 10;
                                            var pInspectionId2 = cmdGnauEdrpou.CreateParameter();
                                            pInspectionId2.ParameterName = "@InspectionId";
                                            pInspectionId2.SourceColumn = "InspectionId";
                                            pInspectionId2.DbType = DbType.Int64;
                                            cmdGnauEdrpou.Parameters.AddRange(new[] { pGnauEdrpou, pInspectionId2 });

                                            // Inserts a department that has no row yet for its
                                            // (C_REG, C_RAJ) pair, with all eight columns taken
                                            // from the entry.
                                            cmdInsert.Transaction = tran;
                                            cmdInsert.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";
                                            var pp1 = cmdInsert.CreateParameter();
                                            pp1.ParameterName = "@C_REG";
                                            pp1.SourceColumn = "C_REG";
                                            pp1.DbType = DbType.Int32;
                                            var pp2 = cmdInsert.CreateParameter();
                                            pp2.ParameterName = "@C_RAJ";
                                            pp2.SourceColumn = "C_RAJ";
                                            pp2.DbType = DbType.Int32;
                                            var pp3 = cmdInsert.CreateParameter();
                                            pp3.ParameterName = "@T_STI";
                                            pp3.SourceColumn = "T_STI";
                                            pp3.DbType = DbType.Int32;
                                            var pp4 = cmdInsert.CreateParameter();
                                            pp4.ParameterName = "@C_STI";
                                            pp4.SourceColumn = "C_STI";
                                            pp4.DbType = DbType.String;
                                            pp4.Size = 10;
                                            var pp5 = cmdInsert.CreateParameter();
                                            pp5.ParameterName = "@NAME_STI";
                                            pp5.SourceColumn = "NAME_STI";
                                            pp5.DbType = DbType.String;
                                            pp5.Size = 250;
                                            var pp6 = cmdInsert.CreateParameter();
                                            pp6.ParameterName = "@NAME_RAJ";
                                            pp6.SourceColumn = "NAME_RAJ";
                                            pp6.DbType = DbType.String;
                                            pp6.Size = 250;
                                            var pp7 = cmdInsert.CreateParameter();
                                            pp7.ParameterName = "@Edrpou";
                                            pp7.SourceColumn = "Edrpou";
                                            pp7.DbType = DbType.String;
                                            pp7.Size = 10;
                                            var pp8 = cmdInsert.CreateParameter();
                                            pp8.ParameterName = "@Address";
                                            pp8.SourceColumn = "Address";
                                            pp8.DbType = DbType.String;
                                            pp8.Size = 250;
                                            cmdInsert.Parameters.AddRange(new[] { pp1, pp2, pp3, pp4, pp5, pp6, pp7, pp8 });

                                            // Refreshes an existing department, but the
                                            // [AutoUpdate] condition limits it to rows whose
                                            // AutoUpdate column is true. A row with that column
                                            // false or NULL keeps its stored values, and the
                                            // statement affects zero rows without raising an
                                            // error.
                                            cmdUpdate.Transaction = tran;
                                            cmdUpdate.CommandText = "UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ AND [AutoUpdate];";
                                            var pq1 = cmdUpdate.CreateParameter();
                                            pq1.ParameterName = "@C_REG";
                                            pq1.SourceColumn = "C_REG";
                                            pq1.DbType = DbType.Int32;
                                            var pq2 = cmdUpdate.CreateParameter();
                                            pq2.ParameterName = "@C_RAJ";
                                            pq2.SourceColumn = "C_RAJ";
                                            pq2.DbType = DbType.Int32;
                                            var pq3 = cmdUpdate.CreateParameter();
                                            pq3.ParameterName = "@T_STI";
                                            pq3.SourceColumn = "T_STI";
                                            pq3.DbType = DbType.Int32;
                                            var pq4 = cmdUpdate.CreateParameter();
                                            pq4.ParameterName = "@C_STI";
                                            pq4.SourceColumn = "C_STI";
                                            pq4.DbType = DbType.String;
                                            pq4.Size = 10;
                                            var pq5 = cmdUpdate.CreateParameter();
                                            pq5.ParameterName = "@NAME_STI";
                                            pq5.SourceColumn = "NAME_STI";
                                            pq5.DbType = DbType.String;
                                            pq5.Size = 250;
                                            var pq6 = cmdUpdate.CreateParameter();
                                            pq6.ParameterName = "@NAME_RAJ";
                                            pq6.SourceColumn = "NAME_RAJ";
                                            pq6.DbType = DbType.String;
                                            pq6.Size = 250;
                                            var pq7 = cmdUpdate.CreateParameter();
                                            pq7.ParameterName = "@Edrpou";
                                            pq7.SourceColumn = "Edrpou";
                                            pq7.DbType = DbType.String;
                                            pq7.Size = 10;
                                            var pq8 = cmdUpdate.CreateParameter();
                                            pq8.ParameterName = "@Address";
                                            pq8.SourceColumn = "Address";
                                            pq8.DbType = DbType.String;
                                            pq8.Size = 250;
                                            // The parameters are added in a different order from
                                            // the SQL text. SQLite binds them by their @ names, so
                                            // this order does not change which value goes where.
                                            cmdUpdate.Parameters.AddRange(new[] { pq3, pq4, pq5, pq6, pq7, pq8, pq1, pq2 });

                                            // Delete pass. Each department's Edrpou and ID are
                                            // read first, because the ID is needed to find its
                                            // organizations before the row is gone.
                                            foreach (var item in _remove)
                                            {
                                                if (item == null)
                                                    continue;
                                                // Only the lookup parameters are set here. Each
                                                // command holds its own parameter objects, so the
                                                // delete's parameters are set separately below.
                                                pCREG_SEL.Value = item.C_REG;
                                                pCRAJ_SEL.Value = item.C_RAJ;
                                                string edrpou = null;
                                                long rowId = 0;
                                                using (var rd = cmdSel.ExecuteReader())
                                                {
                                                    // Skips the entry if no reader was returned, leaving
                                                    // both values at their defaults.
                                                    if (rd == null)
                                                        continue;
                                                    // Only the first matching row is read. If none
                                                    // matches, edrpou stays null and rowId stays 0.
                                                    if (rd.Read())
                                                    {
                                                        edrpou = Convert.ToString(rd["Edrpou"]);
                                                        rowId = Convert.ToInt64(rd["ID"]);
                                                    }
                                                }
                                                // A missing row is skipped, and so is a row whose
                                                // Edrpou is NULL or empty, since Convert.ToString
                                                // turns DBNull into an empty string. Neither the
                                                // organizations nor the department row are touched
                                                // for such an entry.
                                                if (string.IsNullOrEmpty(edrpou))
                                                    continue;
                                                // Organizations are detached before the delete. A
                                                // failure here is swallowed, and the delete still
                                                // runs.
                                                try
                                                {
                                                    pInspectionId.Value = rowId;
                                                    cmdRemvOrg.ExecuteNonQuery();
                                                }
                                                catch (Exception)
                                                {

                                                }
                                                // A failed delete is also swallowed, leaving that
                                                // row in place while the rest of the transaction
                                                // proceeds.
                                                try
                                                {
                                                    pCREG.Value = item.C_REG;
                                                    pCRAJ.Value = item.C_RAJ;
                                                    cmdRemoveDep.ExecuteNonQuery();
                                                }
                                                catch (Exception)
                                                {

                                                }

                                            }
                                            // Upsert pass. Each entry is looked up by its pair: no
                                            // row means insert, and an existing row means an
                                            // optional organization Edrpou rewrite followed by the
                                            // conditional update.
                                            foreach (var item in _renew)
                                            {
                                                if (item == null)
                                                    continue;
                                                pCREG_SEL.Value = item.C_REG;
                                                pCRAJ_SEL.Value = item.C_RAJ;
                                                string edrpou = null;
                                                long rowId = 0;
                                                // This using block closes the reader before any
                                                // insert or update of the same iteration runs on the
                                                // connection.
                                                using (var rd = cmdSel.ExecuteReader())
                                                {
                                                    if (rd == null)
                                                        continue;
                                                    if (rd.Read())
                                                    {
                                                        edrpou = Convert.ToString(rd["Edrpou"]);
                                                        rowId = Convert.ToInt64(rd["ID"]);
                                                    }
                                                }

                                                // Unlike the delete pass, only null is tested here.
                                                // Null means no row was found, while a row whose
                                                // Edrpou is NULL reads as an empty string and takes
                                                // the update path below. For example, a stored NULL
                                                // reads as "", which differs from "44118658", so the
                                                // organizations get "44118658" and the row is
                                                // updated if AutoUpdate allows.
                                                if (edrpou == null)
                                                {
                                                    // An insert that throws is ignored, and that entry
                                                    // is left without a row.
                                                    try
                                                    {
                                                        // Assignment order does not matter, since all eight
                                                        // values are set before the single execution.
                                                        pp4.Value = item.C_STI;
                                                        pp5.Value = item.NAME_STI;
                                                        pp1.Value = item.C_REG;
                                                        pp2.Value = item.C_RAJ;
                                                        pp6.Value = item.NAME_RAJ;
                                                        pp3.Value = item.T_STI;
                                                        pp7.Value = item.Edrpou;
                                                        pp8.Value = item.Address;
                                                        cmdInsert.ExecuteNonQuery();
                                                    }
                                                    catch (Exception)
                                                    {

                                                    }
                                                    // Skips the rewrite and update steps for an entry
                                                    // that took the insert path, whether or not the
                                                    // insert succeeded.
                                                    continue;
                                                }

                                                // The comparison is ordinal, so any difference in
                                                // characters or case counts as a change; when the
                                                // values match, organizations are left as they are.
                                                // This rewrite does not check AutoUpdate, so
                                                // organizations can receive the new Edrpou even when
                                                // the update below leaves the department row
                                                // unchanged.
                                                if (string.CompareOrdinal(item.Edrpou, edrpou) != 0)
                                                {
                                                    try
                                                    {
                                                        // rowId is the ID read by the lookup, which is the
                                                        // value organizations hold in InspectionId.
                                                        pGnauEdrpou.Value = item.Edrpou;
                                                        pInspectionId2.Value = rowId;
                                                        cmdGnauEdrpou.ExecuteNonQuery();
                                                    }
                                                    catch (Exception)
                                                    {

                                                    }
                                                }
                                                // Runs for every existing row, whether or not its
                                                // Edrpou changed. The [AutoUpdate] condition in
                                                // cmdUpdate decides whether anything is written, and
                                                // an exception here is swallowed like the other
                                                // writes.
                                                try
                                                {
                                                    pq4.Value = item.C_STI;
                                                    pq5.Value = item.NAME_STI;
                                                    pq1.Value = item.C_REG;
                                                    pq2.Value = item.C_RAJ;
                                                    pq6.Value = item.NAME_RAJ;
                                                    pq3.Value = item.T_STI;
                                                    pq7.Value = item.Edrpou;
                                                    pq8.Value = item.Address;
                                                    cmdUpdate.ExecuteNonQuery();
                                                }
                                                catch (Exception)
                                                {

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Reached only if no exception escaped the loops. Swallowed write failures do
                    // not prevent this commit, so successful writes are kept even when some
                    // entries failed.
                    tran.Commit();
                }
            }
        }
    }
}
