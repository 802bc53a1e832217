/*
 * Brings the department table of a SQLite file named "user" in line with a fixed list held in
 * code, all in one transaction. Execute resolves the file path, then UpdateData prepares six
 * parameterized commands once and reuses them. For each listed removal it unlinks matching
 * organizations and deletes the department row. For each listed department it updates the row
 * found by its C_REG and C_RAJ pair, or inserts one when none is found, and repoints linked
 * organizations when the Edrpou changed. Failures of single writes are swallowed, while other
 * failures abandon the transaction and come back through Execute's result.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
namespace ExecutableUpdates
{
    /// <summary>
    /// Holds the two fixed work lists and the resolved database path; Execute must run first
    /// because it sets the path that GetUserConnection reads.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Departments to write, keyed by the C_REG and C_RAJ pair. Each pair here is distinct, so
        /// no entry overwrites what another wrote in the same run, and null entries would be
        /// skipped by the loop.
        /// </summary>
        readonly DpiDepartment[] _renew = new DpiDepartment[]
        {
            new DpiDepartment{ C_REG=20, C_RAJ=30, NAME_STI="ЦЕНТРАЛЬНА ОДПІ М.ХАРКОВА ГУ ДФС У ХАРКІВСЬКІЙ ОБЛАСТІ", NAME_RAJ="ШЕВЧЕНКІВСЬКИЙ Р-Н М.ХАРКІВ", T_STI=6, Edrpou="39859805", Address="61166, М.ХАРКIВ, ПР-Т НАУКИ, 9" },
            new DpiDepartment{ C_REG=20, C_RAJ=33, NAME_STI="ЦЕНТРАЛЬНА ОДПІ М.ХАРКОВА ГУ ДФС (ХОЛОДНОГІРСЬКИЙ Р-Н)", NAME_RAJ="ХОЛОДНОГІРСЬКИЙ Р-Н М.ХАРКІВ", T_STI=6, Edrpou="39859805", Address="61166, М.ХАРКIВ, ПР-Т НАУКИ, 9" },
            new DpiDepartment{ C_REG=20, C_RAJ=35, NAME_STI="ЦЕНТРАЛЬНА ОДПІ М.ХАРКОВА ГУ ДФС (НОВОБАВАРСЬКИЙ Р-Н)", NAME_RAJ="НОВОБАВАРСЬКИЙ Р-Н М.ХАРКІВ", T_STI=6, Edrpou="39859805", Address="61166, М.ХАРКIВ, ПР-Т НАУКИ, 9" },
            new DpiDepartment{ C_REG=20, C_RAJ=32, NAME_STI="СХІДНА ОДПІ М.ХАРКОВА ГУ ДФС (СЛОБІДСЬКИЙ Р-Н)", NAME_RAJ="СЛОБІДСЬКИЙ Р-Н М.ХАРКІВ", T_STI=6, Edrpou="39858581", Address="61001, М.ХАРКIВ, ВУЛ. БОГДАНА ХМЕЛЬНИЦЬКОГО, 17" },
            new DpiDepartment{ C_REG=20, C_RAJ=36, NAME_STI="СХІДНА ОДПІ М.ХАРКОВА ГУ ДФС (ІНДУСТРІАЛЬНИЙ Р-Н)", NAME_RAJ="ІНДУСТРІАЛЬНИЙ Р-Н М.ХАРКІВ", T_STI=6, Edrpou="39858581", Address="61001, М.ХАРКIВ, ВУЛ. БОГДАНА ХМЕЛЬНИЦЬКОГО, 17" },
            new DpiDepartment{ C_REG=20, C_RAJ=37, NAME_STI="СХІДНА ОДПІ М.ХАРКОВА ГУ ДФС (НЕМИШЛЯНСЬКИЙ Р-Н)", NAME_RAJ="НЕМИШЛЯНСЬКИЙ Р-Н М.ХАРКІВ", T_STI=6, Edrpou="39858581", Address="61001, М.ХАРКIВ, ВУЛ. БОГДАНА ХМЕЛЬНИЦЬКОГО, 17" },
            new DpiDepartment{ C_REG=20, C_RAJ=38, NAME_STI="СХІДНА ОДПІ М.ХАРКОВА ГУ ДФС У ХАРКІВСЬКІЙ ОБЛАСТІ", NAME_RAJ="ОСНОВ'ЯНСЬКИЙ Р-Н М.ХАРКІВ", T_STI=6, Edrpou="39858581", Address="61001, М.ХАРКIВ, ВУЛ. БОГДАНА ХМЕЛЬНИЦЬКОГО, 17" },
        };
        /// <summary>
        /// Department keys to delete; empty as declared, so the removal loop in UpdateData makes no
        /// changes.
        /// </summary>
        readonly RemoveItem[] _remove = new RemoveItem[]
        {
        };
        /// <summary>
        /// Null until Execute sets it, so GetUserConnection must not be reached any other way.
        /// </summary>
        string _userDbPath = null;
        /// <summary>
        /// Returns (0, null) when UpdateData finishes and (-1, exception) when it throws, so
        /// callers test Item1 for success.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            this._userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
            try
            {
                UpdateData();
            }
            catch (Exception ex)
            {
                return new Tuple<int, Exception>(-1, ex);
            }
            return new Tuple<int, Exception>(0, null);
        }
        /// <summary>
        /// Each call opens a new connection with ConnectionHelper's retries; the caller owns it and
        /// must dispose it.
        /// </summary>
        private SQLiteConnection GetUserConnection() => ConnectionHelper.Open(this._userDbPath);
        private void UpdateData()
        {
            // All commands share one connection and one transaction, so nothing is kept unless the
            // Commit at the end is reached; an exception escaping this block disposes the
            // transaction uncommitted, which rolls every change back.
            using (SQLiteConnection connection = this.GetUserConnection())
            using (SQLiteTransaction transaction = connection.BeginTransaction())
            using (SQLiteCommand cmd_select_net = connection.CreateCommand())
            using (SQLiteCommand cmd_delete = connection.CreateCommand())
            using (SQLiteCommand cmd_remove_inspection_1 = connection.CreateCommand())
            using (SQLiteCommand cmd_remove_inspection_2 = connection.CreateCommand())
            using (SQLiteCommand cmd_insert = connection.CreateCommand())
            using (SQLiteCommand cmd_update = connection.CreateCommand())
            {
                #region initialize
                #region cmd_select_net
                // Parameters are created once here and only their Value changes per item below;
                // name_c_reg and name_c_raj serve the lookup in both loops.
                cmd_select_net.Transaction = transaction;
                cmd_select_net.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                var name_c_reg = cmd_select_net.CreateParameter();
                name_c_reg.ParameterName = "@C_REG";
                name_c_reg.SourceColumn = "C_REG";
                name_c_reg.DbType = DbType.Int32;
                var name_c_raj = cmd_select_net.CreateParameter();
                name_c_raj.ParameterName = "@C_RAJ";
                name_c_raj.SourceColumn = "C_RAJ";
                name_c_raj.DbType = DbType.Int32;
                cmd_select_net.Parameters.AddRange(new SQLiteParameter[] { name_c_reg, name_c_raj });
                #endregion
                #region cmd_delete_net
                cmd_delete.Transaction = transaction;
                cmd_delete.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                var sti_c_reg = cmd_delete.CreateParameter();
                sti_c_reg.ParameterName = "@C_REG";
                sti_c_reg.SourceColumn = "C_REG";
                sti_c_reg.DbType = DbType.Int32;
                var sti_c_raj = cmd_delete.CreateParameter();
                sti_c_raj.ParameterName = "@C_RAJ";
                sti_c_raj.SourceColumn = "C_RAJ";
                sti_c_raj.DbType = DbType.Int32;
                cmd_delete.Parameters.AddRange(new SQLiteParameter[] { sti_c_reg, sti_c_raj });
                #endregion
                #region cmd_remove_inspection_1
                cmd_remove_inspection_1.Transaction = transaction;
                // Detaches every organization that refers to the department being removed, matched
                // by the department's Edrpou, before the department row itself is deleted.
                cmd_remove_inspection_1.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=@GnauEdrpou;";
                var GnauEdrpou1 = cmd_remove_inspection_1.CreateParameter();
                GnauEdrpou1.ParameterName = "@GnauEdrpou";
                GnauEdrpou1.SourceColumn = "GnauEdrpou";
                GnauEdrpou1.DbType = DbType.String;
                GnauEdrpou1.Size = 10;
                cmd_remove_inspection_1.Parameters.AddRange(new SQLiteParameter[] { GnauEdrpou1 });
                #endregion
                #region cmd_remove_inspection_2
                cmd_remove_inspection_2.Transaction = transaction;
                // Rewrites the Edrpou copy held by organizations linked to a department by ID;
                // used when a renewed department's Edrpou differs from the stored one.
                cmd_remove_inspection_2.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";
                var GnauEdrpou2 = cmd_remove_inspection_2.CreateParameter();
                GnauEdrpou2.ParameterName = "@GnauEdrpou";
                GnauEdrpou2.SourceColumn = "GnauEdrpou";
                GnauEdrpou2.DbType = DbType.String;
                GnauEdrpou2.Size = 10;
                var InspectionId = cmd_remove_inspection_2.CreateParameter();
                InspectionId.ParameterName = "@InspectionId";
                InspectionId.SourceColumn = "InspectionId";
                InspectionId.DbType = DbType.Int64;
                cmd_remove_inspection_2.Parameters.AddRange(new SQLiteParameter[] { GnauEdrpou2, InspectionId });
                #endregion
                #region cmd_insert_net
                cmd_insert.Transaction = transaction;
                // C_STI is not in the data list; DpiDepartment derives it from C_REG and C_RAJ.
                cmd_insert.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";
                var sti_insert_c_reg = cmd_insert.CreateParameter();
                sti_insert_c_reg.ParameterName = "@C_REG";
                sti_insert_c_reg.SourceColumn = "C_REG";
                sti_insert_c_reg.DbType = DbType.Int32;
                var sti_insert_c_raj = cmd_insert.CreateParameter();
                sti_insert_c_raj.ParameterName = "@C_RAJ";
                sti_insert_c_raj.SourceColumn = "C_RAJ";
                sti_insert_c_raj.DbType = DbType.Int32;
                var sti_insert_t_sti = cmd_insert.CreateParameter();
                sti_insert_t_sti.ParameterName = "@T_STI";
                sti_insert_t_sti.SourceColumn = "T_STI";
                sti_insert_t_sti.DbType = DbType.Int32;
                var sti_insert_c_sti = cmd_insert.CreateParameter();
                sti_insert_c_sti.ParameterName = "@C_STI";
                sti_insert_c_sti.SourceColumn = "C_STI";
                sti_insert_c_sti.DbType = DbType.String;
                sti_insert_c_sti.Size = 10;
                var sti_insert_name_sti = cmd_insert.CreateParameter();
                sti_insert_name_sti.ParameterName = "@NAME_STI";
                sti_insert_name_sti.SourceColumn = "NAME_STI";
                sti_insert_name_sti.DbType = DbType.String;
                sti_insert_name_sti.Size = 250;
                var sti_insert_name_raj = cmd_insert.CreateParameter();
                sti_insert_name_raj.ParameterName = "@NAME_RAJ";
                sti_insert_name_raj.SourceColumn = "NAME_RAJ";
                sti_insert_name_raj.DbType = DbType.String;
                sti_insert_name_raj.Size = 250;
                var sti_insert_edrpou = cmd_insert.CreateParameter();
                sti_insert_edrpou.ParameterName = "@Edrpou";
                sti_insert_edrpou.SourceColumn = "Edrpou";
                sti_insert_edrpou.DbType = DbType.String;
                sti_insert_edrpou.Size = 10;
                var sti_insert_address = cmd_insert.CreateParameter();
                sti_insert_address.ParameterName = "@Address";
                sti_insert_address.SourceColumn = "Address";
                sti_insert_address.DbType = DbType.String;
                sti_insert_address.Size = 250;
                cmd_insert.Parameters.AddRange(new SQLiteParameter[] { sti_insert_c_reg, sti_insert_c_raj, sti_insert_t_sti, sti_insert_c_sti, sti_insert_name_sti, sti_insert_name_raj, sti_insert_edrpou, sti_insert_address });
                #endregion
                #region cmd_update_net
                cmd_update.Transaction = transaction;
                cmd_update.CommandText = "UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                var us_c_reg = cmd_update.CreateParameter();
                us_c_reg.ParameterName = "@C_REG";
                us_c_reg.SourceColumn = "C_REG";
                us_c_reg.DbType = DbType.Int32;
                var us_c_raj = cmd_update.CreateParameter();
                us_c_raj.ParameterName = "@C_RAJ";
                us_c_raj.SourceColumn = "C_RAJ";
                us_c_raj.DbType = DbType.Int32;
                var us_t_sti = cmd_update.CreateParameter();
                us_t_sti.ParameterName = "@T_STI";
                us_t_sti.SourceColumn = "T_STI";
                us_t_sti.DbType = DbType.Int32;
                var us_c_sti = cmd_update.CreateParameter();
                us_c_sti.ParameterName = "@C_STI";
                us_c_sti.SourceColumn = "C_STI";
                us_c_sti.DbType = DbType.String;
                us_c_sti.Size = 10;
                var us_name_sti = cmd_update.CreateParameter();
                us_name_sti.ParameterName = "@NAME_STI";
                us_name_sti.SourceColumn = "NAME_STI";
                us_name_sti.DbType = DbType.String;
                us_name_sti.Size = 250;
                var us_name_raj = cmd_update.CreateParameter();
                us_name_raj.ParameterName = "@NAME_RAJ";
                us_name_raj.SourceColumn = "NAME_RAJ";
                us_name_raj.DbType = DbType.String;
                us_name_raj.Size = 250;
                var us_edrpou = cmd_update.CreateParameter();
                us_edrpou.ParameterName = "@Edrpou";
                us_edrpou.SourceColumn = "Edrpou";
                us_edrpou.DbType = DbType.String;
                us_edrpou.Size = 10;
                var us_address = cmd_update.CreateParameter();
                us_address.ParameterName = "@Address";
                us_address.SourceColumn = "Address";
                us_address.DbType = DbType.String;
                us_address.Size = 250;
                // Parameters bind by name, so their order in AddRange need not follow the SQL
                // text.
                cmd_update.Parameters.AddRange(new SQLiteParameter[] { us_t_sti, us_c_sti, us_name_sti, us_name_raj, us_edrpou, us_address, us_c_reg, us_c_raj });
                #endregion
                #endregion
                // Removals run before renewals, so a key listed in both would be deleted and then
                // inserted again from _renew.
                foreach (var item in this._remove)
                {
                    if (item != null)
                    {
                        name_c_reg.Value = item.C_REG;
                        name_c_raj.Value = item.C_RAJ;
                        string GnauEdrpou = null;
                        // Only the first matching row is read, and the reader is closed by this
                        // using block before any write command runs.
                        using (var cnrA = cmd_select_net.ExecuteReader())
                        {
                            if (cnrA == null)
                                continue;
                            if (cnrA.Read())
                            {
                                // Convert.ToString turns a NULL Edrpou into an empty string, so
                                // such a row is treated like a missing one here.
                                GnauEdrpou = Convert.ToString(cnrA["Edrpou"]);
                            }
                        }
                        // A department row is deleted only when the lookup found a non-empty
                        // Edrpou; otherwise it is left in place untouched.
                        if (!string.IsNullOrEmpty(GnauEdrpou))
                        {
                            //INSPECTION
                            try
                            {
                                GnauEdrpou1.Value = GnauEdrpou;
                                // Each write has its own empty catch, so a failure here stops
                                // neither the delete nor the remaining items, and the transaction
                                // is still committed.
                                cmd_remove_inspection_1.ExecuteNonQuery();
                            }
                            catch (Exception)
                            { }
                            //NET
                            try
                            {
                                sti_c_reg.Value = item.C_REG;
                                sti_c_raj.Value = item.C_RAJ;
                                cmd_delete.ExecuteNonQuery();
                            }
                            catch (Exception)
                            { }
                        }
                    }
                }
                // A found row is updated, with linked organizations repointed if the Edrpou
                // changed; otherwise a new row is inserted.
                foreach (var item in this._renew)
                {
                    if (item != null)
                    {
                        name_c_reg.Value = item.C_REG;
                        name_c_raj.Value = item.C_RAJ;
                        string GnauEdrpou = null;
                        long inspectionId = 0;
                        // A failure of this lookup is not caught, so it ends UpdateData and the
                        // whole run is rolled back.
                        using (var cnrA = cmd_select_net.ExecuteReader())
                        {
                            if (cnrA == null)
                                continue;
                            if (cnrA.Read())
                            {
                                GnauEdrpou = Convert.ToString(cnrA["Edrpou"]);
                                // ID must be non-NULL and convertible to long, or Convert.ToInt64
                                // throws and the whole run is rolled back.
                                inspectionId = Convert.ToInt64(cnrA["ID"]);
                            }
                        }
                        // Non-null means a row was found. A NULL stored Edrpou reads as an empty
                        // string, which still takes this update path and, differing from
                        // item.Edrpou, triggers the relinking.
                        if (GnauEdrpou != null)
                        {
                            // Ordinal comparison, so any difference in characters counts; for
                            // example a stored "123" against a listed "0123" triggers the relink.
                            if (string.CompareOrdinal(item.Edrpou, GnauEdrpou) != 0)
                            {
                                //INSPECTION
                                try
                                {
                                    GnauEdrpou2.Value = item.Edrpou;
                                    InspectionId.Value = inspectionId;
                                    // Only organizations whose InspectionId equals this
                                    // department's ID get the new Edrpou.
                                    cmd_remove_inspection_2.ExecuteNonQuery();
                                }
                                catch (Exception)
                                { }
                            }
                            //NET
                            try
                            {
                                us_c_sti.Value = item.C_STI;
                                us_name_sti.Value = item.NAME_STI;
                                us_c_reg.Value = item.C_REG;
                                us_c_raj.Value = item.C_RAJ;
                                us_name_raj.Value = item.NAME_RAJ;
                                us_t_sti.Value = item.T_STI;
                                us_edrpou.Value = item.Edrpou;
                                us_address.Value = item.Address;
                                // Overwrites every stored field except the key pair with the
                                // listed values.
                                cmd_update.ExecuteNonQuery();
                            }
                            catch (Exception)
                            { }
                            // Skips the insert, which is reached only when no row matched the key
                            // pair.
                            continue;
                        }
                        try
                        {
                            sti_insert_c_sti.Value = item.C_STI;
                            sti_insert_name_sti.Value = item.NAME_STI;
                            sti_insert_c_reg.Value = item.C_REG;
                            sti_insert_c_raj.Value = item.C_RAJ;
                            sti_insert_name_raj.Value = item.NAME_RAJ;
                            sti_insert_t_sti.Value = item.T_STI;
                            sti_insert_edrpou.Value = item.Edrpou;
                            sti_insert_address.Value = item.Address;
                            // An insert failure is swallowed and the next department is processed.
                            cmd_insert.ExecuteNonQuery();
                        }
                        catch (Exception)
                        { }
                    }
                }
                // Reached only if no lookup or conversion threw; swallowed write failures still
                // let the remaining changes commit.
                transaction.Commit();
            }
        }
    }
}
