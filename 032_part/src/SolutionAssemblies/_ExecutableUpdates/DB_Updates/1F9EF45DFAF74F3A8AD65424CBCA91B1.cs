/*
 * Refreshes a table of department records in a SQLite user database from an array of DpiDepartment
 * entries held in the class, after first removing records listed as RemoveItem entries. Execute
 * derives the database path and reports the outcome as a code plus an exception. UpdateData opens
 * the connection through ConnectionHelper, builds six parameterised commands once, and reuses them
 * for every item by reassigning parameter values. Rows are matched on the pair of C_REG and C_RAJ.
 * Organizations rows that point to a department through InspectionId are kept in step when that
 * department is removed or its Edrpou changes. All changes run inside one transaction that is
 * committed at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    /// <summary>
    /// Execute must be called first, because it sets _userDbPath, which GetUserConnection reads
    /// when UpdateData opens the database.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Pairs of C_REG and C_RAJ whose department rows are deleted before the renew pass. With
        /// no entries, the removal loop in UpdateData runs zero times.
        /// </summary>
        private readonly RemoveItem[] _remove = { };
        /// <summary>
        /// Department records to insert when no row with the same C_REG and C_RAJ exists, or to
        /// write over an existing row. Each entry's C_STI is derived from its C_REG and C_RAJ, so
        /// it is not listed here. Several entries share one Edrpou value.
        /// </summary>
        private readonly DpiDepartment[] _renew =
        {
#region масив ДПІ
            #region Кропивницький

            new DpiDepartment { C_REG = 3, C_RAJ = 16,
                NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ВОЛИНСЬКІЙ ОБЛАСТІ,  ВОЛОДИМИР-ВОЛИНСЬКА ДПІ (М.ВОЛОДИМИР)",
                NAME_RAJ = "М.ВОЛОДИМИР",
                T_STI = 6, Edrpou = "44106679",
                Address = "44700, М.ВОЛОДИМИР-ВОЛИНСЬКИЙ, ВУЛ. КОВЕЛЬСЬКА, 63" },

            new DpiDepartment { C_REG = 11, C_RAJ = 1,
                NAME_STI = "БОБРИНЕЦЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "КРОПИВНИЦЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "27200, М.БОБРИНЕЦЬ, ВУЛ. СОБОРНА, 187А" },

            new DpiDepartment { C_REG = 11, C_RAJ = 2,
                NAME_STI = "ВІЛЬШАНСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "ГОЛОВАНІВСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "26600, СМТ.ВIЛЬШАНКА, ВУЛ. ЦЕНТРАЛЬНА, 40" },

            new DpiDepartment { C_REG = 11, C_RAJ = 3,
                NAME_STI = "ГАЙВОРОНСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "ГОЛОВАНІВСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "26300, М.ГАЙВОРОН, ВУЛ. ВАСИЛЯ СТУСА, 39/88" },

            new DpiDepartment { C_REG = 11, C_RAJ = 4,
                NAME_STI = "ГОЛОВАНІВСЬКА ДПІ  ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "ГОЛОВАНІВСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "26500, СМТ.ГОЛОВАНIВСЬК, ВУЛ. ПАРКОВА, 11" },

            new DpiDepartment { C_REG = 11, C_RAJ = 5,
                NAME_STI = "ДОБРОВЕЛИЧКІВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "НОВОУКРАЇНСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "27000, СМТ.ДОБРОВЕЛИЧКIВКА, ВУЛ. ШЕВЧЕНКА, 134" },

            new DpiDepartment { C_REG = 11, C_RAJ = 6,
                NAME_STI = "ДОЛИНСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "КРОПИВНИЦЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "28500, М.ДОЛИНСЬКА, ВУЛ. СОБОРНОСТI УКРАЇНИ, 60" },

            new DpiDepartment { C_REG = 11, C_RAJ = 9,
                NAME_STI = "КОМПАНІЇВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "КРОПИВНИЦЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "28400, СМТ.КОМПАНIЇВКА, ВУЛ. ПЕРЕМОГИ, 103А" },

            new DpiDepartment { C_REG = 11, C_RAJ = 10,
                NAME_STI = "МАЛОВИСКІВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "НОВОУКРАЇНСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "26200, М.МАЛА ВИСКА, ВУЛ. ЦЕНТРАЛЬНА, 78" },

            new DpiDepartment { C_REG = 11, C_RAJ = 11,
                NAME_STI = "НОВГОРОДКІВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "КРОПИВНИЦЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "28200, СМТ.НОВГОРОДКА, ВУЛ. КРИВОРIЗЬКА, 10" },

            new DpiDepartment { C_REG = 11, C_RAJ = 12,
                NAME_STI = "НОВОАРХАНГЕЛЬСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "ГОЛОВАНІВСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "26100, СМТ.НОВОАРХАНГЕЛЬСЬК, ВУЛ. БАРВИСТА, 22" },

            new DpiDepartment { C_REG = 11, C_RAJ = 13,
                NAME_STI = "НОВОМИРГОРОДСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "НОВОУКРАЇНСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "26000, М.НОВОМИРГОРОД, ВУЛ. СОБОРНОСТI, 91" },

            new DpiDepartment { C_REG = 11, C_RAJ = 14,
                NAME_STI = "НОВОУКРАЇНСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "НОВОУКРАЇНСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "27100, М.НОВОУКРАЇНКА, ВУЛ. СОБОРНА, 52/1" },

            new DpiDepartment { C_REG = 11, C_RAJ = 15,
                NAME_STI = "ОЛЕКСАНДРІВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "ОЛЕКСАНДРІВСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "27300, СМТ.ОЛЕКСАНДРIВКА, ВУЛ. НЕЗАЛЕЖНОСТI УКРАЇНИ, 63" },

            new DpiDepartment { C_REG = 11, C_RAJ = 17,
                NAME_STI = "ОНУФРІЇВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "ОЛЕКСАНДРІЙСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "28100, СМТ.ОНУФРIЇВКА, ВУЛ.ГРАФА ТОЛСТОГО, 68" },

            new DpiDepartment { C_REG = 11, C_RAJ = 18,
                NAME_STI = "ПЕТРІВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "ОЛЕКСАНДРІЙСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "28300, СМТ.ПЕТРОВЕ, ВУЛ. ЦЕНТРАЛЬНА, 41" },

            new DpiDepartment { C_REG = 11, C_RAJ = 20,
                NAME_STI = "БЛАГОВІЩЕНСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "ГОЛОВАНІВСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "26400, М.БЛАГОВIЩЕНСЬКЕ, ВУЛ. ГЕРОЇВ УКРАЇНИ, 48Ж" },

            new DpiDepartment { C_REG = 11, C_RAJ = 21,
                NAME_STI = "УСТИНІВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "КРОПИВНИЦЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "28600, СМТ.УСТИНIВКА, ВУЛ. ЮВIЛЕЙНА, 6" },

            new DpiDepartment { C_REG = 11, C_RAJ = 22,
                NAME_STI = "ЗНАМ'ЯНСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "КРОПИВНИЦЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "27400, М.ЗНАМ'ЯНКА, ВУЛ. ЧАЙКОВСЬКОГО, 7/55" },

            new DpiDepartment { C_REG = 11, C_RAJ = 23,
                NAME_STI = "КРОПИВНИЦЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "КРОПИВНИЦЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "25009, М.КРОПИВНИЦЬКИЙ, ВУЛ. ГЛИНКИ, 2" },

            new DpiDepartment { C_REG = 11, C_RAJ = 26,
                NAME_STI = "ОЛЕКСАНДРІЙСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "ОЛЕКСАНДРІЙСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "28000, М.ОЛЕКСАНДРIЯ, ВУЛ. СВЯТОМИКОЛАЇВСЬКА, 17" },

            new DpiDepartment { C_REG = 11, C_RAJ = 27,
                NAME_STI = "СВІТЛОВОДСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "ОЛЕКСАНДРІЙСЬКИЙ РАЙОН",
                T_STI = 6, Edrpou = "43995486",
                Address = "27501, М.СВIТЛОВОДСЬК, ВУЛ. ГЕРОЇВ УКРАЇНИ, 14" },

            #endregion
#endregion
        };

        /// <summary>
        /// Returns (0, null) when UpdateData finishes and (-1, error) when it throws. An exception
        /// from the path handling before the try is not caught and reaches the caller; for example,
        /// a null userDbPath makes Path.Combine throw. Only the directory part of userDbPath is
        /// used.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
            try
            {
                // Failures inside single insert, update, reset or delete statements are caught
                // within UpdateData and never reach this catch. What arrives here is a failure to
                // open the file, begin the transaction, run the select, convert its columns, or
                // commit.
                UpdateData();
            }
            catch (Exception error)
            {
                return new Tuple<int, Exception>(-1, error);
            }

            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Set by Execute and read by GetUserConnection. It stays null until Execute runs, so
        /// calling UpdateData on its own would pass null to ConnectionHelper.Open, which then
        /// throws FileNotFoundException because File.Exists returns false for null.
        /// </summary>
        private string _userDbPath;

        /// <summary>Запит користувацької бази даних</summary>
        private SQLiteConnection GetUserConnection()
        {
            // The returned connection is already open. ConnectionHelper throws instead if the file
            // is missing or if every retry fails.
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>Оновлення довідника ДПІ в користувацькій базі</summary>
        private void UpdateData()
        {
            // Every command is bound to the same transaction and built once; the loops below only
            // change parameter values. Disposal runs in reverse order of creation, so the commands
            // are released before the transaction and the connection. If an exception leaves this
            // block before Commit, the transaction is disposed uncommitted and its changes are
            // rolled back.
            using(var conn = GetUserConnection())
            using (var tr = conn.BeginTransaction())
            using (var cmdSelect = conn.CreateCommand())
            using (var cmdDelete = conn.CreateCommand())
            using (var cmdReset = conn.CreateCommand())
            using (var cmdEdrpou = conn.CreateCommand())
            using (var cmdInsert = conn.CreateCommand())
            using (var cmdUpdate = conn.CreateCommand())
            {
                cmdSelect.Transaction = tr;
                // Finds the department row for one pair of C_REG and C_RAJ. Only the first
                // returned row is read, and its ID and Edrpou columns decide what happens next for
                // that item in both loops.
                cmdSelect.CommandText =
                    "SELECT * " +
                    "FROM [GNAUDepartments] " +
                    "WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";

                var paramCRegForSelect = cmdSelect.CreateParameter();
                paramCRegForSelect.ParameterName = "@C_REG";
                paramCRegForSelect.SourceColumn = "C_REG";
                paramCRegForSelect.DbType = DbType.Int32;

                var paramCRajForSelect = cmdSelect.CreateParameter();
                paramCRajForSelect.ParameterName = "@C_RAJ";
                paramCRajForSelect.SourceColumn = "C_RAJ";
                paramCRajForSelect.DbType = DbType.Int32;

                cmdSelect.Parameters.AddRange(new[]
                {
                    paramCRegForSelect,
                    paramCRajForSelect
                });

                cmdDelete.Transaction = tr;
                cmdDelete.CommandText =
                    "DELETE FROM [GNAUDepartments] " +
                    "WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";

                var paramCRegForDelete = cmdDelete.CreateParameter();
                paramCRegForDelete.ParameterName = "@C_REG";
                paramCRegForDelete.SourceColumn = "C_REG";
                paramCRegForDelete.DbType = DbType.Int32;

                var paramCRajForDelete = cmdDelete.CreateParameter();
                paramCRajForDelete.ParameterName = "@C_RAJ";
                paramCRajForDelete.SourceColumn = "C_RAJ";
                paramCRajForDelete.DbType = DbType.Int32;

                cmdDelete.Parameters.AddRange(new[]
                {
                    paramCRegForDelete,
                    paramCRajForDelete
                });

                // Detaches organizations from a department about to be deleted by clearing both
                // the InspectionId link and the copied GnauEdrpou. It runs before the delete,
                // while the department's ID is still known from the select.
                cmdReset.Transaction = tr;
                cmdReset.CommandText =
                    "UPDATE [Organizations] " +
                    "SET [InspectionId]=NULL, [GnauEdrpou]=NULL " +
                    "WHERE [InspectionId]=@InspectionId;";

                var paramInspIDForReset = cmdReset.CreateParameter();
                paramInspIDForReset.ParameterName = "@InspectionId";
                paramInspIDForReset.SourceColumn = "InspectionId";
                paramInspIDForReset.DbType = DbType.Int64;

                cmdReset.Parameters.AddRange(new[]
                {
                    paramInspIDForReset
                });

                // Copies a department's new Edrpou into every organization linked to it by
                // InspectionId, so that GnauEdrpou matches the department's Edrpou after a change.
                cmdEdrpou.Transaction = tr;
                cmdEdrpou.CommandText =
                    "UPDATE [Organizations] " +
                    "SET [GnauEdrpou]=@GnauEdrpou " +
                    "WHERE [InspectionId]=@InspectionId;";

                var paramEdrpouForEdrpou = cmdEdrpou.CreateParameter();
                paramEdrpouForEdrpou.ParameterName = "@GnauEdrpou";
                paramEdrpouForEdrpou.SourceColumn = "GnauEdrpou";
                paramEdrpouForEdrpou.DbType = DbType.String;
                paramEdrpouForEdrpou.Size = 10;

                var paramInspIDForEdrpou = cmdEdrpou.CreateParameter();
                paramInspIDForEdrpou.ParameterName = "@InspectionId";
                paramInspIDForEdrpou.SourceColumn = "InspectionId";
                paramInspIDForEdrpou.DbType = DbType.Int64;

                cmdEdrpou.Parameters.AddRange(new[]
                {
                    paramEdrpouForEdrpou,
                    paramInspIDForEdrpou
                });

                // Adds a department that has no row for its C_REG and C_RAJ. C_STI is filled from
                // the item's derived property. Columns not listed here, such as ID and AutoUpdate,
                // are left to the table's defaults.
                cmdInsert.Transaction = tr;
                cmdInsert.CommandText =
                    "INSERT INTO [GNAUDepartments] " +
                    "([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) " +
                    "VALUES " +
                    $" (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";

                var paramCRegForInsert = cmdInsert.CreateParameter();
                paramCRegForInsert.ParameterName = "@C_REG";
                paramCRegForInsert.SourceColumn = "C_REG";
                paramCRegForInsert.DbType = DbType.Int32;

                var paramCRajForInsert = cmdInsert.CreateParameter();
                paramCRajForInsert.ParameterName = "@C_RAJ";
                paramCRajForInsert.SourceColumn = "C_RAJ";
                paramCRajForInsert.DbType = DbType.Int32;

                var paramTStiForInsert = cmdInsert.CreateParameter();
                paramTStiForInsert.ParameterName = "@T_STI";
                paramTStiForInsert.SourceColumn = "T_STI";
                paramTStiForInsert.DbType = DbType.Int32;

                var paramCStiForInsert = cmdInsert.CreateParameter();
                paramCStiForInsert.ParameterName = "@C_STI";
                paramCStiForInsert.SourceColumn = "C_STI";
                paramCStiForInsert.DbType = DbType.String;
                paramCStiForInsert.Size = 10;

                var paramNameStiForInsert = cmdInsert.CreateParameter();
                paramNameStiForInsert.ParameterName = "@NAME_STI";
                paramNameStiForInsert.SourceColumn = "NAME_STI";
                paramNameStiForInsert.DbType = DbType.String;
                paramNameStiForInsert.Size = 250;

                var paramNameRajForInsert = cmdInsert.CreateParameter();
                paramNameRajForInsert.ParameterName = "@NAME_RAJ";
                paramNameRajForInsert.SourceColumn = "NAME_RAJ";
                paramNameRajForInsert.DbType = DbType.String;
                paramNameRajForInsert.Size = 250;

                var paramEdrpouForInsert = cmdInsert.CreateParameter();
                paramEdrpouForInsert.ParameterName = "@Edrpou";
                paramEdrpouForInsert.SourceColumn = "Edrpou";
                paramEdrpouForInsert.DbType = DbType.String;
                paramEdrpouForInsert.Size = 10;

                var paramAddressForInsert = cmdInsert.CreateParameter();
                paramAddressForInsert.ParameterName = "@Address";
                paramAddressForInsert.SourceColumn = "Address";
                paramAddressForInsert.DbType = DbType.String;
                paramAddressForInsert.Size = 250;

                cmdInsert.Parameters.AddRange(new[]
                {
                    paramCRegForInsert,
                    paramCRajForInsert,
                    paramTStiForInsert,
                    paramCStiForInsert,
                    paramNameStiForInsert,
                    paramNameRajForInsert,
                    paramEdrpouForInsert,
                    paramAddressForInsert
                });

                cmdUpdate.Transaction = tr;
                // Overwrites the descriptive columns of an existing row. The bare AutoUpdate
                // condition limits this to rows where that column is non-zero; a row where it is
                // zero or NULL is left as it is, and the statement affects no rows.
                cmdUpdate.CommandText =
                    "UPDATE [GNAUDepartments] " +
                    "SET " +
                    " [T_STI]=@T_STI, " +
                    " [C_STI]=@C_STI, " +
                    " [NAME_STI]=@NAME_STI, " +
                    " [NAME_RAJ]=@NAME_RAJ, " +
                    " [Edrpou]=@Edrpou, " +
                    " [Address]=@Address " +
                    "WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ AND [AutoUpdate];";

                var paramCRegForUpdate = cmdUpdate.CreateParameter();
                paramCRegForUpdate.ParameterName = "@C_REG";
                paramCRegForUpdate.SourceColumn = "C_REG";
                paramCRegForUpdate.DbType = DbType.Int32;

                var paramCRajForUpdate = cmdUpdate.CreateParameter();
                paramCRajForUpdate.ParameterName = "@C_RAJ";
                paramCRajForUpdate.SourceColumn = "C_RAJ";
                paramCRajForUpdate.DbType = DbType.Int32;

                var paramTStiForUpdate = cmdUpdate.CreateParameter();
                paramTStiForUpdate.ParameterName = "@T_STI";
                paramTStiForUpdate.SourceColumn = "T_STI";
                paramTStiForUpdate.DbType = DbType.Int32;

                var paramCStiForUpdate = cmdUpdate.CreateParameter();
                paramCStiForUpdate.ParameterName = "@C_STI";
                paramCStiForUpdate.SourceColumn = "C_STI";
                paramCStiForUpdate.DbType = DbType.String;
                paramCStiForUpdate.Size = 10;

                var paramNameStiForUpdate = cmdUpdate.CreateParameter();
                paramNameStiForUpdate.ParameterName = "@NAME_STI";
                paramNameStiForUpdate.SourceColumn = "NAME_STI";
                paramNameStiForUpdate.DbType = DbType.String;
                paramNameStiForUpdate.Size = 250;

                var paramNameRajForUpdate = cmdUpdate.CreateParameter();
                paramNameRajForUpdate.ParameterName = "@NAME_RAJ";
                paramNameRajForUpdate.SourceColumn = "NAME_RAJ";
                paramNameRajForUpdate.DbType = DbType.String;
                paramNameRajForUpdate.Size = 250;

                var paramEdrpouForUpdate = cmdUpdate.CreateParameter();
                paramEdrpouForUpdate.ParameterName = "@Edrpou";
                paramEdrpouForUpdate.SourceColumn = "Edrpou";
                paramEdrpouForUpdate.DbType = DbType.String;
                paramEdrpouForUpdate.Size = 10;

                var paramAddressForUpdate = cmdUpdate.CreateParameter();
                paramAddressForUpdate.ParameterName = "@Address";
                paramAddressForUpdate.SourceColumn = "Address";
                paramAddressForUpdate.DbType = DbType.String;
                paramAddressForUpdate.Size = 250;

                // Parameters are added in the order their placeholders appear in the SQL, with the
                // two key columns last.
                cmdUpdate.Parameters.AddRange(new[]
                {
                    paramTStiForUpdate,
                    paramCStiForUpdate,
                    paramNameStiForUpdate,
                    paramNameRajForUpdate,
                    paramEdrpouForUpdate,
                    paramAddressForUpdate,
                    paramCRegForUpdate,
                    paramCRajForUpdate
                });

                // Removal pass: for each listed pair, the row is looked up, linked organizations
                // are cleared, and then the row is deleted. This pass runs before the renew pass,
                // so a pair present in both arrays is deleted and then inserted again from _renew,
                // because the later select finds no row.
                foreach (var item in _remove)
                {
                    // Null entries are skipped here, and likewise in the renew loop.
                    if (item == null) continue;

                    paramCRegForSelect.Value = item.C_REG;
                    paramCRajForSelect.Value = item.C_RAJ;
                    string edrpou = null;
                    long inspID = 0;
                    // The reader is disposed at the end of this block, before the reset or delete
                    // runs on the same connection.
                    using (var rdr = cmdSelect.ExecuteReader())
                    {
                        if (rdr == null) continue;
                        if (rdr.Read())
                        {
                            // Convert.ToString turns a NULL Edrpou into an empty string. ID is
                            // read as a long to match the Int64 InspectionId parameter.
                            edrpou = Convert.ToString(rdr["Edrpou"]);
                            inspID = Convert.ToInt64(rdr["ID"]);
                        }
                    }

                    // If no row was found, or the row's Edrpou is empty or NULL, nothing is reset
                    // or deleted for this item, and such a row stays in the table.
                    if (string.IsNullOrEmpty(edrpou)) continue;

                    // Each statement has its own catch. An exception from the reset is swallowed
                    // and the delete is still tried; an exception from the delete moves on to the
                    // next item, and the transaction can still commit.
                    try
                    {
                        paramInspIDForReset.Value = inspID;
                        cmdReset.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        paramCRegForDelete.Value = item.C_REG;
                        paramCRajForDelete.Value = item.C_RAJ;
                        cmdDelete.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                }

                // Renew pass: for each item, the choice between insert and update depends on
                // whether the select found a row.
                foreach (var item in _renew)
                {
                    if (item == null) continue;

                    paramCRegForSelect.Value = item.C_REG;
                    paramCRajForSelect.Value = item.C_RAJ;
                    // edrpou stays null only when the select returns no row. A found row with a
                    // NULL Edrpou yields "", which takes the update path below instead of the
                    // insert.
                    string edrpou = null;
                    long inspID = 0;
                    using (var rdr = cmdSelect.ExecuteReader())
                    {
                        if (rdr == null) continue;
                        if (rdr.Read())
                        {
                            edrpou = Convert.ToString(rdr["Edrpou"]);
                            inspID = Convert.ToInt64(rdr["ID"]);
                        }
                    }

                    // Example: if no row has C_REG 11 and C_RAJ 3, the item is inserted with C_STI
                    // "1103", and the loop continues without touching Organizations. A failed
                    // insert is caught and the item is passed over.
                    if (edrpou == null)
                    {
                        try
                        {
                            paramCStiForInsert.Value = item.C_STI;
                            paramNameStiForInsert.Value = item.NAME_STI;
                            paramCRegForInsert.Value = item.C_REG;
                            paramCRajForInsert.Value = item.C_RAJ;
                            paramNameRajForInsert.Value = item.NAME_RAJ;
                            paramTStiForInsert.Value = item.T_STI;
                            paramEdrpouForInsert.Value = item.Edrpou;
                            paramAddressForInsert.Value = item.Address;
                            cmdInsert.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                        }
                        continue;
                    }

                    // Ordinal comparison, so any difference in characters or case counts as a
                    // change. Example: a stored "" compared with the item's "43995486" writes
                    // "43995486" into every organization whose InspectionId equals the row's ID.
                    // This happens even when the row's AutoUpdate is false, in which case the
                    // update below then changes nothing.
                    if (string.CompareOrdinal(item.Edrpou, edrpou) != 0)
                        try
                        {
                            paramEdrpouForEdrpou.Value = item.Edrpou;
                            paramInspIDForEdrpou.Value = inspID;
                            cmdEdrpou.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                        }

                    // Writes all descriptive columns whether or not they differ. The AutoUpdate
                    // condition in the SQL decides whether the row actually changes.
                    try
                    {
                        paramCStiForUpdate.Value = item.C_STI;
                        paramNameStiForUpdate.Value = item.NAME_STI;
                        paramCRegForUpdate.Value = item.C_REG;
                        paramCRajForUpdate.Value = item.C_RAJ;
                        paramNameRajForUpdate.Value = item.NAME_RAJ;
                        paramTStiForUpdate.Value = item.T_STI;
                        paramEdrpouForUpdate.Value = item.Edrpou;
                        paramAddressForUpdate.Value = item.Address;
                        cmdUpdate.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                }

                // Reached only when no exception escaped the loops. All inserts, updates, resets
                // and deletes made above become permanent together at this point.
                tr.Commit();
            }
        }
    }
}
