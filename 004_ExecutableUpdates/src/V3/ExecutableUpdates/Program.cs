/*
 * Updates a user's SQLite table of tax inspection departments, and the organizations linked to
 * them, from two built-in lists inside one transaction. Execute builds the database path from the
 * directory of the path it is given and runs UpdateData. It turns any exception that escapes into
 * a -1 return code with the exception, or returns 0 with null on success. UpdateData prepares
 * parameterized commands once. It first deletes each _remove department after detaching its
 * organizations, then updates or inserts each _renew department. _userDbPath is the only state the
 * methods share, so Execute must set it before UpdateData opens the connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates {
    /// <summary>
    /// Исполняемый файл для выполнения обновления БД
    /// </summary>
    public class Program {
        /// <summary>
        /// Путь к файлу БД
        /// </summary>
        private String _userDbPath;

        /// <summary>
        /// Выполнение обновления БД
        /// </summary>
        /// <param name="userDbPath">Путь к файлу БД</param>
        /// <param name="metaDbPath">Путь к файлу мета-данных</param>
        /// <returns>Код возврата и исключение, возникшее при обновлении БД</returns>
        public Tuple<Int32, Exception> Execute(String userDbPath, String metaDbPath) {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");

            // Opening the connection and both update passes run inside this try, so anything
            // UpdateData does not catch itself is reported through the tuple instead of being
            // thrown.
            try {
                UpdateData();
            } catch (Exception error) {
                // Commit is the last step in UpdateData, so an exception reaching this point means
                // the transaction was disposed uncommitted and its changes were rolled back.
                return new Tuple<Int32, Exception>(-1, error);
            }

            // Success only means no exception escaped. Single inserts, updates or deletes that
            // failed inside UpdateData were swallowed there, and the rest were committed.
            return new Tuple<Int32, Exception>(0, null);
        }

        /// <summary>
        /// Departments to delete, keyed by their C_REG and C_RAJ pair. With zero entries the
        /// removal loop in UpdateData runs no iterations and only _renew is applied.
        /// </summary>
        private readonly RemoveItem[] _remove = new RemoveItem[0];

        /// <summary>
        /// Target state for 20 departments, all with C_REG 17 and C_RAJ 1 through 20; each is
        /// matched to an existing row by that pair. C_STI is not set in these initializers, so the
        /// update and insert write whatever default the DpiDepartment type gives that member.
        /// </summary>
        private readonly DpiDepartment[] _renew = {
            new DpiDepartment { C_REG = 17, C_RAJ = 1, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  БЕРЕЗНВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (БЕРЕЗНІВСЬКИЙ Р-Н)", NAME_RAJ = "БЕРЕЗНІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "34600, РIВНЕНСЬКА ОБЛ.М.БЕРЕЗНЕ, ВУЛ. КИЇВСЬКА, 11" },
            new DpiDepartment { C_REG = 17, C_RAJ = 2, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  ВОЛОДИМИРЕЦЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ВОЛОДИМИРЕЦЬКИЙ Р-Н)", NAME_RAJ = "ВОЛОДИМИРЕЦЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "34300, РIВНЕНСЬКА ОБЛ.СМТ.ВОЛОДИМИРЕЦЬ, ВУЛ.ПОВСТАНЦIВ,47" },
            new DpiDepartment { C_REG = 17, C_RAJ = 3, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  ГОЩАНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ГОЩАНСЬКИЙ Р-Н)", NAME_RAJ = "ГОЩАНСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "35400, РIВНЕНСЬКА ОБЛ. СМТ.ГОЩА, ВУЛ. НЕЗАЛЕЖНОСТI, 31" },
            new DpiDepartment { C_REG = 17, C_RAJ = 4, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  ДУБЕНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ДУБЕНСЬКИЙ Р-Н)", NAME_RAJ = "ДУБЕНСЬКИЙ РАЙОН", T_STI = 6, Edrpou = "44070166", Address = "35600, РIВНЕНСЬКА ОБЛ.М.ДУБНО, ВУЛ. ГРУШЕВСЬКОГО, 134" },
            new DpiDepartment { C_REG = 17, C_RAJ = 5, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  ДУБРОВИЦЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ДУБРОВИЦЬКИЙ Р-Н)", NAME_RAJ = "ДУБРОВИЦЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "34100, РIВНЕНСЬКА ОБЛ.М.ДУБРОВИЦЯ, ПРОВ. МАКАРIВСЬКИЙ, 1 А" },
            new DpiDepartment { C_REG = 17, C_RAJ = 6, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  ЗАРІЧНЕНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЗАРІЧНЕНСЬКИЙ Р-Н)", NAME_RAJ = "ЗАРІЧНЕНСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "34000, РIВНЕНСЬКА ОБЛ.СМТ.ЗАРIЧНЕ, ВУЛ. ПАРТИЗАНСЬКА, 5" },
            new DpiDepartment { C_REG = 17, C_RAJ = 7, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  ЗДОЛБУНІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЗДОЛБУНІВСЬКИЙ Р-Н)", NAME_RAJ = "ЗДОЛБУНІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "35705, РIВНЕНСЬКА ОБЛ. М.ЗДОЛБУНIВ, ВУЛ. ВАСИЛЯ ЖУКА, 1А" },
            new DpiDepartment { C_REG = 17, C_RAJ = 8, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,   КОРЕЦЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (КОРЕЦЬКИЙ Р-Н)", NAME_RAJ = "КОРЕЦЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "34700, РIВНЕНСЬКА ОБЛ. М.КОРЕЦЬ, ВУЛ. КИIВСЬКА, 59" },
            new DpiDepartment { C_REG = 17, C_RAJ = 9, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,   КОСТОПІЛЬСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (КОСТОПІЛЬСЬКИЙ Р-Н)", NAME_RAJ = "КОСТОПІЛЬСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "35000, РIВНЕНСЬКА ОБЛ.М. КОСТОПIЛЬ, ВУЛ. С. РУДАНСЬКОГО, 5" },
            new DpiDepartment { C_REG = 17, C_RAJ = 10, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,   МЛИНІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (МЛИНІВСЬКИЙ Р-Н)", NAME_RAJ = "МЛИНІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "35100, РIВНЕНСЬКА ОБЛ., СМТ. МЛИНIВ, ВУЛ. СТЕПАНА БАНДЕРИ, 1" },
            new DpiDepartment { C_REG = 17, C_RAJ = 11, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  ОСТРОЗЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ОСТРОЗЬКИЙ Р-Н)", NAME_RAJ = "ОСТРОЗЬКИЙ РАЙОН", T_STI = 6, Edrpou = "44070166", Address = "35800, РIВНЕНСЬКА ОБЛ.М.ОСТРОГ, ВУЛ. СХIДНА, 82А" },
            new DpiDepartment { C_REG = 17, C_RAJ = 12, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,   РІВНЕНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (РІВНЕНСЬКИЙ Р-Н)", NAME_RAJ = "РІВНЕНСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "33023, М.РIВНЕ, ВУЛ. ВIДIНСЬКА, 8" },
            new DpiDepartment { C_REG = 17, C_RAJ = 13, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  РОКИТНІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (РОКИТНІВСЬКИЙ Р-Н)", NAME_RAJ = "РОКИТНІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "34200, РIВНЕНСЬКА ОБЛ.СМТ.РОКИТНЕ, ВУЛ.РАДЯНСЬКА, 5" },
            new DpiDepartment { C_REG = 17, C_RAJ = 14, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  САРНЕНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (САРНЕНСЬКИЙ Р-Н)", NAME_RAJ = "САРНЕНСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "34500, РIВНЕНСЬКА ОБЛ.М.САРНИ, ВУЛ. ШИРОКА, 18" },
            new DpiDepartment { C_REG = 17, C_RAJ = 15, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,   РАДИВИЛІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (РАДИВИЛІВСЬКИЙ Р-Н)", NAME_RAJ = "РАДИВИЛІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "35500, РIВНЕНСЬКА ОБЛ.М.РАДИВИЛIВ, ВУЛ. О.НЕВСЬКОГО, 12" },
            new DpiDepartment { C_REG = 17, C_RAJ = 16, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,   ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ У М. РІВНОМУ   (М.РІВНЕ)", NAME_RAJ = "М.РІВНЕ", T_STI = 2, Edrpou = "44070166", Address = "33023, М.РIВНЕ, ВУЛ. ВIДIНСЬКА, 8" },
            new DpiDepartment { C_REG = 17, C_RAJ = 17, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  ДУБЕНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М.ДУБНО)", NAME_RAJ = "М. ДУБНО", T_STI = 6, Edrpou = "44070166", Address = "35600, РIВНЕНСЬКА ОБЛ.М.ДУБНО, ВУЛ. ГРУШЕВСЬКОГО, 134" },
            new DpiDepartment { C_REG = 17, C_RAJ = 18, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  ВАРАСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М.ВАРАШ)", NAME_RAJ = "М.ВАРАШ", T_STI = 2, Edrpou = "44070166", Address = "34400, РIВНЕНСЬКА ОБЛ.М.ВАРАШ, М-Н БУДIВЕЛЬНИКIВ, 1" },
            new DpiDepartment { C_REG = 17, C_RAJ = 19, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  ОСТРОЗЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М. ОСТРОГ)", NAME_RAJ = "М.ОСТРОГ", T_STI = 6, Edrpou = "44070166", Address = "35800, РIВНЕНСЬКА ОБЛ.М.ОСТРОГ, ВУЛ. СХIДНА, 82А" },
            new DpiDepartment { C_REG = 17, C_RAJ = 20, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У РІВНЕНСЬКІЙ ОБЛАСТІ,  ДЕМИДІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ДЕМИДІВСЬКИЙ Р-Н)", NAME_RAJ = "ДЕМИДІВСЬКИЙ РАЙОН", T_STI = 2, Edrpou = "44070166", Address = "35200, РIВНЕНСЬКА ОБЛ., СМТ. ДЕМИДIВКА, ПРОВ. НОВИЙ, 2" }
        };

        /// <summary>
        /// Формирование подключения к БД
        /// </summary>
        private SQLiteConnection GetUserConnection() {
            // Relies on _userDbPath having been set by Execute; before that the field is still
            // null.
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Обновление данных
        /// </summary>
        private void UpdateData() {
            // The connection, transaction and all six commands are disposed in reverse order when
            // their blocks end, whether or not an exception occurs.
            using (SQLiteConnection conn = GetUserConnection()) {
                // One transaction covers both passes. If an exception escapes before Commit,
                // disposing the transaction rolls back every write of this run.
                using (SQLiteTransaction trans = conn.BeginTransaction()) {
                    // Each command is built once with its parameter objects and reused for every
                    // list entry; the loops only reassign parameter Value properties before
                    // executing.
                    using (SQLiteCommand sel_cmd = conn.CreateCommand())
                    using (SQLiteCommand del_cmd = conn.CreateCommand())
                    using (SQLiteCommand insOrg_cmd = conn.CreateCommand())
                    using (SQLiteCommand updOrg_cmd = conn.CreateCommand())
                    using (SQLiteCommand ins_cmd = conn.CreateCommand())
                    using (SQLiteCommand updGnau_cmd = conn.CreateCommand()) {
                        // Every command is attached to the same transaction so its statements are
                        // committed or rolled back together with the others.
                        sel_cmd.Transaction = trans;
                        // Looks up a department by its key pair; the loops read only the Edrpou
                        // and ID columns of the row returned.
                        sel_cmd.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                        SQLiteParameter Select_C_REG = sel_cmd.CreateParameter();
                        Select_C_REG.ParameterName = "@C_REG";
                        // SourceColumn matters only for DataAdapter mapping; the loops assign
                        // Value directly, so it plays no part in binding here.
                        Select_C_REG.SourceColumn = "C_REG";
                        Select_C_REG.DbType = DbType.Int32;
                        SQLiteParameter Select_C_RAJ = sel_cmd.CreateParameter();
                        Select_C_RAJ.ParameterName = "@C_RAJ";
                        Select_C_RAJ.SourceColumn = "C_RAJ";
                        Select_C_RAJ.DbType = DbType.Int32;
                        sel_cmd.Parameters.AddRange(new SQLiteParameter[] { Select_C_REG, Select_C_RAJ });

                        del_cmd.Transaction = trans;
                        del_cmd.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                        SQLiteParameter Delete_C_REG = del_cmd.CreateParameter();
                        Delete_C_REG.ParameterName = "@C_REG";
                        Delete_C_REG.SourceColumn = "C_REG";
                        Delete_C_REG.DbType = DbType.Int32;
                        SQLiteParameter Delete_C_RAJ = del_cmd.CreateParameter();
                        Delete_C_RAJ.ParameterName = "@C_RAJ";
                        Delete_C_RAJ.SourceColumn = "C_RAJ";
                        Delete_C_RAJ.DbType = DbType.Int32;
                        del_cmd.Parameters.AddRange(new SQLiteParameter[] { Delete_C_REG, Delete_C_RAJ });

                        insOrg_cmd.Transaction = trans;
                        // Detaches every organization that points at the given department ID by
                        // clearing both its InspectionId and GnauEdrpou. This runs before the
                        // delete, so no organization is left referring to a removed department.
                        insOrg_cmd.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [InspectionId]=@InspectionId;";
                        SQLiteParameter InsertOrg_InspectionId = insOrg_cmd.CreateParameter();
                        InsertOrg_InspectionId.ParameterName = "@InspectionId";
                        InsertOrg_InspectionId.SourceColumn = "InspectionId";
                        InsertOrg_InspectionId.DbType = DbType.Int64;
                        insOrg_cmd.Parameters.AddRange(new SQLiteParameter[] { InsertOrg_InspectionId });

                        updOrg_cmd.Transaction = trans;
                        // Copies a changed EDRPOU onto organizations linked to a department ID.
                        // Only GnauEdrpou is touched; the link in InspectionId stays as it is.
                        updOrg_cmd.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";
                        SQLiteParameter UpdateOrg_GnauEdrpou = updOrg_cmd.CreateParameter();
                        UpdateOrg_GnauEdrpou.ParameterName = "@GnauEdrpou";
                        UpdateOrg_GnauEdrpou.SourceColumn = "GnauEdrpou";
                        UpdateOrg_GnauEdrpou.DbType = DbType.String;
                        UpdateOrg_GnauEdrpou.Size = 10;
                        SQLiteParameter UpdateOrg_InspectionId = updOrg_cmd.CreateParameter();
                        UpdateOrg_InspectionId.ParameterName = "@InspectionId";
                        UpdateOrg_InspectionId.SourceColumn = "InspectionId";
                        UpdateOrg_InspectionId.DbType = DbType.Int64;
                        updOrg_cmd.Parameters.AddRange(new SQLiteParameter[] { UpdateOrg_GnauEdrpou, UpdateOrg_InspectionId });

                        ins_cmd.Transaction = trans;
                        // Inserts a department the lookup did not find. AutoUpdate is not in the
                        // column list, so a new row gets whatever value the table schema supplies
                        // for it.
                        ins_cmd.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";
                        SQLiteParameter InsertGnau_C_REG = ins_cmd.CreateParameter();
                        InsertGnau_C_REG.ParameterName = "@C_REG";
                        InsertGnau_C_REG.SourceColumn = "C_REG";
                        InsertGnau_C_REG.DbType = DbType.Int32;
                        SQLiteParameter InsertGnau_C_RAJ = ins_cmd.CreateParameter();
                        InsertGnau_C_RAJ.ParameterName = "@C_RAJ";
                        InsertGnau_C_RAJ.SourceColumn = "C_RAJ";
                        InsertGnau_C_RAJ.DbType = DbType.Int32;
                        SQLiteParameter InsertGnau_T_STI = ins_cmd.CreateParameter();
                        InsertGnau_T_STI.ParameterName = "@T_STI";
                        InsertGnau_T_STI.SourceColumn = "T_STI";
                        InsertGnau_T_STI.DbType = DbType.Int32;
                        SQLiteParameter InsertGnau_C_STI = ins_cmd.CreateParameter();
                        InsertGnau_C_STI.ParameterName = "@C_STI";
                        InsertGnau_C_STI.SourceColumn = "C_STI";
                        InsertGnau_C_STI.DbType = DbType.String;
                        InsertGnau_C_STI.Size = 10;
                        SQLiteParameter InsertGnau_NAME_STI = ins_cmd.CreateParameter();
                        InsertGnau_NAME_STI.ParameterName = "@NAME_STI";
                        InsertGnau_NAME_STI.SourceColumn = "NAME_STI";
                        InsertGnau_NAME_STI.DbType = DbType.String;
                        InsertGnau_NAME_STI.Size = 250;
                        SQLiteParameter InsertGnau_NAME_RAJ = ins_cmd.CreateParameter();
                        InsertGnau_NAME_RAJ.ParameterName = "@NAME_RAJ";
                        InsertGnau_NAME_RAJ.SourceColumn = "NAME_RAJ";
                        InsertGnau_NAME_RAJ.DbType = DbType.String;
                        InsertGnau_NAME_RAJ.Size = 250;
                        SQLiteParameter InsertGnau_Edrpou = ins_cmd.CreateParameter();
                        InsertGnau_Edrpou.ParameterName = "@Edrpou";
                        InsertGnau_Edrpou.SourceColumn = "Edrpou";
                        InsertGnau_Edrpou.DbType = DbType.String;
                        InsertGnau_Edrpou.Size = 10;
                        SQLiteParameter InsertGnau_Address = ins_cmd.CreateParameter();
                        InsertGnau_Address.ParameterName = "@Address";
                        InsertGnau_Address.SourceColumn = "Address";
                        InsertGnau_Address.DbType = DbType.String;
                        InsertGnau_Address.Size = 250;
                        ins_cmd.Parameters.AddRange(new SQLiteParameter[] { InsertGnau_C_REG, InsertGnau_C_RAJ, InsertGnau_T_STI, InsertGnau_C_STI, InsertGnau_NAME_STI, InsertGnau_NAME_RAJ, InsertGnau_Edrpou, InsertGnau_Address });

                        updGnau_cmd.Transaction = trans;
                        // Rewrites every non-key column, but only for a row whose AutoUpdate
                        // column is true. A row with AutoUpdate 0 or NULL matches nothing and
                        // keeps its values. C_REG and C_RAJ only identify the row and are never
                        // changed.
                        updGnau_cmd.CommandText = "UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ AND [AutoUpdate];";
                        SQLiteParameter UpdateGnau_C_REG = updGnau_cmd.CreateParameter();
                        UpdateGnau_C_REG.ParameterName = "@C_REG";
                        UpdateGnau_C_REG.SourceColumn = "C_REG";
                        UpdateGnau_C_REG.DbType = DbType.Int32;
                        SQLiteParameter UpdateGnau_C_RAJ = updGnau_cmd.CreateParameter();
                        UpdateGnau_C_RAJ.ParameterName = "@C_RAJ";
                        UpdateGnau_C_RAJ.SourceColumn = "C_RAJ";
                        UpdateGnau_C_RAJ.DbType = DbType.Int32;
                        SQLiteParameter UpdateGnau_T_STI = updGnau_cmd.CreateParameter();
                        UpdateGnau_T_STI.ParameterName = "@T_STI";
                        UpdateGnau_T_STI.SourceColumn = "T_STI";
                        UpdateGnau_T_STI.DbType = DbType.Int32;
                        SQLiteParameter UpdateGnau_C_STI = updGnau_cmd.CreateParameter();
                        UpdateGnau_C_STI.ParameterName = "@C_STI";
                        UpdateGnau_C_STI.SourceColumn = "C_STI";
                        UpdateGnau_C_STI.DbType = DbType.String;
                        UpdateGnau_C_STI.Size = 10;
                        SQLiteParameter UpdateGnau_NAME_STI = updGnau_cmd.CreateParameter();
                        UpdateGnau_NAME_STI.ParameterName = "@NAME_STI";
                        UpdateGnau_NAME_STI.SourceColumn = "NAME_STI";
                        UpdateGnau_NAME_STI.DbType = DbType.String;
                        UpdateGnau_NAME_STI.Size = 250;
                        SQLiteParameter UpdateGnau_NAME_RAJ = updGnau_cmd.CreateParameter();
                        UpdateGnau_NAME_RAJ.ParameterName = "@NAME_RAJ";
                        UpdateGnau_NAME_RAJ.SourceColumn = "NAME_RAJ";
                        UpdateGnau_NAME_RAJ.DbType = DbType.String;
                        UpdateGnau_NAME_RAJ.Size = 250;
                        SQLiteParameter UpdateGnau_Edrpou = updGnau_cmd.CreateParameter();
                        UpdateGnau_Edrpou.ParameterName = "@Edrpou";
                        UpdateGnau_Edrpou.SourceColumn = "Edrpou";
                        UpdateGnau_Edrpou.DbType = DbType.String;
                        UpdateGnau_Edrpou.Size = 10;
                        SQLiteParameter UpdateGnau_Address = updGnau_cmd.CreateParameter();
                        UpdateGnau_Address.ParameterName = "@Address";
                        UpdateGnau_Address.SourceColumn = "Address";
                        UpdateGnau_Address.DbType = DbType.String;
                        UpdateGnau_Address.Size = 250;
                        // Parameters are added in the order their placeholders appear in the SQL
                        // text, with the key pair last.
                        updGnau_cmd.Parameters.AddRange(new SQLiteParameter[] { UpdateGnau_T_STI, UpdateGnau_C_STI, UpdateGnau_NAME_STI, UpdateGnau_NAME_RAJ, UpdateGnau_Edrpou, UpdateGnau_Address, UpdateGnau_C_REG, UpdateGnau_C_RAJ });

                        // The removal pass runs before the renewal pass. A key listed in both,
                        // whose delete succeeds, is therefore not found again below and is
                        // inserted afresh from _renew.
                        foreach (RemoveItem item in _remove) {
                            if (item == null)
                                continue;

                            // Only the lookup parameters are set here. The delete command owns
                            // separate parameter objects, which get the same key values below.
                            Select_C_REG.Value = item.C_REG;
                            Select_C_RAJ.Value = item.C_RAJ;

                            // Reset for every entry so values from the previous entry never carry
                            // over; they stay null and 0 when no row matches.
                            String edrpou = null;
                            Int64 inspectionId = 0;
                            // ExecuteReader is outside any try, so a failing lookup propagates out
                            // of UpdateData and the whole run is rolled back.
                            using (SQLiteDataReader reader = sel_cmd.ExecuteReader()) {
                                if (reader == null)
                                    continue;
                                
                                // Only the first matching row is read; further rows with the same
                                // key are ignored. Convert.ToString turns a NULL Edrpou into an
                                // empty string.
                                if (reader.Read()) {
                                    edrpou = Convert.ToString(reader["Edrpou"]);
                                    inspectionId = Convert.ToInt64(reader["ID"]);
                                }
                            }

                            // An empty or NULL Edrpou is treated like a missing row: the
                            // department is neither detached nor deleted. Example: a row with
                            // Edrpou NULL gives edrpou "", IsNullOrEmpty is true, and the entry is
                            // skipped.
                            if (!String.IsNullOrEmpty(edrpou)) {
                                // A failure while detaching organizations is swallowed, and the
                                // delete below still runs.
                                try {
                                    InsertOrg_InspectionId.Value = inspectionId;
                                    insOrg_cmd.ExecuteNonQuery();
                                } catch (Exception) {
                                }

                                // A failed delete is swallowed too; the loop moves on to the next
                                // entry and the run can still commit.
                                try {
                                    Delete_C_REG.Value = item.C_REG;
                                    Delete_C_RAJ.Value = item.C_RAJ;
                                    del_cmd.ExecuteNonQuery();
                                } catch (Exception) {
                                }
                            }
                        }

                        // Upsert pass: each entry either updates the row found by its key or
                        // inserts a new one.
                        foreach (DpiDepartment item in _renew) {
                            if (item == null)
                                continue;

                            Select_C_REG.Value = item.C_REG;
                            Select_C_RAJ.Value = item.C_RAJ;

                            // Reset per entry. edrpou doubles as the found flag, since it is
                            // assigned only when a row is read.
                            String edrpou = null;
                            Int64 inspectionId = 0;
                            using (SQLiteDataReader reader = sel_cmd.ExecuteReader()) {
                                if (reader == null)
                                    continue;
                                
                                // A NULL Edrpou becomes "", which is not null. Here, unlike in the
                                // removal pass, such a row still counts as found in the check
                                // below.
                                if (reader.Read()) {
                                    edrpou = Convert.ToString(reader["Edrpou"]);
                                    inspectionId = Convert.ToInt64(reader["ID"]);
                                }
                            }

                            // Existing departments take the update branch and unknown keys take
                            // the insert branch.
                            if (edrpou != null) {
                                // CompareOrdinal compares char codes, so any difference in case or
                                // spacing counts as a change. Example: a stored "" against the
                                // entry's value differs, and linked organizations receive the
                                // entry's EDRPOU. This step does not depend on AutoUpdate, which
                                // filters only the department update below.
                                if (String.CompareOrdinal(item.Edrpou, edrpou) != 0) {
                                    try {
                                        UpdateOrg_GnauEdrpou.Value = item.Edrpou;
                                        UpdateOrg_InspectionId.Value = inspectionId;
                                        updOrg_cmd.ExecuteNonQuery();
                                    } catch (Exception) {
                                    }
                                }

                                // All non-key columns are overwritten with the entry's values,
                                // subject to the AutoUpdate filter in the SQL. An error is
                                // swallowed and the next entry is processed.
                                try {
                                    UpdateGnau_C_STI.Value = item.C_STI;
                                    UpdateGnau_NAME_STI.Value = item.NAME_STI;
                                    UpdateGnau_C_REG.Value = item.C_REG;
                                    UpdateGnau_C_RAJ.Value = item.C_RAJ;
                                    UpdateGnau_NAME_RAJ.Value = item.NAME_RAJ;
                                    UpdateGnau_T_STI.Value = item.T_STI;
                                    UpdateGnau_Edrpou.Value = item.Edrpou;
                                    UpdateGnau_Address.Value = item.Address;
                                    updGnau_cmd.ExecuteNonQuery();
                                } catch (Exception) {
                                }
                            } else {
                                // No row with this key exists, so the department is inserted. A
                                // failure such as a constraint violation is swallowed, and the
                                // department stays absent.
                                try {
                                    InsertGnau_C_STI.Value = item.C_STI;
                                    InsertGnau_NAME_STI.Value = item.NAME_STI;
                                    InsertGnau_C_REG.Value = item.C_REG;
                                    InsertGnau_C_RAJ.Value = item.C_RAJ;
                                    InsertGnau_NAME_RAJ.Value = item.NAME_RAJ;
                                    InsertGnau_T_STI.Value = item.T_STI;
                                    InsertGnau_Edrpou.Value = item.Edrpou;
                                    InsertGnau_Address.Value = item.Address;
                                    ins_cmd.ExecuteNonQuery();
                                } catch (Exception) {
                                }
                            }
                        }
                    }

                    // Reached only when nothing escaped the loops. Swallowed write errors do not
                    // prevent it, so the run commits whichever writes succeeded.
                    trans.Commit();
                }
            }
        }
    }
}
