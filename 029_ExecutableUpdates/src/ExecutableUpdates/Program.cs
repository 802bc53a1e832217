/*
 * Applies a fixed set of changes to the department table of a SQLite database named "user", found
 * next to the path given to Execute. Execute works out that path, runs UpdateData, and turns any
 * exception from it into the code -1, or returns 0 on success. UpdateData opens one connection and
 * one transaction and prepares six parameterized commands. It first walks the _remove list,
 * clearing organization links and deleting matching rows. It then walks the _renew list, updating
 * each department row that already exists or inserting it if it is missing. Errors from single
 * statements inside the loops are swallowed, and everything is committed together at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    /// <summary>
    /// Key of a department row to delete, matched on the pair C_REG and C_RAJ.
    /// </summary>
    public class RemoveItem
    {
        public int C_RAJ, C_REG;
    }
    /// <summary>
    /// Values for one row of GNAUDepartments; the pair C_REG and C_RAJ locates the row, and the
    /// other properties are written to it.
    /// </summary>
    public class DpiDepartment
    {
        /// <summary>
        /// Built as a two-digit, zero-padded C_REG followed by a two-digit C_RAJ: C_REG=2, C_RAJ=1
        /// gives "0201" and C_REG=17, C_RAJ=11 gives "1711". "00" sets only a minimum width, so a
        /// value of 100 or more adds digits.
        /// </summary>
        public string C_STI
        {
            get
            {
                return string.Format("{0:00}{1:00}", C_REG, C_RAJ);
            }
        }
        public string NAME_STI { get; set; }
        public int C_REG { get; set; }
        public int C_RAJ { get; set; }
        public string NAME_RAJ { get; set; }
        public int T_STI { get; set; }
        public string Edrpou { get; set; }
        public string Address { get; set; }
    }
    public class Program
    {
        /// <summary>
        /// Departments to delete; with no entries, the removal pass in UpdateData does nothing.
        /// </summary>
        private readonly RemoveItem[] _remove = new RemoveItem[]
        {
        };
        /// <summary>
        /// Departments to bring up to date. Each entry is looked up by C_REG and C_RAJ, then
        /// updated if a row exists or inserted if none does.
        /// </summary>
        private readonly DpiDepartment[] _renew = new DpiDepartment[]
        {
            new DpiDepartment { C_REG=2, C_RAJ=1, NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДФС У ВІННИЦЬКІЙ ОБЛАСТІ, ЖМЕРИНСЬКЕ УПРАВЛІННЯ, БАРСЬКА ДПІ (БАРСЬКИЙ РАЙОН)", NAME_RAJ="БАРСЬКИЙ Р-Н", T_STI=6, Edrpou="39402165", Address="23000, М.БАР, ВУЛ. КОМАРОВА, 5" },
            new DpiDepartment { C_REG=5, C_RAJ=14, NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДФС У ДОНЕЦЬКІЙ ОБЛАСТІ, КОСТЯНТИНІВСЬКО-ДРУЖКІВСЬКЕ УПРАВЛІННЯ, КОСТЯНТИНІВСЬКА ДПІ(М.КОСТЯНТИНІВКА)", NAME_RAJ="М.КОСТЯНТИНІВКА", T_STI=6, Edrpou="39883581", Address="85110, М.КОСТЯНТИНIВКА, ПР-Т ЛОМОНОСОВА, 125" },
            new DpiDepartment { C_REG=17, C_RAJ=11, NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДФС У РІВНЕНСЬКІЙ ОБЛАСТІ, РІВНЕНСЬКЕ УПРАВЛІННЯ,  ОСТРОЗЬКА ДПІ (ОСТРОЗЬКИЙ Р-Н)", NAME_RAJ="ОСТРОЗЬКИЙ РАЙОН", T_STI=6, Edrpou="39543187", Address="35800, РIВНЕНСЬКА ОБЛ.М.ОСТРIГ, ВУЛ. СХIДНА, 82А" },
            new DpiDepartment { C_REG=20, C_RAJ=40, NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДФС У ХАРКІВСЬКІЙ ОБЛАСТІ", NAME_RAJ="ХАРКІВСЬКА ОБЛАСТЬ", T_STI=1, Edrpou="39599198", Address="61057, М.ХАРКIВ, ВУЛ. ПУШКIНСЬКА, 46" },
        };
        /// <summary>
        /// Set by Execute and read by GetUserConnection, so Execute must run before any connection
        /// is opened.
        /// </summary>
        private string _userDbPath;
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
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
        /// Opens the connection with ConnectionHelper's retries; throws FileNotFoundException if
        /// the "user" file does not exist.
        /// </summary>
        private SQLiteConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }
        /// <summary>
        /// Runs every statement in one transaction on one connection. Parameters are created once,
        /// and their Value is reassigned for each department.
        /// </summary>
        private void UpdateData()
        {
            // The using blocks dispose in reverse order, so the transaction goes before the
            // connection. If an exception skips Commit, disposing the uncommitted transaction
            // rolls back every change made so far.
            using (SQLiteConnection _userConnection = GetUserConnection())
            using (SQLiteTransaction _userTransaction = _userConnection.BeginTransaction())
            using (SQLiteCommand _userSelectCommand = _userConnection.CreateCommand())
            using (SQLiteCommand _userDeleteCommand = _userConnection.CreateCommand())
            using (SQLiteCommand _userResetCommand = _userConnection.CreateCommand())
            using (SQLiteCommand _userSetCommand = _userConnection.CreateCommand())
            using (SQLiteCommand _userInsertCommand = _userConnection.CreateCommand())
            using (SQLiteCommand _userUpdateCommand = _userConnection.CreateCommand())
            {
                // Every command is tied to the same transaction so that all reads and writes share
                // it. This command finds an existing department row by its C_REG and C_RAJ key.
                _userSelectCommand.Transaction = _userTransaction;
                _userSelectCommand.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                var _userSelectCommand_C_REG_Parameter = _userSelectCommand.CreateParameter();
                _userSelectCommand_C_REG_Parameter.ParameterName = "@C_REG";
                _userSelectCommand_C_REG_Parameter.SourceColumn = "C_REG";
                _userSelectCommand_C_REG_Parameter.DbType = DbType.Int32;
                var _userSelectCommand_C_RAJ_Parameter = _userSelectCommand.CreateParameter();
                _userSelectCommand_C_RAJ_Parameter.ParameterName = "@C_RAJ";
                _userSelectCommand_C_RAJ_Parameter.SourceColumn = "C_RAJ";
                _userSelectCommand_C_RAJ_Parameter.DbType = DbType.Int32;
                _userSelectCommand.Parameters.AddRange(new SQLiteParameter[] { _userSelectCommand_C_REG_Parameter,_userSelectCommand_C_RAJ_Parameter });

                _userDeleteCommand.Transaction = _userTransaction;
                _userDeleteCommand.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                var _userDeleteCommand_C_REG_Parameter = _userDeleteCommand.CreateParameter();
                _userDeleteCommand_C_REG_Parameter.ParameterName = "@C_REG";
                _userDeleteCommand_C_REG_Parameter.SourceColumn = "C_REG";
                _userDeleteCommand_C_REG_Parameter.DbType = DbType.Int32;
                var _userDeleteCommand_C_RAJ_Parameter = _userDeleteCommand.CreateParameter();
                _userDeleteCommand_C_RAJ_Parameter.ParameterName = "@C_RAJ";
                _userDeleteCommand_C_RAJ_Parameter.SourceColumn = "C_RAJ";
                _userDeleteCommand_C_RAJ_Parameter.DbType = DbType.Int32;
                _userDeleteCommand.Parameters.AddRange(new SQLiteParameter[] { _userDeleteCommand_C_REG_Parameter,_userDeleteCommand_C_RAJ_Parameter });
                
                // Unlinks organizations from a department that is about to be deleted:
                // InspectionId and GnauEdrpou are set to NULL wherever GnauEdrpou equals the
                // department's Edrpou.
                _userResetCommand.Transaction = _userTransaction;
                _userResetCommand.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=@GnauEdrpou;";
                var _userResetCommand_GnauEdrpou_Parameter = _userResetCommand.CreateParameter();
                _userResetCommand_GnauEdrpou_Parameter.ParameterName = "@GnauEdrpou";
                _userResetCommand_GnauEdrpou_Parameter.SourceColumn = "GnauEdrpou";
                _userResetCommand_GnauEdrpou_Parameter.DbType = DbType.String;
                _userResetCommand_GnauEdrpou_Parameter.Size = 10;
                _userResetCommand.Parameters.AddRange(new SQLiteParameter[] { _userResetCommand_GnauEdrpou_Parameter });

                // Points organizations whose InspectionId equals a department row's ID at that
                // department's new Edrpou.
                _userSetCommand.Transaction = _userTransaction;
                _userSetCommand.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";
                var _userSetCommand_GnauEdrpou_Parameter = _userSetCommand.CreateParameter();
                _userSetCommand_GnauEdrpou_Parameter.ParameterName = "@GnauEdrpou";
                _userSetCommand_GnauEdrpou_Parameter.SourceColumn = "GnauEdrpou";
                _userSetCommand_GnauEdrpou_Parameter.DbType = DbType.String;
                _userSetCommand_GnauEdrpou_Parameter.Size = 10;
                var _userSetCommand_InspectionId_Parameter = _userSetCommand.CreateParameter();
                _userSetCommand_InspectionId_Parameter.ParameterName = "@InspectionId";
                _userSetCommand_InspectionId_Parameter.SourceColumn = "InspectionId";
                _userSetCommand_InspectionId_Parameter.DbType = DbType.Int64;
                _userSetCommand.Parameters.AddRange(new SQLiteParameter[] { _userSetCommand_GnauEdrpou_Parameter,_userSetCommand_InspectionId_Parameter });
                
                _userInsertCommand.Transaction = _userTransaction;
                // C_STI is written as a stored column, taken from the derived DpiDepartment.C_STI,
                // so it stays consistent with C_REG and C_RAJ.
                _userInsertCommand.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";
                var _userInsertCommand_C_REG_Parameter = _userInsertCommand.CreateParameter();
                _userInsertCommand_C_REG_Parameter.ParameterName = "@C_REG";
                _userInsertCommand_C_REG_Parameter.SourceColumn = "C_REG";
                _userInsertCommand_C_REG_Parameter.DbType = DbType.Int32;
                var _userInsertCommand_C_RAJ_Parameter = _userInsertCommand.CreateParameter();
                _userInsertCommand_C_RAJ_Parameter.ParameterName = "@C_RAJ";
                _userInsertCommand_C_RAJ_Parameter.SourceColumn = "C_RAJ";
                _userInsertCommand_C_RAJ_Parameter.DbType = DbType.Int32;
                var _userInsertCommand_T_STI_Parameter = _userInsertCommand.CreateParameter();
                _userInsertCommand_T_STI_Parameter.ParameterName = "@T_STI";
                _userInsertCommand_T_STI_Parameter.SourceColumn = "T_STI";
                _userInsertCommand_T_STI_Parameter.DbType = DbType.Int32;
                var _userInsertCommand_C_STI_Parameter = _userInsertCommand.CreateParameter();
                _userInsertCommand_C_STI_Parameter.ParameterName = "@C_STI";
                _userInsertCommand_C_STI_Parameter.SourceColumn = "C_STI";
                _userInsertCommand_C_STI_Parameter.DbType = DbType.String;
                _userInsertCommand_C_STI_Parameter.Size = 10;
                var _userInsertCommand_NAME_STI_Parameter = _userInsertCommand.CreateParameter();
                _userInsertCommand_NAME_STI_Parameter.ParameterName = "@NAME_STI";
                _userInsertCommand_NAME_STI_Parameter.SourceColumn = "NAME_STI";
                _userInsertCommand_NAME_STI_Parameter.DbType = DbType.String;
                _userInsertCommand_NAME_STI_Parameter.Size = 250;
                var _userInsertCommand_NAME_RAJ_Parameter = _userInsertCommand.CreateParameter();
                _userInsertCommand_NAME_RAJ_Parameter.ParameterName = "@NAME_RAJ";
                _userInsertCommand_NAME_RAJ_Parameter.SourceColumn = "NAME_RAJ";
                _userInsertCommand_NAME_RAJ_Parameter.DbType = DbType.String;
                _userInsertCommand_NAME_RAJ_Parameter.Size = 250;
                var _userInsertCommand_Edrpou_Parameter = _userInsertCommand.CreateParameter();
                _userInsertCommand_Edrpou_Parameter.ParameterName = "@Edrpou";
                _userInsertCommand_Edrpou_Parameter.SourceColumn = "Edrpou";
                _userInsertCommand_Edrpou_Parameter.DbType = DbType.String;
                _userInsertCommand_Edrpou_Parameter.Size = 10;
                var _userInsertCommand_Address_Parameter = _userInsertCommand.CreateParameter();
                _userInsertCommand_Address_Parameter.ParameterName = "@Address";
                _userInsertCommand_Address_Parameter.SourceColumn = "Address";
                _userInsertCommand_Address_Parameter.DbType = DbType.String;
                _userInsertCommand_Address_Parameter.Size = 250;
                _userInsertCommand.Parameters.AddRange(new SQLiteParameter[] { _userInsertCommand_C_REG_Parameter,_userInsertCommand_C_RAJ_Parameter,_userInsertCommand_T_STI_Parameter,_userInsertCommand_C_STI_Parameter,_userInsertCommand_NAME_STI_Parameter,_userInsertCommand_NAME_RAJ_Parameter,_userInsertCommand_Edrpou_Parameter,_userInsertCommand_Address_Parameter });
                
                _userUpdateCommand.Transaction = _userTransaction;
                // Rows whose AutoUpdate is 0 or NULL fail the WHERE test and are left unchanged,
                // so only rows marked for automatic update receive new values.
                _userUpdateCommand.CommandText = "UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ AND [AutoUpdate];";
                var _userUpdateCommand_C_REG_Parameter = _userUpdateCommand.CreateParameter();
                _userUpdateCommand_C_REG_Parameter.ParameterName = "@C_REG";
                _userUpdateCommand_C_REG_Parameter.SourceColumn = "C_REG";
                _userUpdateCommand_C_REG_Parameter.DbType = DbType.Int32;
                var _userUpdateCommand_C_RAJ_Parameter = _userUpdateCommand.CreateParameter();
                _userUpdateCommand_C_RAJ_Parameter.ParameterName = "@C_RAJ";
                _userUpdateCommand_C_RAJ_Parameter.SourceColumn = "C_RAJ";
                _userUpdateCommand_C_RAJ_Parameter.DbType = DbType.Int32;
                var _userUpdateCommand_T_STI_Parameter = _userUpdateCommand.CreateParameter();
                _userUpdateCommand_T_STI_Parameter.ParameterName = "@T_STI";
                _userUpdateCommand_T_STI_Parameter.SourceColumn = "T_STI";
                _userUpdateCommand_T_STI_Parameter.DbType = DbType.Int32;
                var _userUpdateCommand_C_STI_Parameter = _userUpdateCommand.CreateParameter();
                _userUpdateCommand_C_STI_Parameter.ParameterName = "@C_STI";
                _userUpdateCommand_C_STI_Parameter.SourceColumn = "C_STI";
                _userUpdateCommand_C_STI_Parameter.DbType = DbType.String;
                _userUpdateCommand_C_STI_Parameter.Size = 10;
                var _userUpdateCommand_NAME_STI_Parameter = _userUpdateCommand.CreateParameter();
                _userUpdateCommand_NAME_STI_Parameter.ParameterName = "@NAME_STI";
                _userUpdateCommand_NAME_STI_Parameter.SourceColumn = "NAME_STI";
                _userUpdateCommand_NAME_STI_Parameter.DbType = DbType.String;
                _userUpdateCommand_NAME_STI_Parameter.Size = 250;
                var _userUpdateCommand_NAME_RAJ_Parameter = _userUpdateCommand.CreateParameter();
                _userUpdateCommand_NAME_RAJ_Parameter.ParameterName = "@NAME_RAJ";
                _userUpdateCommand_NAME_RAJ_Parameter.SourceColumn = "NAME_RAJ";
                _userUpdateCommand_NAME_RAJ_Parameter.DbType = DbType.String;
                _userUpdateCommand_NAME_RAJ_Parameter.Size = 250;
                var _userUpdateCommand_Edrpou_Parameter = _userUpdateCommand.CreateParameter();
                _userUpdateCommand_Edrpou_Parameter.ParameterName = "@Edrpou";
                _userUpdateCommand_Edrpou_Parameter.SourceColumn = "Edrpou";
                _userUpdateCommand_Edrpou_Parameter.DbType = DbType.String;
                _userUpdateCommand_Edrpou_Parameter.Size = 10;
                var _userUpdateCommand_Address_Parameter = _userUpdateCommand.CreateParameter();
                _userUpdateCommand_Address_Parameter.ParameterName = "@Address";
                _userUpdateCommand_Address_Parameter.SourceColumn = "Address";
                _userUpdateCommand_Address_Parameter.DbType = DbType.String;
                _userUpdateCommand_Address_Parameter.Size = 250;
                // The parameters are listed in a different order from the SQL, but they are
                // matched by name, so the order does not change what is bound.
                _userUpdateCommand.Parameters.AddRange(new SQLiteParameter[] { _userUpdateCommand_T_STI_Parameter, _userUpdateCommand_C_STI_Parameter, _userUpdateCommand_NAME_STI_Parameter, _userUpdateCommand_NAME_RAJ_Parameter, _userUpdateCommand_Edrpou_Parameter, _userUpdateCommand_Address_Parameter, _userUpdateCommand_C_REG_Parameter, _userUpdateCommand_C_RAJ_Parameter });
                
                // Removal pass: read the stored Edrpou first, because the organization reset needs
                // it and the row itself is then deleted.
                foreach (var departament in _remove)
                {
                    if (departament == null)
                    {
                        continue;
                    }
                    _userSelectCommand_C_REG_Parameter.Value = departament.C_REG;
                    _userSelectCommand_C_RAJ_Parameter.Value = departament.C_RAJ;
                    string edrpou = null;
                    // The reader is disposed before the reset and delete run on the same
                    // connection.
                    using(var reader = _userSelectCommand.ExecuteReader())
                    {
                        if (reader == null) continue;
                        // Only the first matching row is read; if several rows share the key, only
                        // its Edrpou is reset, although the delete removes all of them.
                        if (reader.Read())
                        {
                            // Convert.ToString turns a NULL column (DBNull) into "", so a row with
                            // no Edrpou leaves edrpou empty rather than null.
                            edrpou = Convert.ToString(reader["Edrpou"]);
                        }
                    }
                    // Nothing happens when no row matched or when Edrpou is empty; in both cases
                    // the department row is kept.
                    if (!string.IsNullOrEmpty(edrpou))
                    {
                        // The reset runs before the delete so that organizations no longer refer
                        // to the department's Edrpou. A failure here is ignored, and the delete is
                        // still tried.
                        try
                        {
                            _userResetCommand_GnauEdrpou_Parameter.Value = edrpou;
                            _userResetCommand.ExecuteNonQuery();
                        }
                        catch(Exception)
                        {
                        }
                        try
                        {
                            _userDeleteCommand_C_REG_Parameter.Value = departament.C_REG;
                            _userDeleteCommand_C_RAJ_Parameter.Value = departament.C_RAJ;
                            _userDeleteCommand.ExecuteNonQuery();
                        }
                        catch(Exception)
                        {
                        }
                    }
                }
                // Renewal pass: each entry takes either the update path or the insert path,
                // depending on whether the select finds a row.
                foreach (var departament in _renew)
                {
                    if (departament == null)
                    {
                        continue;
                    }
                    _userSelectCommand_C_REG_Parameter.Value = departament.C_REG;
                    _userSelectCommand_C_RAJ_Parameter.Value = departament.C_RAJ;
                    // edrpou stays null only when no row matched. Unlike the removal pass, a found
                    // row whose Edrpou is NULL becomes "" and still counts as existing.
                    string edrpou = null;
                    long inspectionId = 0;
                    using(var reader = _userSelectCommand.ExecuteReader())
                    {
                        if (reader == null) continue;
                        if (reader.Read())
                        {
                            edrpou = Convert.ToString(reader["Edrpou"]);
                            // The row's ID is the value that organizations store in InspectionId,
                            // and it is used by the set command below.
                            inspectionId = Convert.ToInt64(reader["ID"]);
                        }
                    }
                    if (edrpou != null)
                    {
                        // Organizations are relinked only when the Edrpou actually changes,
                        // compared with an exact ordinal match: a stored "39402165" against a new
                        // "39402165" skips this step.
                        if (string.CompareOrdinal(departament.Edrpou, edrpou) != 0)
                        {
                            try
                            {
                                // This runs even when the row's AutoUpdate is off and the update
                                // below changes nothing, so organizations can carry the new Edrpou
                                // while the department row keeps the old one.
                                _userSetCommand_GnauEdrpou_Parameter.Value = departament.Edrpou;
                                _userSetCommand_InspectionId_Parameter.Value = inspectionId;
                                _userSetCommand.ExecuteNonQuery();
                            }
                            catch(Exception)
                            {
                            }
                        }
                        // Refreshes the stored row with every field of the entry; the AutoUpdate
                        // condition in the SQL decides whether anything is written.
                        try
                        {
                            _userUpdateCommand_C_STI_Parameter.Value = departament.C_STI;
                            _userUpdateCommand_NAME_STI_Parameter.Value = departament.NAME_STI;
                            _userUpdateCommand_C_REG_Parameter.Value = departament.C_REG;
                            _userUpdateCommand_C_RAJ_Parameter.Value = departament.C_RAJ;
                            _userUpdateCommand_NAME_RAJ_Parameter.Value = departament.NAME_RAJ;
                            _userUpdateCommand_T_STI_Parameter.Value = departament.T_STI;
                            _userUpdateCommand_Edrpou_Parameter.Value = departament.Edrpou;
                            _userUpdateCommand_Address_Parameter.Value = departament.Address;
                            _userUpdateCommand.ExecuteNonQuery();
                        }
                        catch(Exception)
                        {
                        }
                    }
                    else
                    {
                        // No row had this key, so a new one is inserted. If the insert fails, for
                        // example on a constraint, the error is swallowed and the department is
                        // left missing.
                        try
                        {
                            _userInsertCommand_C_STI_Parameter.Value = departament.C_STI;
                            _userInsertCommand_NAME_STI_Parameter.Value = departament.NAME_STI;
                            _userInsertCommand_C_REG_Parameter.Value = departament.C_REG;
                            _userInsertCommand_C_RAJ_Parameter.Value = departament.C_RAJ;
                            _userInsertCommand_NAME_RAJ_Parameter.Value = departament.NAME_RAJ;
                            _userInsertCommand_T_STI_Parameter.Value = departament.T_STI;
                            _userInsertCommand_Edrpou_Parameter.Value = departament.Edrpou;
                            _userInsertCommand_Address_Parameter.Value = departament.Address;
                            _userInsertCommand.ExecuteNonQuery();
                        }
                        catch(Exception)
                        {
                        }
                    }
                }
                // Commit comes after both passes. Because errors in single statements were
                // swallowed, whatever succeeded is committed even when some steps failed; only an
                // exception that escapes the loops, such as a failed select, prevents the commit.
                _userTransaction.Commit();
            }
        }
    }
}
