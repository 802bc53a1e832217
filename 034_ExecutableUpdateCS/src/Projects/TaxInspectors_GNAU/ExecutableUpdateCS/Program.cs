/*
 * Brings the GNAUDepartments table of the user database in line with two built-in lists, inside
 * one transaction. Execute points at the file named user beside the given path and reports 0, or
 * -1 with the exception. UpdateData first deletes each department listed in _remove, detaching
 * organizations that carry its old Edrpou. Then, for each entry in _renew, it either updates the
 * existing row and relinks its organizations to the new Edrpou, or inserts a new row. Six prepared
 * commands are reused for every item by resetting their parameter values, and nothing is committed
 * until both loops finish.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    public class Program
    {
        /// <summary>
        /// Departments to delete, keyed by C_REG and C_RAJ. With this array empty as declared, the
        /// removal loop in UpdateData runs zero times.
        /// </summary>
        readonly RemoveItem[] _remove = new RemoveItem[] { };
        /// <summary>
        /// Eight departments to add or refresh, all with C_REG 21 and C_RAJ 5, 6, 7, 8, 9, 12, 14
        /// and 17. They all share one Edrpou, so C_STI runs from "2105" to "2117".
        /// </summary>
        readonly DpiDepartment[] _renew = new DpiDepartment[]{ new DpiDepartment { C_REG=21, C_RAJ=5, NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХЕРСОНСЬКІЙ ОБЛАСТІ, АВТОНОМНІЙ РЕСПУБЛІЦІ КРИМ ТА М.СЕВАСТОПОЛІ,НОВОКАХОВСЬКЕ УПРАВЛІННЯ, БЕРИСЛАВСЬКА ДПІ (БЕРИСЛАВСЬКИЙ РАЙОН)", NAME_RAJ="БЕРИСЛАВСЬКИЙ Р-Н", T_STI=2, Edrpou="43143201", Address="74300, М.БЕРИСЛАВ, ВУЛ. 1-ГО ТРАВНЯ, 234"}, new DpiDepartment { C_REG=21, C_RAJ=6, NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХЕРСОНСЬКІЙ ОБЛАСТІ, АВТОНОМНІЙ РЕСПУБЛІЦІ КРИМ ТА М.СЕВАСТОПОЛІ, НОВОКАХОВСЬКЕ УПРАВЛІННЯ, ВЕЛИКООЛЕКСАНДРІВСЬКА ДПІ (ВЕЛИКООЛЕКСАНДРІВСЬКИЙ РАЙОН)", NAME_RAJ="ВЕЛИКООЛЕКСАНДРІВСЬКИЙ Р-Н", T_STI=2, Edrpou="43143201", Address="74100, СМТ.ВЕЛИКА ОЛЕКСАНДРIВКА, ВУЛ. СВОБОДИ, 143"}, new DpiDepartment { C_REG=21, C_RAJ=7, NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХЕРСОНСЬКІЙ ОБЛАСТІ, АВТОНОМНІЙ РЕСПУБЛІЦІ КРИМ ТА М.СЕВАСТОПОЛІ, НОВОКАХОВСЬКЕ УПРАВЛІННЯ, ВЕЛИКОЛЕПЕТИСЬКА ДПІ (ВЕЛИКОЛЕПЕТИСЬКИЙ РАЙОН)", NAME_RAJ="ВЕЛИКОЛЕПЕТИСЬКИЙ Р-Н", T_STI=2, Edrpou="43143201", Address="74500, СМТ.ВЕЛИКА ЛЕПЕТИХА, ВУЛ. СОБОРНА, 10"}, new DpiDepartment { C_REG=21, C_RAJ=8, NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХЕРСОНСЬКІЙ ОБЛАСТІ, АВТОНОМНІЙ РЕСПУБЛІЦІ КРИМ ТА М.СЕВАСТОПОЛІ, НОВОКАХОВСЬКЕ УПРАВЛІННЯ, ВЕРХНЬОРОГАЧИЦЬКА ДПІ (ВЕРХНЬОРОГАЧИЦЬКИЙ РАЙОН)", NAME_RAJ="ВЕРХНЬОРОГАЧИЦЬКИЙ Р-Н", T_STI=2, Edrpou="43143201", Address="74400, СМТ.ВЕРХНIЙ РОГАЧИК, ВУЛ. ВЛАДИЧАНСЬКОГО, 2"}, new DpiDepartment { C_REG=21, C_RAJ=9, NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХЕРСОНСЬКІЙ ОБЛАСТІ, АВТОНОМНІЙ РЕСПУБЛІЦІ КРИМ ТА М.СЕВАСТОПОЛІ,НОВОКАХОВСЬКЕ УПРАВЛІННЯ, ВИСОКОПІЛЬСЬКА ДПІ (ВИСОКОПІЛЬСЬКИЙ РАЙОН)", NAME_RAJ="ВИСОКОПІЛЬСЬКИЙ Р-Н", T_STI=2, Edrpou="43143201", Address="74000, СМТ.ВИСОКОПIЛЛЯ, ВУЛ. ВОКЗАЛЬНА, 21"}, new DpiDepartment { C_REG=21, C_RAJ=12, NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХЕРСОНСЬКІЙ ОБЛАСТІ, АВТОНОМНІЙ РЕСПУБЛІЦІ КРИМ ТА М.СЕВАСТОПОЛІ, НОВОКАХОВСЬКЕ УПРАВЛІННЯ, ГОРНОСТАЇВСЬКА ДПІ (ГОРНОСТАЇВСЬКИЙ РАЙОН)", NAME_RAJ="ГОРНОСТАЇВСЬКИЙ Р-Н", T_STI=2, Edrpou="43143201", Address="74600, СМТ.ГОРНОСТАЇВКА, ВУЛ. ТОРГОВА, 4-А"}, new DpiDepartment { C_REG=21, C_RAJ=14, NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХЕРСОНСЬКІЙ ОБЛАСТІ, АВТОНОМНІЙ РЕСПУБЛІЦІ КРИМ ТА М.СЕВАСТОПОЛІ,ХЕРСОНСЬКЕ УПРАВЛІННЯ,  КАЛАНЧАЦЬКА ДПІ (КАЛАНЧАЦЬКИЙ РАЙОН)", NAME_RAJ="КАЛАНЧАЦЬКИЙ Р-Н", T_STI=2, Edrpou="43143201", Address="75800, СМТ.КАЛАНЧАК, ВУЛ. МИХАЙЛIВСЬКА, 37"}, new DpiDepartment { C_REG=21, C_RAJ=17, NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХЕРСОНСЬКІЙ ОБЛАСТІ, АВТОНОМНІЙ РЕСПУБЛІЦІ КРИМ ТА М.СЕВАСТОПОЛІ, НОВОКАХОВСЬКЕ УПРАВЛІННЯ, НОВОВОРОНЦОВСЬКА ДПІ (НОВОВОРОНЦОВСЬКИЙ РАЙОН)", NAME_RAJ="НОВОВОРОНЦОВСЬКИЙ Р-Н", T_STI=2, Edrpou="43143201", Address="74200, СМТ.НОВОВОРОНЦОВКА, ВУЛ. СУВОРОВА, 2"} };

        /// <summary>
        /// Full path of the user database, set by Execute before UpdateData opens a connection
        /// through GetUserConnection.
        /// </summary>
        string _userDbPath;
        /// <summary>
        /// Never throws from the update itself: success gives (0, null), and any exception from
        /// opening, reading or committing gives (-1, ex). Errors swallowed inside UpdateData still
        /// count as success.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
            try
            {
                UpdateData();
                return new Tuple<int, Exception>(0, null);
            }
            catch (Exception ex)
            {
                return new Tuple<int, Exception>(-1, ex);
            }
        }

        /// <summary>
        /// Delegates to ConnectionHelper.Open, so a missing user file throws FileNotFoundException,
        /// and a locked one is retried for about 12 seconds before failing.
        /// </summary>
        SQLiteConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }
    
        /// <summary>
        /// Prepares all six commands first, then runs the removal loop, then the renewal loop, then
        /// commits. Removal comes first so that a department listed in both arrays is deleted and
        /// then inserted again as new. Each write statement sits in its own empty catch, so one
        /// failed row is skipped and the rest are still committed. The lookup reads are not
        /// wrapped, so a failing SELECT aborts everything.
        /// </summary>
        private void UpdateData()
        {
            using (SQLiteConnection userConnection = GetUserConnection())
            {
                // All reads and writes share this transaction. If an exception escapes before
                // Commit, disposing the transaction rolls back every change made in both loops.
                using (SQLiteTransaction trans = userConnection.BeginTransaction())
                {
                    // Each command is built once and reused for every list item; only the
                    // parameter values change between executions.
                    using (SQLiteCommand cmd_selectDpi = userConnection.CreateCommand())
                    using (SQLiteCommand cmd_removeDpi = userConnection.CreateCommand())
                    using (SQLiteCommand cmd_removeOrganizationDpi = userConnection.CreateCommand())
                    using (SQLiteCommand cmd_renewOrganizationDpi = userConnection.CreateCommand())
                    using (SQLiteCommand cmd_insertDpi = userConnection.CreateCommand())
                    using (SQLiteCommand cmd_updateDpi = userConnection.CreateCommand())
                    {
                        // The lookup used by both loops, matching on the C_REG and C_RAJ pair.
                        // Both loops read only its first row, and they take the Edrpou and ID
                        // columns from it.
                        cmd_selectDpi.Transaction = trans;
                        cmd_selectDpi.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                        SQLiteParameter cmd_selectDpi_C_REG = cmd_selectDpi.CreateParameter();
                        cmd_selectDpi_C_REG.ParameterName = "@C_REG";
                        cmd_selectDpi_C_REG.SourceColumn = "C_REG";
                        cmd_selectDpi_C_REG.DbType = System.Data.DbType.Int32;
                        SQLiteParameter cmd_selectDpi_C_RAJ = cmd_selectDpi.CreateParameter();
                        cmd_selectDpi_C_RAJ.ParameterName = "@C_RAJ";
                        cmd_selectDpi_C_RAJ.SourceColumn = "C_RAJ";
                        cmd_selectDpi_C_RAJ.DbType = System.Data.DbType.Int32;
                        cmd_selectDpi.Parameters.AddRange(new SQLiteParameter[] { cmd_selectDpi_C_REG, cmd_selectDpi_C_RAJ });

                        // Deletes the department row by the same key pair as the lookup.
                        cmd_removeDpi.Transaction = trans;
                        cmd_removeDpi.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                        SQLiteParameter cmd_removeDpi_C_REG = cmd_removeDpi.CreateParameter();
                        cmd_removeDpi_C_REG.ParameterName = "@C_REG";
                        cmd_removeDpi_C_REG.SourceColumn = "C_REG";
                        cmd_removeDpi_C_REG.DbType = System.Data.DbType.Int32;
                        SQLiteParameter cmd_removeDpi_C_RAJ = cmd_removeDpi.CreateParameter();
                        cmd_removeDpi_C_RAJ.ParameterName = "@C_RAJ";
                        cmd_removeDpi_C_RAJ.SourceColumn = "C_RAJ";
                        cmd_removeDpi_C_RAJ.DbType = System.Data.DbType.Int32;
                        cmd_removeDpi.Parameters.AddRange(new SQLiteParameter[] { cmd_removeDpi_C_REG, cmd_removeDpi_C_RAJ });

                        // Detaches every organization whose GnauEdrpou equals the removed
                        // department's old Edrpou, clearing both its InspectionId and its
                        // GnauEdrpou.
                        cmd_removeOrganizationDpi.Transaction = trans;
                        cmd_removeOrganizationDpi.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=@GnauEdrpou;";
                        SQLiteParameter cmd_removeOrganizationDpi_GnauEdrpou = cmd_removeOrganizationDpi.CreateParameter();
                        cmd_removeOrganizationDpi_GnauEdrpou.ParameterName = "@GnauEdrpou";
                        cmd_removeOrganizationDpi_GnauEdrpou.SourceColumn = "GnauEdrpou";
                        cmd_removeOrganizationDpi_GnauEdrpou.DbType = System.Data.DbType.String;
                        cmd_removeOrganizationDpi_GnauEdrpou.Size = 10;
                        cmd_removeOrganizationDpi.Parameters.AddRange(new SQLiteParameter[] { cmd_removeOrganizationDpi_GnauEdrpou });

                        // Relinks organizations by InspectionId, which is matched against the
                        // department's ID column, and writes the new Edrpou onto each matching
                        // organization.
                        cmd_renewOrganizationDpi.Transaction = trans;
                        cmd_renewOrganizationDpi.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";
                        SQLiteParameter cmd_renewOrganizationDpi_GnauEdrpou = cmd_renewOrganizationDpi.CreateParameter();
                        cmd_renewOrganizationDpi_GnauEdrpou.ParameterName = "@GnauEdrpou";
                        cmd_renewOrganizationDpi_GnauEdrpou.SourceColumn = "GnauEdrpou";
                        cmd_renewOrganizationDpi_GnauEdrpou.DbType = System.Data.DbType.String;
                        cmd_renewOrganizationDpi_GnauEdrpou.Size = 10;
                        SQLiteParameter cmd_renewOrganizationDpi_InspectionId = cmd_renewOrganizationDpi.CreateParameter();
                        cmd_renewOrganizationDpi_InspectionId.ParameterName = "@InspectionId";
                        cmd_renewOrganizationDpi_InspectionId.SourceColumn = "InspectionId";
                        cmd_renewOrganizationDpi_InspectionId.DbType = System.Data.DbType.Int64;
                        cmd_renewOrganizationDpi.Parameters.AddRange(new SQLiteParameter[] { cmd_renewOrganizationDpi_GnauEdrpou, cmd_renewOrganizationDpi_InspectionId });

                        // Inserts a full department row, including the computed C_STI. It is used
                        // only when the lookup found no row for the key pair.
                        cmd_insertDpi.Transaction = trans;
                        cmd_insertDpi.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";
                        SQLiteParameter cmd_insertDpi_C_REG = cmd_insertDpi.CreateParameter();
                        cmd_insertDpi_C_REG.ParameterName = "@C_REG";
                        cmd_insertDpi_C_REG.SourceColumn = "C_REG";
                        cmd_insertDpi_C_REG.DbType = System.Data.DbType.Int32;
                        SQLiteParameter cmd_insertDpi_C_RAJ = cmd_insertDpi.CreateParameter();
                        cmd_insertDpi_C_RAJ.ParameterName = "@C_RAJ";
                        cmd_insertDpi_C_RAJ.SourceColumn = "C_RAJ";
                        cmd_insertDpi_C_RAJ.DbType = System.Data.DbType.Int32;
                        SQLiteParameter cmd_insertDpi_T_STI = cmd_insertDpi.CreateParameter();
                        cmd_insertDpi_T_STI.ParameterName = "@T_STI";
                        cmd_insertDpi_T_STI.SourceColumn = "T_STI";
                        cmd_insertDpi_T_STI.DbType = System.Data.DbType.Int32;
                        SQLiteParameter cmd_insertDpi_C_STI = cmd_insertDpi.CreateParameter();
                        cmd_insertDpi_C_STI.ParameterName = "@C_STI";
                        cmd_insertDpi_C_STI.SourceColumn = "C_STI";
                        cmd_insertDpi_C_STI.DbType = System.Data.DbType.String;
                        cmd_insertDpi_C_STI.Size = 10;
                        SQLiteParameter cmd_insertDpi_NAME_STI = cmd_insertDpi.CreateParameter();
                        cmd_insertDpi_NAME_STI.ParameterName = "@NAME_STI";
                        cmd_insertDpi_NAME_STI.SourceColumn = "NAME_STI";
                        cmd_insertDpi_NAME_STI.DbType = System.Data.DbType.String;
                        cmd_insertDpi_NAME_STI.Size = 250;
                        SQLiteParameter cmd_insertDpi_NAME_RAJ = cmd_insertDpi.CreateParameter();
                        cmd_insertDpi_NAME_RAJ.ParameterName = "@NAME_RAJ";
                        cmd_insertDpi_NAME_RAJ.SourceColumn = "NAME_RAJ";
                        cmd_insertDpi_NAME_RAJ.DbType = System.Data.DbType.String;
                        cmd_insertDpi_NAME_RAJ.Size = 250;
                        SQLiteParameter cmd_insertDpi_Edrpou = cmd_insertDpi.CreateParameter();
                        cmd_insertDpi_Edrpou.ParameterName = "@Edrpou";
                        cmd_insertDpi_Edrpou.SourceColumn = "Edrpou";
                        cmd_insertDpi_Edrpou.DbType = System.Data.DbType.String;
                        cmd_insertDpi_Edrpou.Size = 10;
                        SQLiteParameter cmd_insertDpi_Address = cmd_insertDpi.CreateParameter();
                        cmd_insertDpi_Address.ParameterName = "@Address";
                        cmd_insertDpi_Address.SourceColumn = "Address";
                        cmd_insertDpi_Address.DbType = System.Data.DbType.String;
                        cmd_insertDpi_Address.Size = 250;
                        cmd_insertDpi.Parameters.AddRange(new SQLiteParameter[] { cmd_insertDpi_C_REG, cmd_insertDpi_C_RAJ, cmd_insertDpi_T_STI, cmd_insertDpi_C_STI, cmd_insertDpi_NAME_STI, cmd_insertDpi_NAME_RAJ, cmd_insertDpi_Edrpou, cmd_insertDpi_Address });

                        // The [AutoUpdate] condition leaves rows untouched when that column is
                        // false or NULL; the key columns themselves are never changed.
                        cmd_updateDpi.Transaction = trans;
                        cmd_updateDpi.CommandText = "UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ AND [AutoUpdate];";
                        SQLiteParameter cmd_updateDpi_C_REG = cmd_updateDpi.CreateParameter();
                        cmd_updateDpi_C_REG.ParameterName = "@C_REG";
                        cmd_updateDpi_C_REG.SourceColumn = "C_REG";
                        cmd_updateDpi_C_REG.DbType = System.Data.DbType.Int32;
                        SQLiteParameter cmd_updateDpi_C_RAJ = cmd_updateDpi.CreateParameter();
                        cmd_updateDpi_C_RAJ.ParameterName = "@C_RAJ";
                        cmd_updateDpi_C_RAJ.SourceColumn = "C_RAJ";
                        cmd_updateDpi_C_RAJ.DbType = System.Data.DbType.Int32;
                        SQLiteParameter cmd_updateDpi_T_STI = cmd_updateDpi.CreateParameter();
                        cmd_updateDpi_T_STI.ParameterName = "@T_STI";
                        cmd_updateDpi_T_STI.SourceColumn = "T_STI";
                        cmd_updateDpi_T_STI.DbType = System.Data.DbType.Int32;
                        SQLiteParameter cmd_updateDpi_C_STI = cmd_updateDpi.CreateParameter();
                        cmd_updateDpi_C_STI.ParameterName = "@C_STI";
                        cmd_updateDpi_C_STI.SourceColumn = "C_STI";
                        cmd_updateDpi_C_STI.DbType = System.Data.DbType.String;
                        cmd_updateDpi_C_STI.Size = 10;
                        SQLiteParameter cmd_updateDpi_NAME_STI = cmd_updateDpi.CreateParameter();
                        cmd_updateDpi_NAME_STI.ParameterName = "@NAME_STI";
                        cmd_updateDpi_NAME_STI.SourceColumn = "NAME_STI";
                        cmd_updateDpi_NAME_STI.DbType = System.Data.DbType.String;
                        cmd_updateDpi_NAME_STI.Size = 250;
                        SQLiteParameter cmd_updateDpi_NAME_RAJ = cmd_updateDpi.CreateParameter();
                        cmd_updateDpi_NAME_RAJ.ParameterName = "@NAME_RAJ";
                        cmd_updateDpi_NAME_RAJ.SourceColumn = "NAME_RAJ";
                        cmd_updateDpi_NAME_RAJ.DbType = System.Data.DbType.String;
                        cmd_updateDpi_NAME_RAJ.Size = 250;
                        SQLiteParameter cmd_updateDpi_Edrpou = cmd_updateDpi.CreateParameter();
                        cmd_updateDpi_Edrpou.ParameterName = "@Edrpou";
                        cmd_updateDpi_Edrpou.SourceColumn = "Edrpou";
                        cmd_updateDpi_Edrpou.DbType = System.Data.DbType.String;
                        cmd_updateDpi_Edrpou.Size = 10;
                        SQLiteParameter cmd_updateDpi_Address = cmd_updateDpi.CreateParameter();
                        cmd_updateDpi_Address.ParameterName = "@Address";
                        cmd_updateDpi_Address.SourceColumn = "Address";
                        cmd_updateDpi_Address.DbType = System.Data.DbType.String;
                        cmd_updateDpi_Address.Size = 250;
                        // The parameters are matched to the SQL text by name, so their order in
                        // this collection need not follow the order of the placeholders.
                        cmd_updateDpi.Parameters.AddRange(new SQLiteParameter[] { cmd_updateDpi_T_STI, cmd_updateDpi_C_STI, cmd_updateDpi_NAME_STI, cmd_updateDpi_NAME_RAJ, cmd_updateDpi_Edrpou, cmd_updateDpi_Address, cmd_updateDpi_C_REG, cmd_updateDpi_C_RAJ });

                        // Null entries are skipped. A department is removed only if the lookup
                        // finds it with a non-empty Edrpou.
                        foreach (RemoveItem i in _remove)
                        {
                            if (i != null)
                            {
                                cmd_selectDpi_C_REG.Value = i.C_REG;
                                cmd_selectDpi_C_RAJ.Value = i.C_RAJ;
                                // Stays null when no row matches, so the check below skips both
                                // the detach and the delete.
                                string _oldEdrpou = null;
                                using (SQLiteDataReader _reader = cmd_selectDpi.ExecuteReader())
                                {
                                    if (_reader != null)
                                    {
                                        if (_reader.Read())
                                        {
                                            // A NULL Edrpou column converts to an empty string,
                                            // not null.
                                            _oldEdrpou = Convert.ToString(_reader["Edrpou"]);
                                        }
                                    }
                                }

                                // Empty and null are treated alike here, so a row with an empty or
                                // NULL Edrpou is neither detached nor deleted.
                                if (!string.IsNullOrEmpty(_oldEdrpou))
                                {
                                    // Organizations are detached before the row is deleted, while
                                    // the old Edrpou is still known. A failure here is ignored,
                                    // and the delete is still attempted.
                                    try
                                    {
                                        cmd_removeOrganizationDpi_GnauEdrpou.Value = _oldEdrpou;
                                        cmd_removeOrganizationDpi.ExecuteNonQuery();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    try
                                    {
                                        cmd_removeDpi_C_REG.Value = i.C_REG;
                                        cmd_removeDpi_C_RAJ.Value = i.C_RAJ;
                                        cmd_removeDpi.ExecuteNonQuery();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }

                        // Each entry takes one of two paths. If a row exists, it is updated,
                        // provided AutoUpdate allows it. If no row exists, a new one is inserted.
                        foreach (DpiDepartment i in _renew)
                        {
                            if (i != null)
                            {
                                cmd_selectDpi_C_REG.Value = i.C_REG;
                                cmd_selectDpi_C_RAJ.Value = i.C_RAJ;
                                string _oldEdrpou = null;
                                // The department's ID, used to find the organizations that point
                                // at it through InspectionId.
                                long _id = 0;
                                using (SQLiteDataReader _reader = cmd_selectDpi.ExecuteReader())
                                {
                                    // Skips this entry without any write; the using block still
                                    // disposes the reader.
                                    if (_reader == null)
                                    {
                                        continue;
                                    }
                                    if (_reader.Read())
                                    {
                                        _oldEdrpou = Convert.ToString(_reader["Edrpou"]);
                                        _id = Convert.ToInt64(_reader["ID"]);
                                    }
                                }

                                // A row was found. A NULL Edrpou gives "" rather than null, so
                                // such a row is updated, not inserted a second time.
                                if (_oldEdrpou != null)
                                {
                                    // An ordinal, case-sensitive comparison. If the stored value
                                    // is "" and the new value is non-empty, they differ, and the
                                    // department's organizations get the new Edrpou. This relink
                                    // is not limited by the AutoUpdate flag.
                                    if (string.CompareOrdinal(i.Edrpou, _oldEdrpou) != 0)
                                    {
                                        try
                                        {
                                            cmd_renewOrganizationDpi_GnauEdrpou.Value = i.Edrpou;
                                            cmd_renewOrganizationDpi_InspectionId.Value = _id;
                                            cmd_renewOrganizationDpi.ExecuteNonQuery();
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                    // Runs whether or not the Edrpou changed, so the names,
                                    // address and T_STI are refreshed too, but only where
                                    // AutoUpdate holds.
                                    try
                                    {
                                        // C_STI is computed from C_REG and C_RAJ, so it agrees
                                        // with the key used in the WHERE clause.
                                        cmd_updateDpi_C_STI.Value = i.C_STI;
                                        cmd_updateDpi_NAME_STI.Value = i.NAME_STI;
                                        cmd_updateDpi_C_REG.Value = i.C_REG;
                                        cmd_updateDpi_C_RAJ.Value = i.C_RAJ;
                                        cmd_updateDpi_NAME_RAJ.Value = i.NAME_RAJ;
                                        cmd_updateDpi_T_STI.Value = i.T_STI;
                                        cmd_updateDpi_Edrpou.Value = i.Edrpou;
                                        cmd_updateDpi_Address.Value = i.Address;
                                        cmd_updateDpi.ExecuteNonQuery();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                else
                                {
                                    // A new department. No organization relinking is done, since
                                    // no organization can yet hold its ID.
                                    try
                                    {
                                        cmd_insertDpi_C_STI.Value = i.C_STI;
                                        cmd_insertDpi_NAME_STI.Value = i.NAME_STI;
                                        cmd_insertDpi_C_REG.Value = i.C_REG;
                                        cmd_insertDpi_C_RAJ.Value = i.C_RAJ;
                                        cmd_insertDpi_NAME_RAJ.Value = i.NAME_RAJ;
                                        cmd_insertDpi_T_STI.Value = i.T_STI;
                                        cmd_insertDpi_Edrpou.Value = i.Edrpou;
                                        cmd_insertDpi_Address.Value = i.Address;
                                        cmd_insertDpi.ExecuteNonQuery();
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }
                    }

                    // Reached only after both loops finish. Any statement whose exception was
                    // swallowed is simply missing from the committed changes.
                    trans.Commit();
                }
            }
        }


    }
}
