/*
 * Applies a fixed set of changes to the GNAUDepartments table of a user database and keeps the
 * Organizations table in step with them. Execute stores the database path and calls UpdateData.
 * UpdateData opens one connection through ConnectionHelper, starts a single transaction and
 * prepares six positional commands bound to it. Entries of _remove are looked up, their
 * organizations are unlinked and the rows are deleted. Entries of _renew are matched by C_REG and
 * C_RAJ and then either updated, with organizations relinked when the Edrpou changed, or inserted.
 * Everything is committed together at the end, and any exception that escapes is returned to the
 * caller rather than thrown.
 */
namespace ExecutableUpdates
{
    #region Usings

    using System;
    using System.Data;
    using System.Data.OleDb;

    #endregion

    public class Program
    {
        /// <summary>
        /// Departments to delete, keyed by C_REG and C_RAJ. The array is empty, so the removal loop
        /// in UpdateData never runs its body.
        /// </summary>
        private readonly RemoveItem[] _remove = new RemoveItem[0];

        /// <summary>
        /// Target state of the departments to create or refresh, each matched to a row by the pair
        /// C_REG and C_RAJ. Several entries share one Edrpou, and that is allowed because the key
        /// is the pair. None of them sets C_STI, so the insert and the update write whatever
        /// DpiDepartment holds there by default.
        /// </summary>
        private readonly DpiDepartment[] _renew = new[]
        {
            new DpiDepartment {C_REG = 4, C_RAJ = 62, NAME_STI = "ДПІ У БАБУШКІНСЬКОМУ Р-НІ М.ДНІПРОПЕТРОВСЬКА", NAME_RAJ = "ШЕВЧЕНКІВСЬКИЙ РАЙОН М.ДНІПРО", T_STI = 2, Edrpou = "39734820", Address = "М.ДНIПРО, ПР-Т БОГДАНА ХМЕЛЬНИЦЬКОГО, 25"},
            new DpiDepartment {C_REG = 5, C_RAJ = 38, NAME_STI = "МАР'ЇНСЬКА ОДПІ ГУ ДФС У ДОНЕЦЬКІЙ ОБЛАСТІ", NAME_RAJ = "МАР'ЇНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39887366", Address = "М.КУРАХОВЕ, ВУЛ. ЕНЕРГЕТИКIВ, БУД. 2-А"},
            new DpiDepartment {C_REG = 6, C_RAJ = 12, NAME_STI = "ЛЮБАРСЬКЕ ВІДДІЛЕННЯ БЕРДИЧІВСЬКОЇ ОДПІ", NAME_RAJ = "ЛЮБАРСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39568607", Address = "СМТ.ЛЮБАР, ВУЛ. МИРУ, 20"},
            new DpiDepartment {C_REG = 6, C_RAJ = 5, NAME_STI = "ВОЛОДАРСЬКО-ВОЛИНСЬКЕ ВІДДІЛЕННЯ КОРОСТЕНСЬКОЇ ОДПІ", NAME_RAJ = "ХОРОШІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39566728", Address = "СМТ.ХОРОШIВ, ВУЛ. НЕЗАЛЕЖНОСТI, 4"},
            new DpiDepartment {C_REG = 6, C_RAJ = 21, NAME_STI = "ЧЕРВОНОАРМІЙСЬКЕ ВІДДІЛЕННЯ КОРОСТЕНСЬКОЇ ОДПІ", NAME_RAJ = "ПУЛИНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39566728", Address = "СМТ.ПУЛИНИ, ВУЛ. НЕЗАЛЕЖНОСТI, 12"},
            new DpiDepartment {C_REG = 6, C_RAJ = 22, NAME_STI = "ЧЕРНЯХІВСЬКЕ ВІДДІЛЕННЯ КОРОСТЕНСЬКОЇ ОДПІ", NAME_RAJ = "ЧЕРНЯХІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39566728", Address = "СМТ.ЧЕРНЯХIВ, ВУЛ. ВОЛОДИМИРСЬКА, 4"},
            new DpiDepartment {C_REG = 6, C_RAJ = 2, NAME_STI = "БАРАНІВСЬКЕ ВІДДІЛЕННЯ НОВОГРАД-ВОЛИНСЬКОЇ ОДПІ", NAME_RAJ = "БАРАНІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39859915", Address = "М.БАРАНIВКА, ВУЛ. ЗВЯГЕЛЬСЬКА, 17"},
            new DpiDepartment {C_REG = 6, C_RAJ = 6, NAME_STI = "РОМАНІВСЬКЕ ВІДДІЛЕННЯ НОВОГРАД-ВОЛИНСЬКОЇ ОДПІ", NAME_RAJ = "РОМАНІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39859915", Address = "СМТ. РОМАНIВ, ВУЛ. СЕРГIЯ ЛЯЛЕВИЧА, 2"},
            new DpiDepartment {C_REG = 6, C_RAJ = 14, NAME_STI = "НАРОДИЦЬКЕ ВІДДІЛЕННЯ ОВРУЦЬКОЇ ОДПІ", NAME_RAJ = "НАРОДИЦЬКИЙ Р-Н", T_STI = 6, Edrpou = "39859428", Address = "СМТ.НАРОДИЧI, ВУЛ. СВЯТО-МИКОЛАЇВСЬКА, 175"},
            new DpiDepartment {C_REG = 6, C_RAJ = 16, NAME_STI = "ОВРУЦЬКА ОБ'ЄДНАНА ДПІ", NAME_RAJ = "ОВРУЦЬКИЙ Р-Н", T_STI = 6, Edrpou = "39859428", Address = "М.ОВРУЧ, ВУЛ. ГЕРОЇВ МАЙДАНУ, 1/20"},
            new DpiDepartment {C_REG = 6, C_RAJ = 30, NAME_STI = "ГУ ДФС У ЖИТОМИРСЬКІЙ ОБЛАСТІ", NAME_RAJ = "ЖИТОМИРСЬКА ОБЛАСТЬ", T_STI = 1, Edrpou = "39459195", Address = "М.ЖИТОМИР, ВУЛ. ЮРКА ТЮТЮННИКА, 7"},
        };

