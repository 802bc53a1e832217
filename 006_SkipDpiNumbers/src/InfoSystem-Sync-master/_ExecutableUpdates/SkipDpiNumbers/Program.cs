/*
 * Brings the GNAUDepartments table of a SQLite user database in line with a fixed list of
 * department records, and keeps the Organizations rows that point at those departments consistent.
 * Execute builds the database path, then UpdateData opens one connection and one transaction,
 * prepares six parameterised commands, and runs two loops. The first loop detaches organizations
 * from listed departments and then deletes those departments; the second inserts missing
 * departments or refreshes existing ones. Each per-row write swallows its own exception, so only
 * failures outside those blocks, such as opening the connection, reading a lookup row or
 * committing, reach Execute. Execute turns those failures into a -1 result code paired with the
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    /// <summary>
    /// UpdateData is private and called only from Execute, which sets _userDbPath first.
    /// GetUserConnection relies on that path being set.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Full path of the user database, built by Execute and read by GetUserConnection. It stays
        /// null until Execute has run.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// Returns (0, null) when UpdateData finishes, and (-1, exception) when an exception
        /// escapes it. A 0 result does not mean every row write succeeded, because UpdateData
        /// swallows per-row failures.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
            try
            {
                this.UpdateData();
            }
            catch (Exception ex)
            {
                // The caught exception is passed back unchanged. Any writes made before the
                // failure are rolled back, because UpdateData disposes its transaction without
                // committing it.
                return new Tuple<int, Exception>(-1, ex);
            }
            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Departments to delete, matched on C_REG and C_RAJ, after their organizations are
        /// detached. The list is declared empty here, so the removal loop in UpdateData runs zero
        /// times.
        /// </summary>
        private readonly RemoveItem[] _remove = new RemoveItem[]
        {
        };

        /// <summary>
        /// Departments to insert when missing or refresh when present, each keyed by its (C_REG,
        /// C_RAJ) pair. Every entry shares one C_REG value, has a distinct C_RAJ and carries the
        /// same Edrpou. Entries are not sorted by C_RAJ, but each one is looked up and written on
        /// its own key, so the order does not change the result. No entry sets C_STI, so inserts
        /// and updates write whatever that property holds by default.
        /// </summary>
        private readonly DpiDepartment[] _renew = new DpiDepartment[]
        {
            new DpiDepartment() {C_REG = 13, C_RAJ = 1, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ", NAME_RAJ = "ЛЬВІВСЬКА ОБЛАСТЬ", T_STI = 1, Edrpou = "43968090", Address = "79003, М.ЛЬВIВ, ВУЛ. СТРИЙСЬКА, 35"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 3, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ЗАЛІЗНИЧНЕ УПРАВЛІННЯ,ЗАЛІЗНИЧНА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЗАЛІЗНИЧНИЙ РАЙОН М. ЛЬВОВА)", NAME_RAJ = "ЗАЛІЗНИЧНИЙ РАЙОН М. ЛЬВОВА", T_STI = 2, Edrpou = "43968090", Address = "79003, М.ЛЬВIВ, ВУЛ. СТРИЙСЬКА, 35"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 4, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ГАЛИЦЬКЕ УПРАВЛІННЯ,ГАЛИЦЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ГАЛИЦЬКИЙ РАЙОН М. ЛЬВОВА)", NAME_RAJ = "ГАЛИЦЬКИЙ РАЙОН М. ЛЬВОВА", T_STI = 2, Edrpou = "43968090", Address = "79003, М.ЛЬВIВ, ВУЛ. СТРИЙСЬКА, 35"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 5, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ЗАЛІЗНИЧНЕ УПРАВЛІННЯ,ФРАНКІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ФРАНКІВСЬКИЙ РАЙОН М. ЛЬВОВА)", NAME_RAJ = "ФРАНКІВСЬКИЙ РАЙОН М. ЛЬВОВА", T_STI = 2, Edrpou = "43968090", Address = "79003, М.ЛЬВIВ, ВУЛ. СТРИЙСЬКА, 35"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 6, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ЛИЧАКІВСЬКЕ УПРАВЛІННЯ,ЛИЧАКІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЛИЧАКІВСЬКИЙ РАЙОН М. ЛЬВОВА)", NAME_RAJ = "ЛИЧАКІВСЬКИЙ РАЙОН М. ЛЬВОВА", T_STI = 2, Edrpou = "43968090", Address = "79003, М.ЛЬВIВ, ВУЛ. СТРИЙСЬКА, 35"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 7, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ЛИЧАКІВСЬКЕ УПРАВЛІННЯ,ШЕВЧЕНКІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ШЕВЧЕНКІВСЬКИЙ РАЙОН М. ЛЬВОВА)", NAME_RAJ = "ШЕВЧЕНКІВСЬКИЙ РАЙОН М. ЛЬВОВА", T_STI = 2, Edrpou = "43968090", Address = "79003, М.ЛЬВIВ, ВУЛ. СТРИЙСЬКА, 35"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 8, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ДРОГОБИЦЬКЕ УПРАВЛІННЯ,БОРИСЛАВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М. БОРИСЛАВ)", NAME_RAJ = "М. БОРИСЛАВ", T_STI = 2, Edrpou = "43968090", Address = "82300, М.БОРИСЛАВ, ВУЛ. КАРПАТСЬКА БРАМА, 14"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 9, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ДРОГОБИЦЬКЕ УПРАВЛІННЯ,ДРОГОБИЦЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М. ДРОГОБИЧ)", NAME_RAJ = "М. ДРОГОБИЧ", T_STI = 6, Edrpou = "43968090", Address = "82100, М.ДРОГОБИЧ, ВУЛ. ШЕВЧЕНКА, 9"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 17, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ДРОГОБИЦЬКЕ УПРАВЛІННЯ,ДРОГОБИЦЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ДРОГОБИЦЬКИЙ РАЙОН)", NAME_RAJ = "ДРОГОБИЦЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "82100, М.ДРОГОБИЧ, ВУЛ. ШЕВЧЕНКА, 9"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 10, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,САМБІРСЬКЕ УПРАВЛІННЯ,САМБІРСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М. САМБІР)", NAME_RAJ = "М. САМБІР", T_STI = 6, Edrpou = "43968090", Address = "81400, М.САМБIР, ВУЛ.ЧОРНОВОЛА, 2А"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 27, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,САМБІРСЬКЕ УПРАВЛІННЯ,САМБІРСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (САМБІРСЬКИЙ РАЙОН)", NAME_RAJ = "САМБІРСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "81400, М.САМБIР, ВУЛ.ЧОРНОВОЛА, 2А"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 11, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,СТРИЙСЬКЕ УПРАВЛІННЯ,СТРИЙСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М. СТРИЙ)", NAME_RAJ = "М. СТРИЙ", T_STI = 6, Edrpou = "43968090", Address = "82400, М.СТРИЙ, ВУЛ. СКОЛIВСЬКА, 7"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 30, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,СТРИЙСЬКЕ УПРАВЛІННЯ,СТРИЙСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (СТРИЙСЬКИЙ РАЙОН)", NAME_RAJ = "СТРИЙСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "82400, М.СТРИЙ, ВУЛ. СКОЛIВСЬКА, 7"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 51, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,СТРИЙСЬКЕ УПРАВЛІННЯ,СТРИЙСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М. МОРШИН)", NAME_RAJ = "М. МОРШИН", T_STI = 2, Edrpou = "43968090", Address = "82400, М.СТРИЙ, ВУЛ. СКОЛIВСЬКА, 7"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 12, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ДРОГОБИЦЬКЕ УПРАВЛІННЯ,ТРУСКАВЕЦЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М. ТРУСКАВЕЦЬ)", NAME_RAJ = "М. ТРУСКАВЕЦЬ", T_STI = 2, Edrpou = "43968090", Address = "82200, М.ТРУСКАВЕЦЬ, ПЛ. В.ЧОРНОВОЛА, 2"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 13, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ЧЕРВОНОГРАДСЬКЕ УПРАВЛІННЯ,ЧЕРВОНОГРАДСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М. ЧЕРВОНОГРАД)", NAME_RAJ = "М. ЧЕРВОНОГРАД", T_STI = 2, Edrpou = "43968090", Address = "80100, М.ЧЕРВОНОГРАД, ПЛ. СОБОРНА 3"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 14, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,БУСЬКЕ УПРАВЛІННЯ,БРОДІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (БРОДІВСЬКИЙ РАЙОН)", NAME_RAJ = "БРОДІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "80600, М.БРОДИ, ВУЛ. ЗАЛIЗНИЧНА 21"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 15, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,БУСЬКЕ УПРАВЛІННЯ,БУСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (БУСЬКИЙ РАЙОН)", NAME_RAJ = "БУСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "80500, М.БУСЬК, ПЛ. 900-РIЧЧЯ М.БУСЬКА, 1"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 16, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ГОРОДОЦЬКЕ УПРАВЛІННЯ,ГОРОДОЦЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ГОРОДОЦЬКИЙ РАЙОН)", NAME_RAJ = "ГОРОДОЦЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "81500, М.ГОРОДОК, М-Н ГАЙДАМАКIВ, 22"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 18, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,СТРИЙСЬКЕ УПРАВЛІННЯ,ЖИДАЧІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЖИДАЧІВСЬКИЙ РАЙОН)", NAME_RAJ = "ЖИДАЧІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "81700, М.ЖИДАЧIВ, ВУЛ.ВОКЗАЛЬНА,6"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 19, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,БУСЬКЕ УПРАВЛІННЯ,ЗОЛОЧІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЗОЛОЧІВСЬКИЙ РАЙОН)", NAME_RAJ = "ЗОЛОЧІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "80700, М.ЗОЛОЧIВ, ВУЛ. ЛЕРМОНТОВА, 1"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 20, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ЧЕРВОНОГРАДСЬКЕ УПРАВЛІННЯ,КАМ'ЯНКА-БУЗЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (КАМ'ЯНКА-БУЗЬКИЙ РАЙОН)", NAME_RAJ = "КАМ'ЯНКА-БУЗЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "80400, М.КАМ'ЯНКА-БУЗЬКА, ВУЛ. НЕЗАЛЕЖНОСТI, 18"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 21, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,СТРИЙСЬКЕ УПРАВЛІННЯ,МИКОЛАЇВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (МИКОЛАЇВСЬКИЙ РАЙОН)", NAME_RAJ = "МИКОЛАЇВСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "43968090", Address = "81600, М.МИКОЛАЇВ, Б-Р ПРОЕКТНИЙ, 3"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 52, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,СТРИЙСЬКЕ УПРАВЛІННЯ,МИКОЛАЇВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М. НОВИЙ РОЗДІЛ)", NAME_RAJ = "М. НОВИЙ РОЗДІЛ", T_STI = 2, Edrpou = "43968090", Address = "81600, М.МИКОЛАЇВ, Б-Р ПРОЕКТНИЙ, 3"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 22, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ГОРОДОЦЬКЕ УПРАВЛІННЯ,МОСТИСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (МОСТИСЬКИЙ РАЙОН)", NAME_RAJ = "МОСТИСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "81300, М.МОСТИСЬКА, ВУЛ. ШЕВЧЕНКА, 15"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 23, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ЧЕРВОНОГРАДСЬКЕ УПРАВЛІННЯ,ЖОВКІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЖОВКІВСЬКИЙ РАЙОН)", NAME_RAJ = "ЖОВКІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "80300, М.ЖОВКВА, ВУЛ. СВЯТОЇ ТРIЙЦI, 10"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 24, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,БУСЬКЕ УПРАВЛІННЯ,ПЕРЕМИШЛЯНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ПЕРЕМИШЛЯНСЬКИЙ РАЙОН)", NAME_RAJ = "ПЕРЕМИШЛЯНСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "81200, М.ПЕРЕМИШЛЯНИ, ВУЛ. ГАЛИЦЬКА, 26А"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 25, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ГОРОДОЦЬКЕ УПРАВЛІННЯ,ПУСТОМИТІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ПУСТОМИТІВСЬКИЙ РАЙОН)", NAME_RAJ = "ПУСТОМИТІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "81100, М.ПУСТОМИТИ, ВУЛ. РАДОЦИНСЬКА, 1"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 26, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ЧЕРВОНОГРАДСЬКЕ УПРАВЛІННЯ,РАДЕХІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (РАДЕХІВСЬКИЙ РАЙОН)", NAME_RAJ = "РАДЕХІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "80200, М.РАДЕХIВ, ПР-Т ВIДРОДЖЕННЯ, 8"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 28, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,СТРИЙСЬКЕ УПРАВЛІННЯ,СКОЛІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (СКОЛІВСЬКИЙ РАЙОН)", NAME_RAJ = "СКОЛІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "82600, М.СКОЛЕ, ВУЛ. КНЯЗЯ СВЯТОСЛАВА, 5/А"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 29, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ЧЕРВОНОГРАДСЬКЕ УПРАВЛІННЯ,СОКАЛЬСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (СОКАЛЬСЬКИЙ РАЙОН)", NAME_RAJ = "СОКАЛЬСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "80000, М.СОКАЛЬ, ВУЛ. ШЕПТИЦЬКОГО 40"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 31, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,САМБІРСЬКЕ УПРАВЛІННЯ,СТАРОСАМБІРСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (СТАРОСАМБІРСЬКИЙ РАЙОН)", NAME_RAJ = "СТАРОСАМБІРСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "82000, М.СТАРИЙ САМБIР, ПЛ. РИНОК, 10"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 32, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,САМБІРСЬКЕ УПРАВЛІННЯ,ТУРКІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ТУРКІВСЬКИЙ РАЙОН)", NAME_RAJ = "ТУРКІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "82500, М.ТУРКА, ПЛ. РИНОК, 24"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 33, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ГОРОДОЦЬКЕ УПРАВЛІННЯ,ЯВОРІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЯВОРІВСЬКИЙ РАЙОН)", NAME_RAJ = "ЯВОРІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "43968090", Address = "81000, М.ЯВОРIВ, ВУЛ. ЛЬВIВСЬКА, 42"},
            new DpiDepartment() {C_REG = 13, C_RAJ = 50, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЛЬВІВСЬКІЙ ОБЛАСТІ,ГАЛИЦЬКЕ УПРАВЛІННЯ,СИХІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (СИХІВСЬКИЙ РАЙОН М. ЛЬВОВА)", NAME_RAJ = "СИХІВСЬКИЙ РАЙОН М. ЛЬВОВА", T_STI = 2, Edrpou = "43968090", Address = "79003, М.ЛЬВIВ, ВУЛ. СТРИЙСЬКА, 35"},
        };

        /// <summary>
        /// Gets its result purely through side effects on the database: lookups decide, for each
        /// listed item, whether to delete, insert or update. All writes are committed together at
        /// the end, or discarded together if an exception escapes.
        /// </summary>
        private void UpdateData()
        {
            // Every command is created on this single connection and enlisted in the single
            // transaction. If an exception leaves this block before Commit, disposing the
            // transaction rolls back everything written so far in both loops.
            using (var connection = this.GetUserConnection())
            using (var transaction = connection.BeginTransaction())
            using (var sqGetCommand = connection.CreateCommand())
            using (var sqInsertCommand = connection.CreateCommand())
            using (var sqNullifyCommand = connection.CreateCommand())
            using (var sqSetEdrpouCommand = connection.CreateCommand())
            using (var sqInsertDepartmentCommand = connection.CreateCommand())
            using (var sqUpdateDepartmentCommand = connection.CreateCommand())
            {
                // Each command is bound to the shared transaction explicitly, so its reads see the
                // writes made earlier in the same run. For example, a department deleted in the
                // removal pass is no longer found in the renew pass.
                sqGetCommand.Transaction = transaction;
                // Lookup shared by both loops; of the first matching row, only the Edrpou and ID
                // columns are read later.
                sqGetCommand.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                var sqGetParameterC_REG = sqGetCommand.CreateParameter();
                sqGetParameterC_REG.ParameterName = "@C_REG";
                // SourceColumn only matters when a data adapter maps rows to parameters. Here
                // every Value is assigned by hand before each execution.
                sqGetParameterC_REG.SourceColumn = "C_REG";
                sqGetParameterC_REG.DbType = DbType.Int32;
                var sqGetParameterC_RAJ = sqGetCommand.CreateParameter();
                sqGetParameterC_RAJ.ParameterName = "@C_RAJ";
                sqGetParameterC_RAJ.SourceColumn = "C_RAJ";
                sqGetParameterC_RAJ.DbType = DbType.Int32;
                sqGetCommand.Parameters.AddRange(new[] { sqGetParameterC_REG, sqGetParameterC_RAJ });

                sqInsertCommand.Transaction = transaction;
                // This command deletes every department row matching C_REG and C_RAJ. It runs only
                // in the removal loop, after the organizations pointing to that row have been
                // detached.
                sqInsertCommand.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                var sqInsertParameterC_REG = sqInsertCommand.CreateParameter();
                sqInsertParameterC_REG.ParameterName = "@C_REG";
                sqInsertParameterC_REG.SourceColumn = "C_REG";
                sqInsertParameterC_REG.DbType = DbType.Int32;
                var sqInsertParameterC_RAJ = sqInsertCommand.CreateParameter();
                sqInsertParameterC_RAJ.ParameterName = "@C_RAJ";
                sqInsertParameterC_RAJ.SourceColumn = "C_RAJ";
                sqInsertParameterC_RAJ.DbType = DbType.Int32;
                sqInsertCommand.Parameters.AddRange(new[] { sqInsertParameterC_REG, sqInsertParameterC_RAJ });

                sqNullifyCommand.Transaction = transaction;
                // Clears both InspectionId and the GnauEdrpou copy on every organization that
                // references the given department ID. This leaves no organization linked to a row
                // that is about to be deleted.
                sqNullifyCommand.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [InspectionId]=@InspectionId;";
                var sqNullifyParameterInspectionId = sqNullifyCommand.CreateParameter();
                sqNullifyParameterInspectionId.ParameterName = "@InspectionId";
                sqNullifyParameterInspectionId.SourceColumn = "InspectionId";
                sqNullifyParameterInspectionId.DbType = DbType.Int64;
                sqNullifyCommand.Parameters.AddRange(new[] { sqNullifyParameterInspectionId });

                sqSetEdrpouCommand.Transaction = transaction;
                // Writes a department's Edrpou into GnauEdrpou on every organization whose
                // InspectionId is that department's ID. This keeps the organizations' copy in step
                // with the department row.
                sqSetEdrpouCommand.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";
                var sqSetEdrpouParameterEdrpou = sqSetEdrpouCommand.CreateParameter();
                sqSetEdrpouParameterEdrpou.ParameterName = "@GnauEdrpou";
                sqSetEdrpouParameterEdrpou.SourceColumn = "GnauEdrpou";
                sqSetEdrpouParameterEdrpou.DbType = DbType.String;
                sqSetEdrpouParameterEdrpou.Size = 10;
                var sqSetEdrpouParameterInspectionId = sqSetEdrpouCommand.CreateParameter();
                sqSetEdrpouParameterInspectionId.ParameterName = "@InspectionId";
                sqSetEdrpouParameterInspectionId.SourceColumn = "InspectionId";
                sqSetEdrpouParameterInspectionId.DbType = DbType.Int64;
                sqSetEdrpouCommand.Parameters.AddRange(new[] { sqSetEdrpouParameterEdrpou, sqSetEdrpouParameterInspectionId });

                sqInsertDepartmentCommand.Transaction = transaction;
                // Columns not listed here, such as AutoUpdate and ID, take whatever the table
                // schema provides for a new row.
                sqInsertDepartmentCommand.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";
                var sqInsertDepartmentParameterC_REG = sqInsertDepartmentCommand.CreateParameter();
                sqInsertDepartmentParameterC_REG.ParameterName = "@C_REG";
                sqInsertDepartmentParameterC_REG.SourceColumn = "C_REG";
                sqInsertDepartmentParameterC_REG.DbType = DbType.Int32;
                var sqInsertDepartmentParameterC_RAJ = sqInsertDepartmentCommand.CreateParameter();
                sqInsertDepartmentParameterC_RAJ.ParameterName = "@C_RAJ";
                sqInsertDepartmentParameterC_RAJ.SourceColumn = "C_RAJ";
                sqInsertDepartmentParameterC_RAJ.DbType = DbType.Int32;
                var sqInsertDepartmentParameterT_STI = sqInsertDepartmentCommand.CreateParameter();
                sqInsertDepartmentParameterT_STI.ParameterName = "@T_STI";
                sqInsertDepartmentParameterT_STI.SourceColumn = "T_STI";
                sqInsertDepartmentParameterT_STI.DbType = DbType.Int32;
                var sqInsertDepartmentParameterC_STI = sqInsertDepartmentCommand.CreateParameter();
                sqInsertDepartmentParameterC_STI.ParameterName = "@C_STI";
                sqInsertDepartmentParameterC_STI.SourceColumn = "C_STI";
                sqInsertDepartmentParameterC_STI.DbType = DbType.String;
                sqInsertDepartmentParameterC_STI.Size = 10;
                var sqInsertDepartmentParameterNAME_STI = sqInsertDepartmentCommand.CreateParameter();
                sqInsertDepartmentParameterNAME_STI.ParameterName = "@NAME_STI";
                sqInsertDepartmentParameterNAME_STI.SourceColumn = "NAME_STI";
                sqInsertDepartmentParameterNAME_STI.DbType = DbType.String;
                sqInsertDepartmentParameterNAME_STI.Size = 250;
                var sqInsertDepartmentParameterNAME_RAJ = sqInsertDepartmentCommand.CreateParameter();
                sqInsertDepartmentParameterNAME_RAJ.ParameterName = "@NAME_RAJ";
                sqInsertDepartmentParameterNAME_RAJ.SourceColumn = "NAME_RAJ";
                sqInsertDepartmentParameterNAME_RAJ.DbType = DbType.String;
                sqInsertDepartmentParameterNAME_RAJ.Size = 250;
                var sqInsertDepartmentParameterEdrpou = sqInsertDepartmentCommand.CreateParameter();
                sqInsertDepartmentParameterEdrpou.ParameterName = "@Edrpou";
                sqInsertDepartmentParameterEdrpou.SourceColumn = "Edrpou";
                sqInsertDepartmentParameterEdrpou.DbType = DbType.String;
                sqInsertDepartmentParameterEdrpou.Size = 10;
                var sqInsertDepartmentParameterAddress = sqInsertDepartmentCommand.CreateParameter();
                sqInsertDepartmentParameterAddress.ParameterName = "@Address";
                sqInsertDepartmentParameterAddress.SourceColumn = "Address";
                sqInsertDepartmentParameterAddress.DbType = DbType.String;
                sqInsertDepartmentParameterAddress.Size = 250;
                sqInsertDepartmentCommand.Parameters.AddRange(new[] { sqInsertDepartmentParameterC_REG, sqInsertDepartmentParameterC_RAJ, sqInsertDepartmentParameterT_STI, sqInsertDepartmentParameterC_STI, sqInsertDepartmentParameterNAME_STI, sqInsertDepartmentParameterNAME_RAJ, sqInsertDepartmentParameterEdrpou, sqInsertDepartmentParameterAddress });

                sqUpdateDepartmentCommand.Transaction = transaction;
                // The bare [AutoUpdate] condition is part of the WHERE clause, so a row whose
                // AutoUpdate is 0 or NULL matches nothing and keeps its stored values.
                // ExecuteNonQuery then affects zero rows and raises no error.
                sqUpdateDepartmentCommand.CommandText = "UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ AND [AutoUpdate];";
                var sqUpdateDepartmentParameterC_REG = sqUpdateDepartmentCommand.CreateParameter();
                sqUpdateDepartmentParameterC_REG.ParameterName = "@C_REG";
                sqUpdateDepartmentParameterC_REG.SourceColumn = "C_REG";
                sqUpdateDepartmentParameterC_REG.DbType = DbType.Int32;
                var sqUpdateDepartmentParameterC_RAJ = sqUpdateDepartmentCommand.CreateParameter();
                sqUpdateDepartmentParameterC_RAJ.ParameterName = "@C_RAJ";
                sqUpdateDepartmentParameterC_RAJ.SourceColumn = "C_RAJ";
                sqUpdateDepartmentParameterC_RAJ.DbType = DbType.Int32;
                var sqUpdateDepartmentParameterT_STI = sqUpdateDepartmentCommand.CreateParameter();
                sqUpdateDepartmentParameterT_STI.ParameterName = "@T_STI";
                sqUpdateDepartmentParameterT_STI.SourceColumn = "T_STI";
                sqUpdateDepartmentParameterT_STI.DbType = DbType.Int32;
                var sqUpdateDepartmentParameterC_STI = sqUpdateDepartmentCommand.CreateParameter();
                sqUpdateDepartmentParameterC_STI.ParameterName = "@C_STI";
                sqUpdateDepartmentParameterC_STI.SourceColumn = "C_STI";
                sqUpdateDepartmentParameterC_STI.DbType = DbType.String;
                sqUpdateDepartmentParameterC_STI.Size = 10;
                var sqUpdateDepartmentParameterNAME_STI = sqUpdateDepartmentCommand.CreateParameter();
                sqUpdateDepartmentParameterNAME_STI.ParameterName = "@NAME_STI";
                sqUpdateDepartmentParameterNAME_STI.SourceColumn = "NAME_STI";
                sqUpdateDepartmentParameterNAME_STI.DbType = DbType.String;
                sqUpdateDepartmentParameterNAME_STI.Size = 250;
                var sqUpdateDepartmentParameterNAME_RAJ = sqUpdateDepartmentCommand.CreateParameter();
                sqUpdateDepartmentParameterNAME_RAJ.ParameterName = "@NAME_RAJ";
                sqUpdateDepartmentParameterNAME_RAJ.SourceColumn = "NAME_RAJ";
                sqUpdateDepartmentParameterNAME_RAJ.DbType = DbType.String;
                sqUpdateDepartmentParameterNAME_RAJ.Size = 250;
                var sqUpdateDepartmentParameterEdrpou = sqUpdateDepartmentCommand.CreateParameter();
                sqUpdateDepartmentParameterEdrpou.ParameterName = "@Edrpou";
                sqUpdateDepartmentParameterEdrpou.SourceColumn = "Edrpou";
                sqUpdateDepartmentParameterEdrpou.DbType = DbType.String;
                sqUpdateDepartmentParameterEdrpou.Size = 10;
                var sqUpdateDepartmentParameterAddress = sqUpdateDepartmentCommand.CreateParameter();
                sqUpdateDepartmentParameterAddress.ParameterName = "@Address";
                sqUpdateDepartmentParameterAddress.SourceColumn = "Address";
                sqUpdateDepartmentParameterAddress.DbType = DbType.String;
                sqUpdateDepartmentParameterAddress.Size = 250;
                // Parameters are added in the order their placeholders appear in the SQL text,
                // with C_REG and C_RAJ last for the WHERE clause.
                sqUpdateDepartmentCommand.Parameters.AddRange(new[] { sqUpdateDepartmentParameterT_STI, sqUpdateDepartmentParameterC_STI, sqUpdateDepartmentParameterNAME_STI, sqUpdateDepartmentParameterNAME_RAJ, sqUpdateDepartmentParameterEdrpou, sqUpdateDepartmentParameterAddress, sqUpdateDepartmentParameterC_REG, sqUpdateDepartmentParameterC_RAJ });

                // The removal pass runs before the renew pass. A key present in both lists, with a
                // non-empty stored Edrpou, would first be deleted here and then re-inserted fresh
                // below.
                foreach (var item in this._remove)
                {
                    // Null entries are skipped without touching the database.
                    if (item == null)
                    {
                        continue;
                    }
                    // The lookup command is reused across iterations, so its parameter values must
                    // be replaced before each execution.
                    sqGetParameterC_REG.Value = item.C_REG;
                    sqGetParameterC_RAJ.Value = item.C_RAJ;
                    // Reset on every iteration, so a key with no matching row does not inherit the
                    // previous item's Edrpou or ID.
                    string inspectionEdrpou = null;
                    long inspectionId = 0L;
                    // The reader is disposed at the end of this using block, before any write runs
                    // on the same connection.
                    using (var sqGetReader = sqGetCommand.ExecuteReader())
                    {
                        // A null reader skips the item. The continue still leaves the using block,
                        // and disposing a null reader does nothing.
                        if (sqGetReader == null)
                        {
                            continue;
                        }
                        // Only the first matching row is read. If several rows share the key, the
                        // others are ignored here, although the DELETE below removes all of them.
                        if (sqGetReader.Read())
                        {
                            // Convert.ToString returns an empty string for a NULL Edrpou.
                            // Convert.ToInt64 throws on a NULL or non-numeric ID; that exception
                            // is not caught here, so it rolls back the whole run and Execute
                            // returns -1.
                            inspectionEdrpou = Convert.ToString(sqGetReader["Edrpou"]);
                            inspectionId = Convert.ToInt64(sqGetReader["ID"]);
                        }
                    }

                    // A department is removed only when a row was found and its Edrpou is
                    // non-empty. A missing row, or a stored Edrpou that is NULL or empty, leaves
                    // both the department and its organizations untouched.
                    if (!string.IsNullOrEmpty(inspectionEdrpou))
                    {
                        // A failure here is swallowed, and the delete below still runs even if the
                        // organizations were not detached.
                        try
                        {
                            sqNullifyParameterInspectionId.Value = inspectionId;
                            sqNullifyCommand.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                        }
                        // Runs after the nullify so that organizations are detached before the row
                        // they point to disappears. A failure is swallowed and the loop moves to
                        // the next item.
                        try
                        {
                            sqInsertParameterC_REG.Value = item.C_REG;
                            sqInsertParameterC_RAJ.Value = item.C_RAJ;
                            sqInsertCommand.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // For each listed department: insert it when no row exists. Otherwise, update the
                // organizations' Edrpou copy when it differs, then refresh the department row
                // itself.
                foreach (var item in this._renew)
                {
                    if (item == null)
                    {
                        continue;
                    }
                    // Same lookup as in the removal pass, with the reused parameters rebound to
                    // this item's key.
                    sqGetParameterC_REG.Value = item.C_REG;
                    sqGetParameterC_RAJ.Value = item.C_RAJ;
                    string inspectionEdrpou = null;
                    long inspectionId = 0L;
                    // The reader is closed before the insert or update commands run on the same
                    // connection.
                    using (var sqGetReader = sqGetCommand.ExecuteReader())
                    {
                        if (sqGetReader == null)
                        {
                            continue;
                        }
                        // Only the first row matching the key supplies the stored Edrpou and the
                        // ID used for the organization updates.
                        if (sqGetReader.Read())
                        {
                            inspectionEdrpou = Convert.ToString(sqGetReader["Edrpou"]);
                            inspectionId = Convert.ToInt64(sqGetReader["ID"]);
                        }
                    }

                    // A null value here means no row was found, because a found row always yields
                    // a non-null string (Convert.ToString gives an empty string for NULL).
                    // Example: an entry with C_RAJ = 50 and no matching row leaves
                    // inspectionEdrpou null and is inserted; with a matching row it takes the else
                    // branch.
                    if (inspectionEdrpou == null)
                    {
                        try
                        {
                            // All eight parameters are reassigned because the command is reused
                            // for every item. If the insert fails (for example on a constraint),
                            // the error is swallowed and the item is skipped without notice.
                            sqInsertDepartmentParameterC_STI.Value = item.C_STI;
                            sqInsertDepartmentParameterNAME_STI.Value = item.NAME_STI;
                            sqInsertDepartmentParameterC_REG.Value = item.C_REG;
                            sqInsertDepartmentParameterC_RAJ.Value = item.C_RAJ;
                            sqInsertDepartmentParameterNAME_RAJ.Value = item.NAME_RAJ;
                            sqInsertDepartmentParameterT_STI.Value = item.T_STI;
                            sqInsertDepartmentParameterEdrpou.Value = item.Edrpou;
                            sqInsertDepartmentParameterAddress.Value = item.Address;
                            sqInsertDepartmentCommand.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // CompareOrdinal matches character by character and is case-sensitive.
                        // Example: a stored NULL Edrpou arrives as an empty string, differs from
                        // the item's non-empty Edrpou, and so triggers the organizations update.
                        // Identical strings skip it.
                        if (string.CompareOrdinal(item.Edrpou, inspectionEdrpou) != 0)
                        {
                            // This organizations update is not limited by AutoUpdate. It runs even
                            // when the department update below matches no row because AutoUpdate
                            // is off.
                            try
                            {
                                sqSetEdrpouParameterEdrpou.Value = item.Edrpou;
                                sqSetEdrpouParameterInspectionId.Value = inspectionId;
                                sqSetEdrpouCommand.ExecuteNonQuery();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Runs whether or not Edrpou changed, so names, T_STI, C_STI and address
                        // are refreshed too. It changes only rows with AutoUpdate set, and every
                        // row matching the key is updated, not just the one read above.
                        try
                        {
                            // Values are reassigned for each item because the command object is
                            // reused. A failure is swallowed, and the loop continues with the next
                            // entry.
                            sqUpdateDepartmentParameterC_STI.Value = item.C_STI;
                            sqUpdateDepartmentParameterNAME_STI.Value = item.NAME_STI;
                            sqUpdateDepartmentParameterC_REG.Value = item.C_REG;
                            sqUpdateDepartmentParameterC_RAJ.Value = item.C_RAJ;
                            sqUpdateDepartmentParameterNAME_RAJ.Value = item.NAME_RAJ;
                            sqUpdateDepartmentParameterT_STI.Value = item.T_STI;
                            sqUpdateDepartmentParameterEdrpou.Value = item.Edrpou;
                            sqUpdateDepartmentParameterAddress.Value = item.Address;
                            sqUpdateDepartmentCommand.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Reached only when nothing escaped both loops. Per-row failures that were
                // swallowed do not stop the commit, so a partly applied update is still committed
                // and reported as 0.
                transaction.Commit();
            }
        }

        /// <summary>
        /// Returns the connection that ConnectionHelper.Open gives for _userDbPath. UpdateData
        /// calls BeginTransaction on it immediately, so it must already be open, and UpdateData's
        /// using block disposes it.
        /// </summary>
        private SQLiteConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }
    }
}
