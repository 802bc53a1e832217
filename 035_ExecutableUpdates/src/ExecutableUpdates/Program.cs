/*
 * Applies a fixed set of department changes to the GNAUDepartments table of a SQLite file named
 * user, found beside the given path, and keeps the links in Organizations in step. Execute
 * resolves the path and turns any exception that escapes into a -1 result. UpdateData opens the
 * file through the retrying ConnectionHelper.Open, starts one transaction and builds six
 * parameterized commands once. It walks _remove first, unlinking organizations and deleting
 * matched rows, then walks _renew, updating rows found by C_REG and C_RAJ or inserting missing
 * ones. Failures of single data-changing statements are swallowed, and one Commit at the end makes
 * everything permanent together.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    /// <summary>
    /// Execute stores the resolved path in a field, and UpdateData later reads it through
    /// GetUserConnection, so the two must run in that order.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Stays null until Execute sets it; opening with null fails the File.Exists check in
        /// ConnectionHelper.Open and throws FileNotFoundException.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// Departments to delete, each matched by its C_REG and C_RAJ and handled before any _renew
        /// entry; null entries are skipped. As listed it has no entries, so the removal loop runs
        /// zero times.
        /// </summary>
        private readonly RemoveItem[] _remove =
        {
        };

        /// <summary>
        /// Sixteen departments to update or insert, processed in listed order and keyed by their
        /// C_REG and C_RAJ pair. Several pairs share one Edrpou, for example the first three
        /// entries, which affects how Organizations rows are matched by code.
        /// </summary>
        private readonly DpiDepartment[] _renew =
        {
            new DpiDepartment
            {
                // The key pair 4 and 10 yields C_STI "0410", the value written to the C_STI column
                // whether this entry is inserted or updated.
                C_REG = 4,
                C_RAJ = 10,
                NAME_STI = "ЗАХІДНО-ДОНБАСЬКА ОДПІ ГУ ДФС У ДНІПР. ОБЛ",
                NAME_RAJ = "М.ПАВЛОГРАД",
                T_STI = 6,
                Edrpou = "39852710",
                Address = "51400, М.ПАВЛОГРАД, ВУЛ. ВЕРСТАТОБУДIВНИКIВ, 14-А"
            },
            new DpiDepartment
            {
                C_REG = 4,
                C_RAJ = 13,
                NAME_STI = "ЗАХІДНО-ДОНБАСЬКА ОДПІ (ТЕРНІВСЬКЕ ВІДДІЛЕННЯ)",
                NAME_RAJ = "М.ТЕРНІВКА",
                T_STI = 6,
                Edrpou = "39852710",
                Address = "51500, М.ТЕРНIВКА, ВУЛ. I.ПЕТРОВА, 9"
            },
            new DpiDepartment
            {
                C_REG = 4,
                C_RAJ = 35,
                NAME_STI = "ЗАХІДНО-ДОНБАСЬКА ОДПІ (ЮР'ЇВСЬКЕ ВІДДІЛЕННЯ)",
                NAME_RAJ = "ЮР'ЇВСЬКИЙ Р-Н",
                T_STI = 6,
                Edrpou = "39852710",
                Address = "51300, С.ВАРВАРIВКА,ВУЛ. ПРИСТАНЦIЙНА,4"
            },
            new DpiDepartment
            {
                C_REG = 5,
                C_RAJ = 40,
                NAME_STI = "МАНГУСЬКА ОДПІ ГУ ДФС У ДОНЕЦЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "ПЕРШОТРАВНЕВИЙ Р-Н",
                T_STI = 6,
                Edrpou = "39885059",
                Address = "87400, СМТ.МАНГУШ, ПР-Т МИРУ, БУД. 75"
            },
            new DpiDepartment
            {
                C_REG = 7,
                C_RAJ = 2,
                NAME_STI = "МУКАЧІВСЬКА ОДПІ ГУ ДФС У ЗАКАРПАТСЬК ОБЛ.(М.МУКАЧЕВО",
                NAME_RAJ = "М.МУКАЧЕВО",
                T_STI = 6,
                Edrpou = "39568154",
                Address = "89600, М.МУКАЧЕВО, ВУЛ. АВГУСТИНА ШТЕФАНА, 21А"
            },
            new DpiDepartment
            {
                C_REG = 7,
                C_RAJ = 9,
                NAME_STI = "МУКАЧІВСЬКА ОДПІ ГУ ДФС У ЗАКАРПАТСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "МУКАЧІВСЬКИЙ Р-Н",
                T_STI = 6,
                Edrpou = "39568154",
                Address = "89600, М.МУКАЧЕВО, ВУЛ. АВГУСТИНА ШТЕФАНА, 21А"
            },
            new DpiDepartment
            {
                C_REG = 11,
                C_RAJ = 8,
                NAME_STI = "КРОПИВНИЦЬКА ОДПІ ГУ ДФС (КІРОВОГРАДСЬКЕ ВІДДІЛЕННЯ)",
                NAME_RAJ = "КІРОВОГРАДСЬКИЙ РАЙОН",
                T_STI = 6,
                Edrpou = "39484073",
                Address = "25009, М.КРОПИВНИЦЬКИЙ, ВУЛ. ГЛИНКИ, 2"
            },
            new DpiDepartment
            {
                C_REG = 11,
                C_RAJ = 23,
                NAME_STI = "КРОПИВНИЦЬКА ОДПІ ГУ ДФС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "М.КРОПИВНИЦЬКИЙ",
                T_STI = 6,
                Edrpou = "39484073",
                Address = "25009, М.КРОПИВНИЦЬКИЙ, ВУЛ. ГЛИНКИ, 2"
            },
            new DpiDepartment
            {
                C_REG = 15,
                C_RAJ = 17,
                NAME_STI = "ЛИМАНСЬКА ОДПІ ГУ ДФС В ОДЕСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "ЛИМАНСЬКИЙ Р-Н",
                T_STI = 6,
                Edrpou = "39526842",
                Address = "67500, ОДЕСЬКА ОБЛ.,СМТ.ДОБРОСЛАВ, ПР.40-РIЧЧЯ ВИЗВОЛЕННЯ, 7"
            },
            new DpiDepartment
            {
                C_REG = 15,
                C_RAJ = 24,
                NAME_STI = "РОЗДІЛЬНЯНСЬКА ОДПІ ГУ ДФС В ОДЕСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "РОЗДІЛЬНЯНСЬКИЙ Р-Н",
                T_STI = 6,
                Edrpou = "39486302",
                Address = "67400, ОДЕСЬКА ОБЛАСТЬ, М. РОЗДIЛЬНА, ВУЛ. ЄВРОПЕЙСЬКА, 37"
            },
            new DpiDepartment
            {
                C_REG = 16,
                C_RAJ = 20,
                NAME_STI = "МИРГОРОДСЬКА ОДПІ ГУ ДФС У ПОЛТАВСЬКІЙ ОБЛАСТІ",
                NAME_RAJ = "МИРГОРОДСЬКИЙ Р-Н",
                T_STI = 6,
                Edrpou = "39740766",
                Address = "37600, М.МИРГОРОД, ВУЛ. КАШИНСЬКОГО, 26-А"
            },
            new DpiDepartment
            {
                C_REG = 22,
                C_RAJ = 15,
                NAME_STI = "КРАСИЛІВСЬКА ОДПІ ГУ ДФС (СТАРОКОСТЯНТИНІВСЬКЕ В-НЯ)",
                NAME_RAJ = "СТАРОКОСТЯНТИНІВСЬКИЙ Р-Н",
                T_STI = 6,
                Edrpou = "39562702",
                Address = "31100, М.СТАРОКОСТЯНТИНIВ, ВУЛ. ГЕРОЇВ НЕБЕСНОЇ СОТНI, 4"
            },
            new DpiDepartment
            {
                C_REG = 22,
                C_RAJ = 30,
                NAME_STI = "КРАСИЛІВСЬКА ОДПІ ГУ ДФС (М.СТАРОКОСТЯНТИНІВ)",
                NAME_RAJ = "М.СТАРОКОСТЯНТИНІВ",
                T_STI = 6,
                Edrpou = "39562702",
                Address = "31100, М.СТАРОКОСТЯНТИНIВ, ВУЛ. ГЕРОЇВ НЕБЕСНОЇ СОТНI, 4"
            },
            new DpiDepartment
            {
                C_REG = 23,
                C_RAJ = 11,
                NAME_STI = "УМАНСЬКА ОБ'ЄДНАНА ДПІ (ЖАШКІВСЬКЕ ВІДДІЛЕННЯ)",
                NAME_RAJ = "ЖАШКІВСЬКИЙ Р-Н",
                T_STI = 6,
                Edrpou = "39625054",
                Address = "19200, М.ЖАШКIВ, ВУЛ. СОБОРНА, 60"
            },
            new DpiDepartment
            {
                C_REG = 26,
                C_RAJ = 55,
                NAME_STI = "ДПІ У ПЕЧЕРСЬКОМУ РАЙОНІ ГУ  ДФС У М.КИЄВІ",
                NAME_RAJ = "ПЕЧЕРСЬКИЙ Р-Н М.КИЄВА",
                T_STI = 2,
                Edrpou = "39669867",
                Address = "01011, М.КИЇВ, ВУЛ. ЛЄСКОВА, 4"
            },
            new DpiDepartment
            {
                C_REG = 26,
                C_RAJ = 59,
                NAME_STI = "ДПІ У ШЕВЧЕНКІВСЬКОМУ РАЙОНІ ГУ ДФС У М.КИЄВІ",
                NAME_RAJ = "ШЕВЧЕНКІВСЬКИЙ Р-Н М.КИЄВА",
                T_STI = 2,
                Edrpou = "39561761",
                Address = "03056, М.КИЇВ, ПРОВУЛОК ПОЛIТЕХНIЧНИЙ, БУД.5А"
            }
        };

        /// <summary>
        /// Returns (0, null) once UpdateData has finished and committed, or (-1, the exception)
        /// when UpdateData throws; callers must inspect the tuple rather than catch.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");

            try
            {
                UpdateData();
            }
            catch (Exception ex)
            {
                // The transaction was never committed, so disposing it in UpdateData's using block
                // rolls back whatever had already been written.
                return new Tuple<int, Exception>(-1, ex);
            }

            // Reached only after transaction.Commit has run inside UpdateData.
            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Each call opens a new connection, with up to eight attempts; the caller owns it and must
        /// dispose it.
        /// </summary>
        private SQLiteConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Does all the work in one transaction on one connection. Only exceptions outside the
        /// per-statement try blocks reach Execute: opening the file, starting the transaction,
        /// running the lookup, reading the ID column, or committing.
        /// </summary>
        private void UpdateData()
        {
            // Disposing the connection at the end of this block closes the file, also when an
            // exception leaves early.
            using (var conn = GetUserConnection())
            {
                // With one transaction, removals and upserts take effect together on Commit, or
                // none of them do if an exception escapes before it.
                using (var transaction = conn.BeginTransaction())
                {
                    // All six commands are built once and reused for every entry; only their
                    // parameter values change between executions.
                    using (
                        SQLiteCommand cmdFind = conn.CreateCommand(),
                            cmdDelete = conn.CreateCommand(),
                            cmdUnclaim = conn.CreateCommand(),
                            cmdClaim = conn.CreateCommand(),
                            cmdInsert = conn.CreateCommand(),
                            cmdUpdate = conn.CreateCommand()
                        )
                    {
                        cmdFind.Transaction = transaction;
                        // The lookup is shared by both loops; pC_REG and pC_RAJ are reassigned for
                        // each entry before it runs. SELECT * is used because the renew loop reads
                        // both the Edrpou and ID columns.
                        cmdFind.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";

                        var pC_REG = cmdFind.CreateParameter();
                        pC_REG.ParameterName = "@C_REG";
                        // SourceColumn only matters when a DataAdapter maps columns; here every
                        // value is assigned by hand before each execution.
                        pC_REG.SourceColumn = "C_REG";
                        // Key values are bound as 32-bit integers, matching the int C_REG and
                        // C_RAJ properties of the entries.
                        pC_REG.DbType = System.Data.DbType.Int32;

                        var pC_RAJ = cmdFind.CreateParameter();
                        pC_RAJ.ParameterName = "@C_RAJ";
                        pC_RAJ.SourceColumn = "C_RAJ";
                        pC_RAJ.DbType = System.Data.DbType.Int32;

                        cmdFind.Parameters.AddRange(new[] { pC_REG, pC_RAJ });

                        cmdDelete.Transaction = transaction;
                        // Uses the same key pair as the lookup but has its own parameter objects,
                        // which the removal loop fills separately.
                        cmdDelete.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";

                        var pDeleteC_REG = cmdDelete.CreateParameter();
                        pDeleteC_REG.ParameterName = "@C_REG";
                        pDeleteC_REG.SourceColumn = "C_REG";
                        pDeleteC_REG.DbType = System.Data.DbType.Int32;

                        var pDeleteC_RAJ = cmdDelete.CreateParameter();
                        pDeleteC_RAJ.ParameterName = "@C_RAJ";
                        pDeleteC_RAJ.SourceColumn = "C_RAJ";
                        pDeleteC_RAJ.DbType = System.Data.DbType.Int32;

                        cmdDelete.Parameters.AddRange(new[] { pDeleteC_REG, pDeleteC_RAJ });

                        cmdUnclaim.Transaction = transaction;
                        // Detaches organizations from a department being removed: it clears both
                        // InspectionId and GnauEdrpou on every row whose GnauEdrpou equals that
                        // department's Edrpou, so rows tied to other departments sharing the code
                        // are cleared as well.
                        cmdUnclaim.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=@GnauEdrpou;";

                        var pUnclaimGnau = cmdUnclaim.CreateParameter();
                        pUnclaimGnau.ParameterName = "@GnauEdrpou";
                        pUnclaimGnau.SourceColumn = "GnauEdrpou";
                        pUnclaimGnau.DbType = System.Data.DbType.String;
                        pUnclaimGnau.Size = 10;

                        cmdUnclaim.Parameters.AddRange(new[] { pUnclaimGnau });

                        cmdClaim.Transaction = transaction;
                        // Relinks organizations when a kept department's Edrpou changes: rows
                        // whose InspectionId equals the department's ID get the new code in
                        // GnauEdrpou.
                        cmdClaim.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";

                        var pClaimGnau = cmdClaim.CreateParameter();
                        pClaimGnau.ParameterName = "@GnauEdrpou";
                        pClaimGnau.SourceColumn = "GnauEdrpou";
                        pClaimGnau.DbType = System.Data.DbType.String;
                        pClaimGnau.Size = 10;

                        var pClaimInsp = cmdClaim.CreateParameter();
                        pClaimInsp.ParameterName = "@InspectionId";
                        pClaimInsp.SourceColumn = "InspectionId";
                        // The department ID is read with Convert.ToInt64, so InspectionId is bound
                        // as a 64-bit integer.
                        pClaimInsp.DbType = System.Data.DbType.Int64;

                        cmdClaim.Parameters.AddRange(new[] { pClaimGnau, pClaimInsp });

                        cmdInsert.Transaction = transaction;
                        // Writes all eight fields of an entry, with C_STI taken from the computed
                        // property instead of being stored on the entry.
                        cmdInsert.CommandText = "INSERT INTO [GNAUDepartments] " +
                        // SOURCE
                        " ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) " +
                        " VALUES " +
                        // PARAMETER NAMES
                        "(@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";

                        var pInsertC_REG = cmdInsert.CreateParameter();
                        pInsertC_REG.ParameterName = "@C_REG";
                        pInsertC_REG.SourceColumn = "C_REG";
                        pInsertC_REG.DbType = System.Data.DbType.Int32;

                        var pInsertC_RAJ = cmdInsert.CreateParameter();
                        pInsertC_RAJ.ParameterName = "@C_RAJ";
                        pInsertC_RAJ.SourceColumn = "C_RAJ";
                        pInsertC_RAJ.DbType = System.Data.DbType.Int32;

                        var pInsertT_STI = cmdInsert.CreateParameter();
                        pInsertT_STI.ParameterName = "@T_STI";
                        pInsertT_STI.SourceColumn = "T_STI";
                        pInsertT_STI.DbType = System.Data.DbType.Int32;

                        // C_STI is sent as text so its leading zeros survive: key 4 and 10 is
                        // stored as "0410", not 410.
                        var pInsertC_STI = cmdInsert.CreateParameter();
                        pInsertC_STI.ParameterName = "@C_STI";
                        pInsertC_STI.SourceColumn = "C_STI";
                        pInsertC_STI.DbType = System.Data.DbType.String;
                        pInsertC_STI.Size = 10;

                        var pInsertNAME_STI = cmdInsert.CreateParameter();
                        pInsertNAME_STI.ParameterName = "@NAME_STI";
                        pInsertNAME_STI.SourceColumn = "NAME_STI";
                        pInsertNAME_STI.DbType = System.Data.DbType.String;
                        pInsertNAME_STI.Size = 250;

                        var pInsertNAME_RAJ = cmdInsert.CreateParameter();
                        pInsertNAME_RAJ.ParameterName = "@NAME_RAJ";
                        pInsertNAME_RAJ.SourceColumn = "NAME_RAJ";
                        pInsertNAME_RAJ.DbType = System.Data.DbType.String;
                        pInsertNAME_RAJ.Size = 250;

                        var pInsertEdrpou = cmdInsert.CreateParameter();
                        pInsertEdrpou.ParameterName = "@Edrpou";
                        pInsertEdrpou.SourceColumn = "Edrpou";
                        pInsertEdrpou.DbType = System.Data.DbType.String;
                        pInsertEdrpou.Size = 10;

                        var pInsertAddress = cmdInsert.CreateParameter();
                        pInsertAddress.ParameterName = "@Address";
                        pInsertAddress.SourceColumn = "Address";
                        pInsertAddress.DbType = System.Data.DbType.String;
                        pInsertAddress.Size = 250;

                        cmdInsert.Parameters.AddRange(new[]
                        {
                            pInsertC_REG,
                            pInsertC_RAJ,
                            pInsertT_STI,
                            pInsertC_STI,
                            pInsertNAME_STI,
                            pInsertNAME_RAJ,
                            pInsertEdrpou,
                            pInsertAddress
                        });

                        cmdUpdate.Transaction = transaction;
                        // Rewrites every non-key column and leaves C_REG and C_RAJ unchanged,
                        // since they locate the row.
                        cmdUpdate.CommandText =
                        "UPDATE [GNAUDepartments] SET " +
                        // SET
                        " [T_STI]=@T_STI, " +
                        " [C_STI]=@C_STI, " +
                        " [NAME_STI]=@NAME_STI, " +
                        " [NAME_RAJ]=@NAME_RAJ, " +
                        " [Edrpou]=@Edrpou, " +
                        " [Address]=@Address " +
                        // WHERE
                        "WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";

                        var pUpdateC_REG = cmdUpdate.CreateParameter();
                        pUpdateC_REG.ParameterName = "@C_REG";
                        pUpdateC_REG.SourceColumn = "C_REG";
                        pUpdateC_REG.DbType = System.Data.DbType.Int32;

                        var pUpdateC_RAJ = cmdUpdate.CreateParameter();
                        pUpdateC_RAJ.ParameterName = "@C_RAJ";
                        pUpdateC_RAJ.SourceColumn = "C_RAJ";
                        pUpdateC_RAJ.DbType = System.Data.DbType.Int32;

                        var pUpdateT_STI = cmdUpdate.CreateParameter();
                        pUpdateT_STI.ParameterName = "@T_STI";
                        pUpdateT_STI.SourceColumn = "T_STI";
                        pUpdateT_STI.DbType = System.Data.DbType.Int32;

                        var pUpdateC_STI = cmdUpdate.CreateParameter();
                        pUpdateC_STI.ParameterName = "@C_STI";
                        pUpdateC_STI.SourceColumn = "C_STI";
                        pUpdateC_STI.DbType = System.Data.DbType.String;
                        pUpdateC_STI.Size = 10;

                        var pUpdateNAME_STI = cmdUpdate.CreateParameter();
                        pUpdateNAME_STI.ParameterName = "@NAME_STI";
                        pUpdateNAME_STI.SourceColumn = "NAME_STI";
                        pUpdateNAME_STI.DbType = System.Data.DbType.String;
                        pUpdateNAME_STI.Size = 250;

                        var pUpdateNAME_RAJ = cmdUpdate.CreateParameter();
                        pUpdateNAME_RAJ.ParameterName = "@NAME_RAJ";
                        pUpdateNAME_RAJ.SourceColumn = "NAME_RAJ";
                        pUpdateNAME_RAJ.DbType = System.Data.DbType.String;
                        pUpdateNAME_RAJ.Size = 250;

                        var pUpdateEdrpou = cmdUpdate.CreateParameter();
                        pUpdateEdrpou.ParameterName = "@Edrpou";
                        pUpdateEdrpou.SourceColumn = "Edrpou";
                        pUpdateEdrpou.DbType = System.Data.DbType.String;
                        pUpdateEdrpou.Size = 10;

                        var pUpdateAddress = cmdUpdate.CreateParameter();
                        pUpdateAddress.ParameterName = "@Address";
                        pUpdateAddress.SourceColumn = "Address";
                        pUpdateAddress.DbType = System.Data.DbType.String;
                        pUpdateAddress.Size = 250;

                        cmdUpdate.Parameters.AddRange(new[]
                        {
                            pUpdateT_STI,
                            pUpdateC_STI,
                            pUpdateNAME_STI,
                            pUpdateNAME_RAJ,
                            pUpdateEdrpou,
                            pUpdateAddress,
                            pUpdateC_REG,
                            pUpdateC_RAJ
                        });

                        // Remove departments by C_REG and C_RAJ

                        foreach (var removeItem in _remove)
                        {
                            // Null entries are skipped before any lookup or write.
                            if (removeItem == null)
                            {
                                continue;
                            }

                            // These parameters are shared with the renew loop, so they must be set
                            // for each entry before ExecuteReader runs.
                            pC_REG.Value = removeItem.C_REG;
                            pC_RAJ.Value = removeItem.C_RAJ;

                            // Stays null when no row matches the key, which later skips both the
                            // unlink and the delete.
                            string codedEdrpou = null;

                            // The using block closes the reader before the unlink and delete run
                            // on the same connection.
                            using (var reader = cmdFind.ExecuteReader())
                            {
                                // If no reader comes back, the entry is skipped with no unlink or
                                // delete.
                                if (reader == null)
                                {
                                    continue;
                                }

                                // Only the first matching row is read; if several rows share the
                                // key, the delete below still removes all of them.
                                if (reader.Read())
                                {
                                    // Convert.ToString turns a NULL Edrpou (DBNull) into an empty
                                    // string, so a found row without a code ends up like a missing
                                    // row.
                                    codedEdrpou = Convert.ToString(reader["Edrpou"]);
                                }
                            }

                            // Rows with a NULL or empty Edrpou are neither unlinked nor deleted,
                            // and so are keys with no row.
                            if (!string.IsNullOrEmpty(codedEdrpou))
                            {
                                // Unlinking runs before deleting so organizations no longer carry
                                // the department's code once its row is gone; a failing unlink is
                                // ignored and the delete still runs.
                                try
                                {
                                    // Matches organizations by code, not by department ID.
                                    pUnclaimGnau.Value = codedEdrpou;
                                    cmdUnclaim.ExecuteNonQuery();
                                }
                                catch (Exception)
                                {
                                    // ignored
                                }
                                // A failed delete is ignored too, so the loop moves on and the
                                // unlink already done stays in the transaction.
                                try
                                {
                                    // The delete has its own parameter objects, so the key is
                                    // copied in again from the entry.
                                    pDeleteC_REG.Value = removeItem.C_REG;
                                    pDeleteC_RAJ.Value = removeItem.C_RAJ;

                                    cmdDelete.ExecuteNonQuery();
                                }
                                catch (Exception)
                                {
                                    // ignored
                                }
                            }
                        }

                        // Insert or update items

                        foreach (var renewItem in _renew)
                        {
                            // Null entries are skipped before any lookup or write.
                            if (renewItem == null)
                            {
                                continue;
                            }

                            // Reuses the lookup parameters set by the removal loop, overwriting
                            // them with this entry's key.
                            pC_REG.Value = renewItem.C_REG;
                            pC_RAJ.Value = renewItem.C_RAJ;

                            // Stays null only when no row matches; the default ID of 0 goes
                            // unused, because the claim runs only for a found row.
                            string codedEdrpou = null;
                            long currentInspectionId = 0;

                            using (var reader = cmdFind.ExecuteReader())
                            {
                                if (reader == null)
                                {
                                    continue;
                                }

                                // Only the first row counts; if several rows share the key, the
                                // update below still rewrites all of them.
                                if (reader.Read())
                                {
                                    // A NULL Edrpou reads as "" and not null, so an existing row
                                    // without a code still takes the update path below.
                                    codedEdrpou = Convert.ToString(reader["Edrpou"]);
                                    // The row's ID is what Organizations.InspectionId refers to; a
                                    // NULL here makes Convert.ToInt64 throw outside any try and
                                    // abort the whole run.
                                    currentInspectionId = Convert.ToInt64(reader["ID"]);
                                }
                            }

                            // A found row means update, and no row means insert; there is no
                            // delete in this loop.
                            if (codedEdrpou != null)
                            {
                                // Ordinal, case-sensitive comparison: a row whose stored code
                                // reads as "" differs from any non-empty new code, so its
                                // organizations are relinked. Equal codes skip the claim and only
                                // the update runs.
                                if (string.CompareOrdinal(renewItem.Edrpou, codedEdrpou) != 0)
                                {
                                    try
                                    {
                                        // Organizations pointing at this department's ID receive
                                        // the new code, while their InspectionId is left as it is.
                                        pClaimGnau.Value = renewItem.Edrpou;
                                        pClaimInsp.Value = currentInspectionId;
                                        cmdClaim.ExecuteNonQuery();
                                    }
                                    catch (Exception)
                                    {
                                        // ignored
                                    }
                                }

                                // The update runs whether or not the Edrpou changed, rewriting all
                                // non-key fields from the entry; a failure is ignored and the next
                                // entry follows.
                                try
                                {
                                    // C_STI is recomputed from C_REG and C_RAJ, so after the
                                    // update it agrees with the row's key.
                                    pUpdateC_STI.Value = renewItem.C_STI;
                                    pUpdateNAME_STI.Value = renewItem.NAME_STI;
                                    pUpdateC_REG.Value = renewItem.C_REG;
                                    pUpdateC_RAJ.Value = renewItem.C_RAJ;
                                    pUpdateNAME_RAJ.Value = renewItem.NAME_RAJ;
                                    pUpdateT_STI.Value = renewItem.T_STI;
                                    pUpdateEdrpou.Value = renewItem.Edrpou;
                                    pUpdateAddress.Value = renewItem.Address;

                                    cmdUpdate.ExecuteNonQuery();
                                }
                                catch (Exception)
                                {
                                    // ignored
                                }
                            }
                            else
                            {
                                // No row matched the key, so the full entry is inserted; a failing
                                // insert is ignored and the loop continues with the next entry.
                                try
                                {
                                    pInsertC_STI.Value = renewItem.C_STI;
                                    pInsertNAME_STI.Value = renewItem.NAME_STI;
                                    pInsertC_REG.Value = renewItem.C_REG;
                                    pInsertC_RAJ.Value = renewItem.C_RAJ;
                                    pInsertNAME_RAJ.Value = renewItem.NAME_RAJ;
                                    pInsertT_STI.Value = renewItem.T_STI;
                                    pInsertEdrpou.Value = renewItem.Edrpou;
                                    pInsertAddress.Value = renewItem.Address;

                                    cmdInsert.ExecuteNonQuery();
                                }
                                catch (Exception)
                                {
                                    // ignored
                                }
                            }
                        }
                    }
                    // Makes every change that succeeded permanent at once, including the effects
                    // left by ignored failures; it is reached only when no exception escaped the
                    // loops.
                    transaction.Commit();
                }
            }
        }
    }
}