        /// <summary>
        /// Execute sets this before it calls UpdateData, and GetUserConnection reads it. UpdateData
        /// therefore depends on Execute having run first.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// Returns 0 with a null exception on success. Returns -1 with the exception that escaped
        /// UpdateData otherwise, for example a missing file or a connection that failed all of
        /// ConnectionHelper.Open's retries.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = userDbPath;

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
        /// Each call opens a new connection, with ConnectionHelper's retry and back-off, and the
        /// caller must dispose it.
        /// </summary>
        private OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// All work runs in one transaction on one connection. Each command is given the
        /// transaction explicitly, because OleDb will not run a command on a connection with a
        /// pending transaction unless the command is enlisted in it.
        /// </summary>
        private void UpdateData()
        {
            using (var connection = GetUserConnection())
            using (var transaction = connection.BeginTransaction())
            using (var selectCommand = connection.CreateCommand())
            using (var deleteCommand = connection.CreateCommand())
            using (var disableCommand = connection.CreateCommand())
            using (var renewCommand = connection.CreateCommand())
            using (var insertCommand = connection.CreateCommand())
            using (var updateCommand = connection.CreateCommand())
            {
                selectCommand.Transaction = transaction;
                // OleDb binds "?" placeholders by position, not by ParameterName. The order in
                // which parameters are added must therefore match the order of the placeholders in
                // each command text.
                selectCommand.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=? AND [C_RAJ]=?;";

                var selectRegParam = selectCommand.CreateParameter();
                selectRegParam.ParameterName = "C_REG";
                selectRegParam.SourceColumn = "C_REG";
                selectRegParam.DbType = DbType.Int32;

                var selectRajParam = selectCommand.CreateParameter();
                selectRajParam.ParameterName = "C_RAJ";
                selectRajParam.SourceColumn = "C_RAJ";
                selectRajParam.DbType = DbType.Int32;

                selectCommand.Parameters.AddRange(new[] { selectRegParam, selectRajParam });

                deleteCommand.Transaction = transaction;
                deleteCommand.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=? AND [C_RAJ]=?;";

                var deleteRegParam = deleteCommand.CreateParameter();
                deleteRegParam.ParameterName = "C_REG";
                deleteRegParam.SourceColumn = "C_REG";
                deleteRegParam.DbType = DbType.Int32;

                var deleteRajParam = deleteCommand.CreateParameter();
                deleteRajParam.ParameterName = "C_RAJ";
                deleteRajParam.SourceColumn = "C_RAJ";
                deleteRajParam.DbType = DbType.Int32;

                deleteCommand.Parameters.AddRange(new[] { deleteRegParam, deleteRajParam });

                disableCommand.Transaction = transaction;
                // Unlinks every organization that refers to the department being removed, so that
                // no organization keeps a GnauEdrpou or InspectionId for a deleted row.
                disableCommand.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=?;";

                var disableEdrpouParam = disableCommand.CreateParameter();
                disableEdrpouParam.ParameterName = "GnauEdrpou";
                disableEdrpouParam.SourceColumn = "GnauEdrpou";
                disableEdrpouParam.DbType = DbType.String;
                // A size of 10 is used for every Edrpou and C_STI parameter here. The Edrpou codes
                // in _renew are eight characters long.
                disableEdrpouParam.Size = 10;

                disableCommand.Parameters.AddRange(new[] { disableEdrpouParam });

                renewCommand.Transaction = transaction;
                // Points the organizations whose InspectionId is the department row's ID at that
                // department's new Edrpou.
                renewCommand.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=? WHERE [InspectionId]=?;";

                var renewEdrpouParam = renewCommand.CreateParameter();
                renewEdrpouParam.ParameterName = "GnauEdrpou";
                renewEdrpouParam.SourceColumn = "GnauEdrpou";
                renewEdrpouParam.DbType = DbType.String;
                renewEdrpouParam.Size = 10;

                var renewIdParam = renewCommand.CreateParameter();
                renewIdParam.ParameterName = "InspectionId";
                renewIdParam.SourceColumn = "InspectionId";
                renewIdParam.DbType = DbType.Int64;

                renewCommand.Parameters.AddRange(new[] { renewEdrpouParam, renewIdParam });

                insertCommand.Transaction = transaction;
                insertCommand.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (?,?,?,?,?,?,?,?);";

                var insertRegParam = insertCommand.CreateParameter();
                insertRegParam.ParameterName = "C_REG";
                insertRegParam.SourceColumn = "C_REG";
                insertRegParam.DbType = DbType.Int32;

                var insertRajParam = insertCommand.CreateParameter();
                insertRajParam.ParameterName = "C_RAJ";
                insertRajParam.SourceColumn = "C_RAJ";
                insertRajParam.DbType = DbType.Int32;

                var insertTypeParam = insertCommand.CreateParameter();
                insertTypeParam.ParameterName = "T_STI";
                insertTypeParam.SourceColumn = "T_STI";
                insertTypeParam.DbType = DbType.Int32;

                var insertCodeParam = insertCommand.CreateParameter();
                insertCodeParam.ParameterName = "C_STI";
                insertCodeParam.SourceColumn = "C_STI";
                insertCodeParam.DbType = DbType.String;
                insertCodeParam.Size = 10;

                var insertNameStiParam = insertCommand.CreateParameter();
                insertNameStiParam.ParameterName = "NAME_STI";
                insertNameStiParam.SourceColumn = "NAME_STI";
                insertNameStiParam.DbType = DbType.String;
                insertNameStiParam.Size = 250;

                var insertNameRajParam = insertCommand.CreateParameter();
                insertNameRajParam.ParameterName = "NAME_RAJ";
                insertNameRajParam.SourceColumn = "NAME_RAJ";
                insertNameRajParam.DbType = DbType.String;
                insertNameRajParam.Size = 250;

                var insertEdrpouParam = insertCommand.CreateParameter();
                insertEdrpouParam.ParameterName = "Edrpou";
                insertEdrpouParam.SourceColumn = "Edrpou";
                insertEdrpouParam.DbType = DbType.String;
                insertEdrpouParam.Size = 10;

                var insertAddressParam = insertCommand.CreateParameter();
                insertAddressParam.ParameterName = "Address";
                insertAddressParam.SourceColumn = "Address";
                insertAddressParam.DbType = DbType.String;
                insertAddressParam.Size = 250;

                // The order follows the INSERT column list: C_REG, C_RAJ, T_STI, C_STI, NAME_STI,
                // NAME_RAJ, Edrpou, Address.
                insertCommand.Parameters.AddRange(
                    new[]
                    {
                        insertRegParam, insertRajParam, insertTypeParam, insertCodeParam, insertNameStiParam, insertNameRajParam,
                        insertEdrpouParam, insertAddressParam
                    });

                updateCommand.Transaction = transaction;
                updateCommand.CommandText =
                    "UPDATE [GNAUDepartments] SET [T_STI]=?, [C_STI]=?, [NAME_STI]=?, [NAME_RAJ]=?, [Edrpou]=?, [Address]=? WHERE [C_REG]=? AND [C_RAJ]=?;";

                var updateRegParam = updateCommand.CreateParameter();
                updateRegParam.ParameterName = "C_REG";
                updateRegParam.SourceColumn = "C_REG";
                updateRegParam.DbType = DbType.Int32;

                var updateRajParam = updateCommand.CreateParameter();
                updateRajParam.ParameterName = "C_RAJ";
                updateRajParam.SourceColumn = "C_RAJ";
                updateRajParam.DbType = DbType.Int32;

                var updateTypeParam = updateCommand.CreateParameter();
                updateTypeParam.ParameterName = "T_STI";
                updateTypeParam.SourceColumn = "T_STI";
                updateTypeParam.DbType = DbType.Int32;

                var updateCodeParam = updateCommand.CreateParameter();
                updateCodeParam.ParameterName = "C_STI";
                updateCodeParam.SourceColumn = "C_STI";
                updateCodeParam.DbType = DbType.String;
                updateCodeParam.Size = 10;

                var updateNameStiParam = updateCommand.CreateParameter();
                updateNameStiParam.ParameterName = "NAME_STI";
                updateNameStiParam.SourceColumn = "NAME_STI";
                updateNameStiParam.DbType = DbType.String;
                updateNameStiParam.Size = 250;

                var updateNameRajParam = updateCommand.CreateParameter();
                updateNameRajParam.ParameterName = "NAME_RAJ";
                updateNameRajParam.SourceColumn = "NAME_RAJ";
                updateNameRajParam.DbType = DbType.String;
                updateNameRajParam.Size = 250;

                var updateEdrpouParam = updateCommand.CreateParameter();
                updateEdrpouParam.ParameterName = "Edrpou";
                updateEdrpouParam.SourceColumn = "Edrpou";
                updateEdrpouParam.DbType = DbType.String;
                updateEdrpouParam.Size = 10;

                var updateAddressParam = updateCommand.CreateParameter();
                updateAddressParam.ParameterName = "Address";
                updateAddressParam.SourceColumn = "Address";
                updateAddressParam.DbType = DbType.String;
                updateAddressParam.Size = 250;

                // The six SET values come first and the two key values last, because that is the
                // order of the "?" marks in the UPDATE text. If the key parameters were added
                // first, the region and district codes would be written into T_STI and C_STI.
                updateCommand.Parameters.AddRange(
                    new[]
                    {
                        updateTypeParam, updateCodeParam, updateNameStiParam, updateNameRajParam, updateEdrpouParam,
                        updateAddressParam, updateRegParam, updateRajParam
                    });

                // For each entry the code reads the row's Edrpou, clears the organization links
                // that use it, then deletes the row. The Edrpou has to be read first because the
                // unlink statement finds organizations by that code, not by the key pair.
                foreach (var remove in _remove)
                {
                    if (remove == null)
                        continue;

                    selectRegParam.Value = remove.C_REG;
                    selectRajParam.Value = remove.C_RAJ;

                    // Convert.ToString turns a DBNull Edrpou into an empty string. A missing row
                    // and a row with no Edrpou therefore both reach the skip below, and neither
                    // one is unlinked or deleted.
                    string edrpou = null;
                    using (var reader = selectCommand.ExecuteReader())
                    {
                        if (reader == null)
                            continue;

                        if (reader.Read())
                        {
                            edrpou = Convert.ToString(reader["Edrpou"]);
                        }
                    }

                    if (string.IsNullOrEmpty(edrpou))
                    {
                        continue;
                    }

                    // Failures of the unlink and of the delete are swallowed. The loop moves on,
                    // and the transaction is still committed with whatever statements did succeed.
                    try
                    {
                        disableEdrpouParam.Value = edrpou;

                        disableCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        deleteRegParam.Value = remove.C_REG;
                        deleteRajParam.Value = remove.C_RAJ;

                        deleteCommand.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                }

                // Upserts each target department. When a row with the same C_REG and C_RAJ exists
                // it is updated in place; otherwise a new row is inserted. Example: take the entry
                // with C_REG 6, C_RAJ 16 and Edrpou "39859428", and an existing row that holds
                // another code. Its organizations are first moved to "39859428" through the row's
                // ID, and then all its fields are overwritten.
                foreach (var dpi in _renew)
                {
                    if (dpi == null)
                        continue;

                    selectRegParam.Value = dpi.C_REG;
                    selectRajParam.Value = dpi.C_RAJ;

                    // oldEdrpou stays null only when no row matched. An existing row whose Edrpou
                    // is DBNull reads as an empty string, so it still takes the update path. Only
                    // the first matching row is read.
                    string oldEdrpou = null;
                    long inspectionId = 0;
                    using (var reader = selectCommand.ExecuteReader())
                    {
                        if (reader == null)
                            continue;

                        if (reader.Read())
                        {
                            oldEdrpou = Convert.ToString(reader["Edrpou"]);
                            inspectionId = Convert.ToInt64(reader["ID"]);
                        }
                    }

                    if (oldEdrpou != null)
                    {
                        // Uses an ordinal comparison, so any difference in characters counts as a
                        // change. An empty stored code always differs from a non-empty new one, so
                        // its organizations are relinked as well.
                        if (string.CompareOrdinal(dpi.Edrpou, oldEdrpou) != 0)
                        {
                            try
                            {
                                renewEdrpouParam.Value = dpi.Edrpou;
                                renewIdParam.Value = inspectionId;

                                renewCommand.ExecuteNonQuery();
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // The row update runs whether or not the Edrpou changed, so names, type
                        // and address are rewritten every time. Its failure, like the relink's, is
                        // ignored.
                        try
                        {
                            updateCodeParam.Value = dpi.C_STI;
                            updateNameStiParam.Value = dpi.NAME_STI;
                            updateRegParam.Value = dpi.C_REG;
                            updateRajParam.Value = dpi.C_RAJ;
                            updateNameRajParam.Value = dpi.NAME_RAJ;
                            updateTypeParam.Value = dpi.T_STI;
                            updateEdrpouParam.Value = dpi.Edrpou;
                            updateAddressParam.Value = dpi.Address;

                            updateCommand.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        // No row exists for this key, so a full new department row is inserted
                        // from the entry.
                        try
                        {
                            insertCodeParam.Value = dpi.C_STI;
                            insertNameStiParam.Value = dpi.NAME_STI;
                            insertRegParam.Value = dpi.C_REG;
                            insertRajParam.Value = dpi.C_RAJ;
                            insertNameRajParam.Value = dpi.NAME_RAJ;
                            insertTypeParam.Value = dpi.T_STI;
                            insertEdrpouParam.Value = dpi.Edrpou;
                            insertAddressParam.Value = dpi.Address;

                            insertCommand.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Commit is reached only if no exception escaped the loops. Otherwise the
                // uncommitted transaction is disposed, which rolls the work back, and Execute
                // returns -1. Failures that were swallowed above do not stop this commit.
                transaction.Commit();
            }
        }
    }
}
