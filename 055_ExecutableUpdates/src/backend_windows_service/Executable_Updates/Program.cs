/*
 * Brings the GNAUDepartments table of a password-protected Access database in line with two
 * built-in lists, inside a single transaction. Execute stores the path and runs UpdateData, which
 * opens the connection through ConnectionHelper and prepares six parameterised commands. It first
 * deletes each _remove row after detaching Organizations from that row's Edrpou. It then updates
 * or inserts each _renew row, moving Organizations over when a row's Edrpou changes. Errors from
 * the individual writes are swallowed, while errors from opening, the lookups or Commit escape to
 * Execute, which reports them.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ExecutableUpdates
{
    public class Program
    {
        /// <summary>
        /// Rows to delete, matched by C_REG and C_RAJ. The array is empty, so the removal pass runs
        /// zero times and only _renew changes data.
        /// </summary>
        readonly RemoveItem[] _remove = new RemoveItem[0];

        /// <summary>
        /// Target state of 17 GNAUDepartments rows, each keyed by its C_REG and C_RAJ pair. Several
        /// rows share one Edrpou; for example, five rows with C_REG 16 carry 39780421. List order
        /// is the order in which rows are updated or inserted.
        /// </summary>
        readonly DpiDepartment[] _renew = {
			new DpiDepartment {C_REG = 16, C_RAJ = 1, NAME_STI = "ДПІ У М. ПОЛТАВІ ГУ ДФС У ПОЛТАВСЬКІЙ ОБЛАСТІ", NAME_RAJ = "М.ПОЛТАВА", T_STI = 2, Edrpou = "39680655", Address = "М.ПОЛТАВА, ВУЛ. ЄВРОПЕЙСЬКА, 155"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 2, NAME_STI = "КРЕМЕНЧУЦЬКА ОДПІ ГУ ДФС (КОМСОМОЛЬСЬКЕ ВІД.)", NAME_RAJ = "М.ГОРІШНІ ПЛАВНІ", T_STI = 6, Edrpou = "39780421", Address = "М.ГОРIШНI ПЛАВНI, ВУЛ. МИРУ, 24"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 3, NAME_STI = "КРЕМЕНЧУЦЬКА ОДПІ ГУ ДФС У ПОЛТАВСЬКІЙ ОБЛАСТІ", NAME_RAJ = "М.КРЕМЕНЧУК", T_STI = 6, Edrpou = "39780421", Address = "М.КРЕМЕНЧУК, ВУЛ. ТРОЇЦЬКА, 76"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 8, NAME_STI = "КРЕМЕНЧУЦЬКА ОДПІ ГУ ДФС (ГЛОБИНСЬКЕ ВІД.)", NAME_RAJ = "ГЛОБИНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39780421", Address = "М.ГЛОБИНЕ, ВУЛ. ПЕРШОГО ТРАВНЯ, 11"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 14, NAME_STI = "КРЕМЕНЧУЦЬКА ОДПІ ГУ ДФС (КОЗЕЛЬЩИНСЬКЕ ВІД.)", NAME_RAJ = "КОЗЕЛЬЩИНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39780421", Address = "СМТ.КОЗЕЛЬЩИНА, ВУЛ. МОНАСТИРСЬКА, 11А"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 16, NAME_STI = "КРЕМЕНЧУЦЬКА ОДПІ ГУ ДФС У ПОЛТАВСЬКІЙ ОБЛАСТІ", NAME_RAJ = "КРЕМЕНЧУЦЬКИЙ Р-Н", T_STI = 6, Edrpou = "39780421", Address = "М.КРЕМЕНЧУК, ВУЛ. ТРОЇЦЬКА, 76"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 15, NAME_STI = "ГАДЯЦЬКА ОДПІ ГУ ДФС (КОТЕЛЕВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "КОТЕЛЕВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39741382", Address = "СМТ.КОТЕЛЬВА, ВУЛ. ПОЛТАВСЬКИЙ ШЛЯХ, 227"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 12, NAME_STI = "КАРЛІВСЬКА ОДПІ ГУ ДФС У ПОЛТАВСЬКІЙ ОБЛАСТІ", NAME_RAJ = "КАРЛІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39788132", Address = "М.КАРЛIВКА, ВУЛ. ПОЛТАВСЬКИЙ ШЛЯХ, 97"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 19, NAME_STI = "КАРЛІВСЬКА ОДПІ ГУ ДФС (МАШІВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "МАШІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39788132", Address = "СМТ.МАШIВКА, ВУЛ.НЕЗАЛЕЖНОСТI, 112а"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 29, NAME_STI = "КАРЛІВСЬКА ОДПІ ГУ ДФС (ЧУТІВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "ЧУТІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39788132", Address = "СМТ.ЧУТОВЕ, ВУЛ. ПОЛТАВСЬКИЙ ШЛЯХ, 135/1"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 22, NAME_STI = "ЛУБЕНСЬКА ОДПІ ГУ ДФС (ОРЖИЦЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "ОРЖИЦЬКИЙ Р-Н", T_STI = 6, Edrpou = "39750004", Address = "СМТ.ОРЖИЦЯ, ВУЛ. ЦЕНТРАЛЬНА, 124"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 6, NAME_STI = "МИРГОРОДСЬКА ОДПІ ГУ ДФС (ВЕЛИКОБАГАЧАНСЬКЕ ВІД-НЯ)", NAME_RAJ = "ВЕЛИКОБАГАЧАНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39740766", Address = "СМТ.ВЕЛИКА БАГАЧКА, ВУЛ. КАШТАНОВА, 3"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 21, NAME_STI = "ПОЛТАВСЬКА ОДПІ ГУ ДФС (НОВОСАНЖАРСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "НОВОСАНЖАРСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39756650", Address = "СМТ.НОВI САНЖАРИ, ВУЛ. ЦЕНТРАЛЬНА, Б.56"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 31, NAME_STI = "ГУ ДФС У ПОЛТАВСЬКІЙ ОБЛАСТІ", NAME_RAJ = "ПОЛТАВСЬКА ОБЛАСТЬ", T_STI = 1, Edrpou = "39461639", Address = "М.ПОЛТАВА, ВУЛ. ЄВРОПЕЙСЬКА, 4"}
			,new DpiDepartment {C_REG = 16, C_RAJ = 70, NAME_STI = "ПОЛТАВСЬКА МИТНИЦЯ ДФС", NAME_RAJ = "ПОЛТАВСЬКА ОБЛАСТЬ", T_STI = 14, Edrpou = "39421072", Address = "М.ПОЛТАВА, ВУЛ. АНАТОЛIЯ КУКОБИ, 28"}
			,new DpiDepartment {C_REG = 21, C_RAJ = 14, NAME_STI = "ХЕРСОНСЬКА ОДПІ ГУ ДФС (КАЛАНЧАЦЬКЕ ВІДІЛЕННЯ)", NAME_RAJ = "КАЛАНЧАЦЬКИЙ Р-Н", T_STI = 6, Edrpou = "39473382", Address = "СМТ.КАЛАНЧАК, ВУЛ. ПIОНЕРСЬКА, 37"}
			,new DpiDepartment {C_REG = 21, C_RAJ = 19, NAME_STI = "ХЕРСОНСЬКА ОДПІ ГУ ДФС (СКАДОВСЬКЕ ВІДДІЛЕННЯ)", NAME_RAJ = "СКАДОВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "39473382", Address = "М.СКАДОВСК, ВУЛ. ГАГАРIНА, 62"}
        };

        /// <summary>
        /// Set by Execute and read by GetUserConnection, so UpdateData must run only after Execute
        /// has stored it.
        /// </summary>
        string _userDbPath;

        /// <summary>
        /// Returns (0, null) when UpdateData finishes and (-1, exception) for anything it throws,
        /// such as FileNotFoundException for a missing database file or a failed lookup. It never
        /// rethrows.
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
        /// Each call opens a new connection with ConnectionHelper's retries; UpdateData calls it
        /// once and owns the result.
        /// </summary>
        OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        void UpdateData()
        {
            // All commands share one connection and one transaction. If an exception leaves this
            // block before Commit, disposing the uncommitted transaction rolls its work back, and
            // the usings dispose in reverse order, so the commands go first and the connection
            // last.
            using (var userConnection = GetUserConnection())
            using (var userTransaction = userConnection.BeginTransaction())
            using (var userCommand1 = userConnection.CreateCommand())
            using (var userCommand2 = userConnection.CreateCommand())
            using (var userCommand3 = userConnection.CreateCommand())
            using (var userCommand4 = userConnection.CreateCommand())
            using (var userCommand5 = userConnection.CreateCommand())
            using (var userCommand6 = userConnection.CreateCommand())
            {
                // A command on a connection with a pending OleDb transaction must be given that
                // transaction or executing it throws; every command below is enlisted the same
                // way.
                userCommand1.Transaction = userTransaction;
                // Looks up one department row. OleDb binds ? placeholders by position, so the
                // parameter names are only labels and the AddRange order must match the
                // placeholders.
                userCommand1.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=? AND [C_RAJ]=?;";
                var userParam11 = userCommand1.CreateParameter();
                userParam11.ParameterName = "C_REG";
                userParam11.SourceColumn = "C_REG";
                userParam11.DbType = DbType.Int32;
                var userParam12 = userCommand1.CreateParameter();
                userParam12.ParameterName = "C_RAJ";
                userParam12.SourceColumn = "C_RAJ";
                userParam12.DbType = DbType.Int32;
                userCommand1.Parameters.AddRange(new OleDbParameter[] { userParam11, userParam12 });

                userCommand2.Transaction = userTransaction;
                // Deletes the department row for a _remove entry, keyed exactly like the lookup.
                userCommand2.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=? AND [C_RAJ]=?;";
                var userParam21 = userCommand2.CreateParameter();
                userParam21.ParameterName = "C_REG";
                userParam21.SourceColumn = "C_REG";
                userParam21.DbType = DbType.Int32;
                var userParam22 = userCommand2.CreateParameter();
                userParam22.ParameterName = "C_RAJ";
                userParam22.SourceColumn = "C_RAJ";
                userParam22.DbType = DbType.Int32;
                userCommand2.Parameters.AddRange(new OleDbParameter[] { userParam21, userParam22 });

                userCommand3.Transaction = userTransaction;
                // Detaches every organization whose GnauEdrpou equals the removed department's
                // Edrpou, clearing InspectionId too. Size 10 fits an eight-digit code such as
                // 39780421.
                userCommand3.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=?;";
                var userParam31 = userCommand3.CreateParameter();
                userParam31.ParameterName = "GnauEdrpou";
                userParam31.SourceColumn = "GnauEdrpou";
                userParam31.DbType = DbType.String;
                userParam31.Size = 10;
                userCommand3.Parameters.AddRange(new OleDbParameter[] { userParam31 });

                userCommand4.Transaction = userTransaction;
                // Moves organizations from an old Edrpou to a new one. Both parameters carry the
                // same name, which is harmless because binding is positional: userParam41 fills
                // SET with the new value and userParam42 fills WHERE with the old one.
                userCommand4.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=? WHERE [GnauEdrpou]=?;";
                var userParam41 = userCommand4.CreateParameter();
                userParam41.ParameterName = "GnauEdrpou";
                userParam41.SourceColumn = "GnauEdrpou";
                userParam41.DbType = DbType.String;
                userParam41.Size = 10;
                var userParam42 = userCommand4.CreateParameter();
                userParam42.ParameterName = "GnauEdrpou";
                userParam42.SourceColumn = "GnauEdrpou";
                userParam42.DbType = DbType.String;
                userParam42.Size = 10;
                userCommand4.Parameters.AddRange(new OleDbParameter[] { userParam41, userParam42 });

                userCommand5.Transaction = userTransaction;
                // Inserts a new department. The eight parameters are added in the column order
                // listed here, with C_STI taken from the computed DpiDepartment property.
                userCommand5.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (?,?,?,?,?,?,?,?);";
                var userParam51 = userCommand5.CreateParameter();
                userParam51.ParameterName = "C_REG";
                userParam51.SourceColumn = "C_REG";
                userParam51.DbType = DbType.Int32;
                var userParam52 = userCommand5.CreateParameter();
                userParam52.ParameterName = "C_RAJ";
                userParam52.SourceColumn = "C_RAJ";
                userParam52.DbType = DbType.Int32;
                var userParam53 = userCommand5.CreateParameter();
                userParam53.ParameterName = "T_STI";
                userParam53.SourceColumn = "T_STI";
                userParam53.DbType = DbType.Int32;
                var userParam54 = userCommand5.CreateParameter();
                userParam54.ParameterName = "C_STI";
                userParam54.SourceColumn = "C_STI";
                userParam54.DbType = DbType.String;
                userParam54.Size = 10;
                var userParam55 = userCommand5.CreateParameter();
                userParam55.ParameterName = "NAME_STI";
                userParam55.SourceColumn = "NAME_STI";
                userParam55.DbType = DbType.String;
                userParam55.Size = 250;
                var userParam56 = userCommand5.CreateParameter();
                userParam56.ParameterName = "NAME_RAJ";
                userParam56.SourceColumn = "NAME_RAJ";
                userParam56.DbType = DbType.String;
                userParam56.Size = 250;
                var userParam57 = userCommand5.CreateParameter();
                userParam57.ParameterName = "Edrpou";
                userParam57.SourceColumn = "Edrpou";
                userParam57.DbType = DbType.String;
                userParam57.Size = 10;
                var userParam58 = userCommand5.CreateParameter();
                userParam58.ParameterName = "Address";
                userParam58.SourceColumn = "Address";
                userParam58.DbType = DbType.String;
                userParam58.Size = 250;
                userCommand5.Parameters.AddRange(new OleDbParameter[] { userParam51, userParam52, userParam53, userParam54, userParam55, userParam56, userParam57, userParam58 });

                userCommand6.Transaction = userTransaction;
                // Rewrites every non-key column of an existing row.
                userCommand6.CommandText = "UPDATE [GNAUDepartments] SET [T_STI]=?, [C_STI]=?, [NAME_STI]=?, [NAME_RAJ]=?, [Edrpou]=?, [Address]=? WHERE [C_REG]=? AND [C_RAJ]=?;";
                var userParam61 = userCommand6.CreateParameter();
                userParam61.ParameterName = "C_REG";
                userParam61.SourceColumn = "C_REG";
                userParam61.DbType = DbType.Int32;
                var userParam62 = userCommand6.CreateParameter();
                userParam62.ParameterName = "C_RAJ";
                userParam62.SourceColumn = "C_RAJ";
                userParam62.DbType = DbType.Int32;
                var userParam63 = userCommand6.CreateParameter();
                userParam63.ParameterName = "T_STI";
                userParam63.SourceColumn = "T_STI";
                userParam63.DbType = DbType.Int32;
                var userParam64 = userCommand6.CreateParameter();
                userParam64.ParameterName = "C_STI";
                userParam64.SourceColumn = "C_STI";
                userParam64.DbType = DbType.String;
                userParam64.Size = 10;
                var userParam65 = userCommand6.CreateParameter();
                userParam65.ParameterName = "NAME_STI";
                userParam65.SourceColumn = "NAME_STI";
                userParam65.DbType = DbType.String;
                userParam65.Size = 250;
                var userParam66 = userCommand6.CreateParameter();
                userParam66.ParameterName = "NAME_RAJ";
                userParam66.SourceColumn = "NAME_RAJ";
                userParam66.DbType = DbType.String;
                userParam66.Size = 250;
                var userParam67 = userCommand6.CreateParameter();
                userParam67.ParameterName = "Edrpou";
                userParam67.SourceColumn = "Edrpou";
                userParam67.DbType = DbType.String;
                userParam67.Size = 10;
                var userParam68 = userCommand6.CreateParameter();
                userParam68.ParameterName = "Address";
                userParam68.SourceColumn = "Address";
                userParam68.DbType = DbType.String;
                userParam68.Size = 250;
                // The SET placeholders come before the WHERE ones, so the key parameters
                // userParam61 and userParam62 are added last, unlike their creation order.
                // Reordering this list would write key values into T_STI and C_STI.
                userCommand6.Parameters.AddRange(new OleDbParameter[] { userParam63, userParam64, userParam65, userParam66, userParam67, userParam68, userParam61, userParam62 });

                // Removal pass: null entries are skipped, and each entry is looked up first to
                // learn the Edrpou its organizations point to.
                foreach (var removeItem in _remove)
                {
                    if (removeItem == null)
                        continue;

                    userParam11.Value = removeItem.C_REG;
                    userParam12.Value = removeItem.C_RAJ;

                    string edrpou = null;
                    // Only the first matching row is read, and the using closes the reader before
                    // the next commands run on the same connection.
                    using (var reader = userCommand1.ExecuteReader())
                    {
                        if (reader == null)
                            continue;
                        if (reader.Read())
                        {
                            // A DBNull column converts to an empty string, not null.
                            edrpou = Convert.ToString(reader["Edrpou"]);
                        }
                    }
                    // With no row (null) or a blank Edrpou (empty), the entry is skipped entirely,
                    // so its row is not deleted either.
                    if (string.IsNullOrEmpty(edrpou))
                        continue;
                    // Organizations are detached before the department row is deleted. A failure
                    // here is swallowed and the delete below is still attempted.
                    try
                    {
                        userParam31.Value = edrpou;
                        userCommand3.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                    // A failed delete is swallowed; the transaction still commits the other
                    // changes.
                    try
                    {
                        userParam21.Value = removeItem.C_REG;
                        userParam22.Value = removeItem.C_RAJ;
                        userCommand2.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                }

                // Upsert pass: each entry either updates the existing row with its key or inserts
                // a new one.
                foreach (var dpiDepartment in _renew)
                {
                    if (dpiDepartment == null)
                        continue;

                    userParam11.Value = dpiDepartment.C_REG;
                    userParam12.Value = dpiDepartment.C_RAJ;

                    string userEdrpou = null;
                    using (var reader = userCommand1.ExecuteReader())
                    {
                        if (reader == null)
                            continue;
                        if (reader.Read())
                        {
                            userEdrpou = Convert.ToString(reader["Edrpou"]);
                        }
                    }
                    // Non-null means a row exists, including one whose Edrpou is DBNull and so
                    // reads as empty. Unlike the removal pass, an empty value still takes the
                    // update path.
                    if (userEdrpou != null)
                    {
                        // Organizations are repointed only when the codes differ by ordinal
                        // comparison. If the stored Edrpou is X and the entry carries 39780421,
                        // every organization with X moves to 39780421. Because the match is on the
                        // code alone, this also moves organizations that belong to other
                        // department rows holding X.
                        if (String.CompareOrdinal(dpiDepartment.Edrpou, userEdrpou) != 0)
                        {
                            try
                            {
                                userParam41.Value = dpiDepartment.Edrpou;
                                userParam42.Value = userEdrpou;
                                userCommand4.ExecuteNonQuery();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // The row is rewritten even when nothing differs. Parameters are filled by
                        // variable, so the assignment order here does not matter; only the
                        // collection order set above does.
                        try
                        {
                            userParam64.Value = dpiDepartment.C_STI;
                            userParam65.Value = dpiDepartment.NAME_STI;
                            userParam61.Value = dpiDepartment.C_REG;
                            userParam62.Value = dpiDepartment.C_RAJ;
                            userParam66.Value = dpiDepartment.NAME_RAJ;
                            userParam63.Value = dpiDepartment.T_STI;
                            userParam67.Value = dpiDepartment.Edrpou;
                            userParam68.Value = dpiDepartment.Address;
                            userCommand6.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                        }
                        // Skips the insert, which is reached only when the lookup found no row.
                        continue;
                    }
                    // Adds a new row for an unknown key; a failed insert is swallowed like the
                    // other writes.
                    try
                    {
                        userParam54.Value = dpiDepartment.C_STI;
                        userParam55.Value = dpiDepartment.NAME_STI;
                        userParam51.Value = dpiDepartment.C_REG;
                        userParam52.Value = dpiDepartment.C_RAJ;
                        userParam56.Value = dpiDepartment.NAME_RAJ;
                        userParam53.Value = dpiDepartment.T_STI;
                        userParam57.Value = dpiDepartment.Edrpou;
                        userParam58.Value = dpiDepartment.Address;
                        userCommand5.ExecuteNonQuery();
                    }
                    catch (Exception)
                    {
                    }
                }

                // Reached only if no exception escaped; swallowed write failures do not stop the
                // commit of everything else.
                userTransaction.Commit();
            }
        }
    }
}
