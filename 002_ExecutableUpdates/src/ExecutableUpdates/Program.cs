/*
 * Applies a fixed set of changes to the GNAUDepartments table in a user's Jet database and keeps
 * the Organizations rows that point at those departments consistent. Execute stores the path, runs
 * UpdateData and turns the outcome into a status pair. UpdateData opens one connection and one
 * transaction and prepares every command up front. It then walks _remove and afterwards _renew,
 * reusing the same parameter objects on each iteration by overwriting their values. Statement
 * errors inside the loops are caught and skipped, and the transaction is committed once at the
 * end.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace ExecutableUpdates
{
    /// <summary>
    /// Key of a GNAUDepartments row to delete; UpdateData matches rows on C_REG and C_RAJ together.
    /// </summary>
    public class RemoveItem
    {
        public int C_RAJ;       // 2 - Код Р-ну
        public int C_REG;       // 2 - Код області
    }

    /// <summary>
    /// Desired state of one GNAUDepartments row, keyed by C_REG plus C_RAJ. UpdateData writes every
    /// property into the insert or update command, and C_STI is computed rather than stored.
    /// </summary>
    public class DpiDepartment
    {
        /// <summary>
        /// Each part is zero-padded to two digits, so C_REG=4, C_RAJ=16 gives "0416" and C_RAJ=1
        /// gives "0401". A part of 100 or more would make the result longer than four characters.
        /// </summary>
        public string C_STI       // 4 - Код ДПІ (області + району)
        {
            get { return string.Format("{0:00}{1:00}", C_REG, C_RAJ); }
        }
        public string NAME_STI { get; set; }     //   - Назва ДПІ
        public int C_REG { get; set; }           // 2 - Код області
        public int C_RAJ { get; set; }           // 2 - Код району
        public string NAME_RAJ { get; set; }     //   - Назва району
        public int T_STI { get; set; }           // 1 - тип (1-м.Київ, 2-область, 5-міжрегіональна інспекція, 6-районна інспекція)
        public string Edrpou { get; set; }         // 8 - Код ЄДРПОУ
        public string Address { get; set; }      //   - Адреса
    }

    public class Program
    {
        private string _userDbPath;
        /// <summary>
        /// Failures inside UpdateData do not propagate: success returns (0, null) and any exception
        /// comes back as (-1, exc), so callers must check Item1.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            // Must be set before UpdateData runs, because GetUserConnection reads this field.
            _userDbPath = userDbPath;

            try
            {
                UpdateData();
                return new Tuple<int, Exception>(0, null);
            }
            catch (Exception exc)
            {
                return new Tuple<int, Exception>(-1, exc);
            }
        }

        /// <summary>
        /// Goes through ConnectionHelper.Open, so a missing file throws FileNotFoundException and a
        /// failing open is retried before the error surfaces. The caller owns and disposes the
        /// returned connection.
        /// </summary>
        private OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Departments whose rows are deleted and whose linked organizations are detached; with no
        /// entries the first loop in UpdateData does nothing.
        /// </summary>
        readonly RemoveItem[] _remove = new RemoveItem[]
        {
        };

        /// <summary>
        /// Departments to upsert: an existing row with the same C_REG and C_RAJ is updated,
        /// otherwise a row is inserted. All entries here carry one Edrpou, so several department
        /// rows end up sharing that code.
        /// </summary>
        readonly DpiDepartment[] _renew = new DpiDepartment[]
        {
            new DpiDepartment()
            {
                C_REG = 4, C_RAJ = 1,
                NAME_STI = "КАМ'ЯНСЬКА ОДПІ (ВІЛЬНОГІРСЬКЕ ВІДДІЛЕННЯ)",
                NAME_RAJ = "М.ВІЛЬНОГІРСЬК",
                T_STI = 6,
                Edrpou = "39522811",
                Address = "51700, М.ВIЛЬНОГIРСЬК, Б-Р МИРУ, 15",
            },

            new DpiDepartment()
            {
                C_REG = 4, C_RAJ = 3,
                NAME_STI = "КАМ'ЯНСЬКА ОДПІ ГУ ДФС У ДНІПРОПЕТРОВСЬКІЙ ОБЛ.",
                NAME_RAJ = "М.КАМ'ЯНСЬКЕ",
                T_STI = 6,
                Edrpou = "39522811",
                Address = "51931, М.КАМ'ЯНСЬКЕ ВУЛ. МЕДИЧНА, 9",
            },

            new DpiDepartment()
            {
                C_REG = 4, C_RAJ = 4,
                NAME_STI = "КАМ'ЯНСЬКА ОДПІ (ЖОВТОВОДСЬКЕ ВІДДІЛЕННЯ)",
                NAME_RAJ = "М.ЖОВТІ ВОДИ",
                T_STI = 6,
                Edrpou = "39522811",
                Address = "52200, М.ЖОВТI ВОДИ, ВУЛ. ПЕРШОТРАВНЕВА, 24А",
            },

            new DpiDepartment()
            {
                C_REG = 4, C_RAJ = 16,
                NAME_STI = "КАМ'ЯНСЬКА ОДПІ (ВЕРХНЬОДНІПРОВСЬКЕ ВІДДІЛЕННЯ)",
                NAME_RAJ = "ВЕРХНЬОДНІПРОВСЬКИЙ Р-Н",
                T_STI = 6,
                Edrpou = "39522811",
                Address = "51600, М.ВЕРХНЬОДНIПРОВСЬК, ПЛ. ОЛЕКСАНДРА ПОЛЯ, 2",
            },

            new DpiDepartment()
            {
                C_REG = 4, C_RAJ = 19,
                NAME_STI = "КАМ'ЯНСЬКА ОДПІ (КРИНИЧАНСЬКЕ ВІДДІЛЕННЯ)",
                NAME_RAJ = "КРИНИЧАНСЬКИЙ Р-Н",
                T_STI = 6,
                Edrpou = "39522811",
                Address = "52300, СМТ.КРИНИЧКИ, ВУЛ. НАГIРНА, 2",
            },

            new DpiDepartment()
            {
                C_REG = 4, C_RAJ = 26,
                NAME_STI = "КАМ'ЯНСЬКА ОДПІ (ПЕТРИКІВСЬКЕ ВІДДІЛЕННЯ)",
                NAME_RAJ = "ПЕТРИКІВСЬКИЙ РАЙОН/СМТ ПЕТРИКІВКА",
                T_STI = 6,
                Edrpou = "39522811",
                Address = "51800, СМТ.ПЕТРИКIВКА, ВУЛ. ПЕТРА КАЛНИШЕВСЬКОГО, 38",
            },

            new DpiDepartment()
            {
                C_REG = 4, C_RAJ = 28,
                NAME_STI = "КАМ'ЯНСЬКА ОДПІ (П'ЯТИХАТСЬКЕ ВІДДІЛЕННЯ)",
                NAME_RAJ = "П'ЯТИХАТСЬКИЙ Р-Н",
                T_STI = 6,
                Edrpou = "39522811",
                Address = "52100, М.П'ЯТИХАТКИ, ВУЛ. ШЕВЧЕНКА, 116",
            },

            new DpiDepartment()
            {
                C_REG = 4, C_RAJ = 33,
                NAME_STI = "КАМ'ЯНСЬКА ОДПІ (ЦАРИЧАНСЬКЕ ВІДДІЛЕННЯ)",
                NAME_RAJ = "ЦАРИЧАНСЬКИЙ РАЙОН/СМТ ЦАРИЧАНКА",
                T_STI = 6,
                Edrpou = "39522811",
                Address = "51000, СМТ.ЦАРИЧАНКА, ВУЛ. 14-Ї ГВ.ДИВIЗIЇ, 8",
            },
        };

        /// <summary>
        /// All the disposables share one connection, and the using blocks dispose them in reverse
        /// order: commands first, then the transaction, then the connection. An exception before
        /// Commit therefore leaves the work uncommitted.
        /// </summary>
        private void UpdateData()
        {
            using (var conn = GetUserConnection())
            using (var tran = conn.BeginTransaction())
            using (var cmdSelectOrg = conn.CreateCommand())
            using (var cmdDeleteOrgLink = conn.CreateCommand())
            using (var cmdUpdateOrgLink = conn.CreateCommand())
            using (var cmdUpdateOrgLink2 = conn.CreateCommand())
            using (var cmdInsertDep = conn.CreateCommand())
            using (var cmdUpdateDep = conn.CreateCommand())
            {
                // Every command is bound to tran, because OleDbCommand refuses to execute on a
                // connection with a pending transaction unless its Transaction is set.
                cmdSelectOrg.Transaction = tran;
                cmdSelectOrg.CommandText =
                    @"SELECT * FROM [GNAUDepartments] WHERE [C_REG]=? AND [C_RAJ]=?;";
                // OLE DB binds ? placeholders by position, not by name, so parameters must be
                // added in the order the placeholders appear; the names only label them.
                var pselectOrgC_REG = cmdSelectOrg.CreateParameter();
                pselectOrgC_REG.ParameterName = "C_REG";
                pselectOrgC_REG.SourceColumn = "C_REG";
                pselectOrgC_REG.DbType = DbType.Int32;
                var pselectOrgC_RAJ = cmdSelectOrg.CreateParameter();
                pselectOrgC_RAJ.ParameterName = "C_RAJ";
                pselectOrgC_RAJ.SourceColumn = "C_RAJ";
                pselectOrgC_RAJ.DbType = DbType.Int32;
                cmdSelectOrg.Parameters.AddRange(new OleDbParameter[]
                {
                    pselectOrgC_REG,
                    pselectOrgC_RAJ,
                });

                cmdDeleteOrgLink.Transaction = tran;
                cmdDeleteOrgLink.CommandText =
                    @"DELETE FROM [GNAUDepartments] WHERE [C_REG]=? AND [C_RAJ]=?;";
                var pDeleteC_REG = cmdDeleteOrgLink.CreateParameter();
                pDeleteC_REG.ParameterName = "C_REG";
                pDeleteC_REG.SourceColumn = "C_REG";
                pDeleteC_REG.DbType = DbType.Int32;
                var pDeleteC_RAJ = cmdDeleteOrgLink.CreateParameter();
                pDeleteC_RAJ.ParameterName = "C_RAJ";
                pDeleteC_RAJ.SourceColumn = "C_RAJ";
                pDeleteC_RAJ.DbType = DbType.Int32;
                cmdDeleteOrgLink.Parameters.AddRange(new OleDbParameter[]
                {
                    pDeleteC_REG,
                    pDeleteC_RAJ,
                });

                // Detaches organizations by clearing both link columns on every row carrying the
                // given Edrpou. Because the match is on the code alone, this also affects
                // organizations linked to other departments that share it.
                cmdUpdateOrgLink.Transaction = tran;
                cmdUpdateOrgLink.CommandText =
                    @"UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=?;";
                var pGnauEdrpou = cmdUpdateOrgLink.CreateParameter();
                pGnauEdrpou.ParameterName = "GnauEdrpou";
                pGnauEdrpou.SourceColumn = "GnauEdrpou";
                pGnauEdrpou.DbType = DbType.String;
                pGnauEdrpou.Size = 10;
                cmdUpdateOrgLink.Parameters.AddRange(new OleDbParameter[]
                {
                    pGnauEdrpou,
                });

                // Repoints organizations linked by InspectionId to a new Edrpou; the Int64 type
                // matches the ID read with Convert.ToInt64 further down.
                cmdUpdateOrgLink2.Transaction = tran;
                cmdUpdateOrgLink2.CommandText =
                    @"UPDATE [Organizations] SET [GnauEdrpou]=? WHERE [InspectionId]=?;";
                var pGnauEdrpou2 = cmdUpdateOrgLink2.CreateParameter();
                pGnauEdrpou2.ParameterName = "GnauEdrpou";
                pGnauEdrpou2.SourceColumn = "GnauEdrpou";
                pGnauEdrpou2.DbType = DbType.String;
                pGnauEdrpou2.Size = 10;
                var pInspectionId = cmdUpdateOrgLink2.CreateParameter();
                pInspectionId.ParameterName = "InspectionId";
                pInspectionId.SourceColumn = "InspectionId";
                pInspectionId.DbType = DbType.Int64;
                cmdUpdateOrgLink2.Parameters.AddRange(new OleDbParameter[]
                {
                    pGnauEdrpou2,
                    pInspectionId,
                });
                
                // The column order in the INSERT list matches the order in which parameters are
                // added below.
                cmdInsertDep.Transaction = tran;
                cmdInsertDep.CommandText =
                    @"INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (?,?,?,?,?,?,?,?);";
                var pC_REG = cmdInsertDep.CreateParameter();
                pC_REG.ParameterName = "C_REG";
                pC_REG.SourceColumn = "C_REG";
                pC_REG.DbType = DbType.Int32;
                var pC_RAJ = cmdInsertDep.CreateParameter();
                pC_RAJ.ParameterName = "C_RAJ";
                pC_RAJ.SourceColumn = "C_RAJ";
                pC_RAJ.DbType = DbType.Int32;
                var pT_STI = cmdInsertDep.CreateParameter();
                pT_STI.ParameterName = "T_STI";
                pT_STI.SourceColumn = "T_STI";
                pT_STI.DbType = DbType.Int32;
                var pC_STI = cmdInsertDep.CreateParameter();
                pC_STI.ParameterName = "C_STI";
                pC_STI.SourceColumn = "C_STI";
                pC_STI.DbType = DbType.String;
                pC_STI.Size = 10;
                var pNAME_STI = cmdInsertDep.CreateParameter();
                pNAME_STI.ParameterName = "NAME_STI";
                pNAME_STI.SourceColumn = "NAME_STI";
                pNAME_STI.DbType = DbType.String;
                pNAME_STI.Size = 250;
                var pNAME_RAJ = cmdInsertDep.CreateParameter();
                pNAME_RAJ.ParameterName = "NAME_RAJ";
                pNAME_RAJ.SourceColumn = "NAME_RAJ";
                pNAME_RAJ.DbType = DbType.String;
                pNAME_RAJ.Size = 250;
                var pEdrpou = cmdInsertDep.CreateParameter();
                pEdrpou.ParameterName = "Edrpou";
                pEdrpou.SourceColumn = "Edrpou";
                pEdrpou.DbType = DbType.String;
                pEdrpou.Size = 10;
                var pAddress = cmdInsertDep.CreateParameter();
                pAddress.ParameterName = "Address";
                pAddress.SourceColumn = "Address";
                pAddress.DbType = DbType.String;
                pAddress.Size = 250;
                cmdInsertDep.Parameters.AddRange(new OleDbParameter[]
                {
                    pC_REG,
                    pC_RAJ,
                    pT_STI,
                    pC_STI,
                    pNAME_STI,
                    pNAME_RAJ,
                    pEdrpou,
                    pAddress,
                });

                cmdUpdateDep.Transaction = tran;
                cmdUpdateDep.CommandText =
                    @"UPDATE [GNAUDepartments] SET [T_STI]=?, [C_STI]=?, [NAME_STI]=?, [NAME_RAJ]=?, [Edrpou]=?, [Address]=? WHERE [C_REG]=? AND [C_RAJ]=?;";
                var p2C_REG = cmdUpdateDep.CreateParameter();
                p2C_REG.ParameterName = "C_REG";
                p2C_REG.SourceColumn = "C_REG";
                p2C_REG.DbType = DbType.Int32;
                var p2C_RAJ = cmdUpdateDep.CreateParameter();
                p2C_RAJ.ParameterName = "C_RAJ";
                p2C_RAJ.SourceColumn = "C_RAJ";
                p2C_RAJ.DbType = DbType.Int32;
                var p2T_STI = cmdUpdateDep.CreateParameter();
                p2T_STI.ParameterName = "T_STI";
                p2T_STI.SourceColumn = "T_STI";
                p2T_STI.DbType = DbType.Int32;
                var p2C_STI = cmdUpdateDep.CreateParameter();
                p2C_STI.ParameterName = "C_STI";
                p2C_STI.SourceColumn = "C_STI";
                p2C_STI.DbType = DbType.String;
                p2C_STI.Size = 10;
                var p2NAME_STI = cmdUpdateDep.CreateParameter();
                p2NAME_STI.ParameterName = "NAME_STI";
                p2NAME_STI.SourceColumn = "NAME_STI";
                p2NAME_STI.DbType = DbType.String;
                p2NAME_STI.Size = 250;
                var p2NAME_RAJ = cmdUpdateDep.CreateParameter();
                p2NAME_RAJ.ParameterName = "NAME_RAJ";
                p2NAME_RAJ.SourceColumn = "NAME_RAJ";
                p2NAME_RAJ.DbType = DbType.String;
                p2NAME_RAJ.Size = 250;
                var p2Edrpou = cmdUpdateDep.CreateParameter();
                p2Edrpou.ParameterName = "Edrpou";
                p2Edrpou.SourceColumn = "Edrpou";
                p2Edrpou.DbType = DbType.String;
                p2Edrpou.Size = 10;
                var p2Address = cmdUpdateDep.CreateParameter();
                p2Address.ParameterName = "Address";
                p2Address.SourceColumn = "Address";
                p2Address.DbType = DbType.String;
                p2Address.Size = 250;
                // The order is T_STI, C_STI, NAME_STI, NAME_RAJ, Edrpou, Address, then C_REG and
                // C_RAJ, mirroring SET before WHERE. Reordering this list would write values into
                // the wrong columns without any error.
                cmdUpdateDep.Parameters.AddRange(new OleDbParameter[]
                {
                    p2T_STI,
                    p2C_STI,
                    p2NAME_STI,
                    p2NAME_RAJ,
                    p2Edrpou,
                    p2Address,
                    p2C_REG,
                    p2C_RAJ,
                });

                // For each key, the existing row's Edrpou decides whether anything happens. If
                // there is no row, or its Edrpou is empty or DBNull, the item is skipped, because
                // Convert.ToString turns DBNull into an empty string.
                foreach (var rit in _remove)
                {
                    if (rit == null) continue;

                    pselectOrgC_REG.Value = rit.C_REG;
                    pselectOrgC_RAJ.Value = rit.C_RAJ;

                    string oldEdrpou = null;
                    // Only the first matching row is read, and the using block closes the reader
                    // before the next commands run on the same connection.
                    using (var reader = cmdSelectOrg.ExecuteReader())
                    {
                        if (reader == null) continue;
                        if (reader.Read())
                        {
                            oldEdrpou = Convert.ToString(reader["Edrpou"]);
                        }
                    }

                    if (!string.IsNullOrEmpty(oldEdrpou))
                    {
                        try
                        {
                            // Links are cleared before the row is deleted, so if both statements
                            // succeed, no organization keeps the Edrpou of a removed department.
                            pGnauEdrpou.Value = oldEdrpou;
                            cmdUpdateOrgLink.ExecuteNonQuery();
                        }
                        catch (Exception )
                        {
                            /* nothing */
                        }

                        // Each statement has its own catch, so a failure in one still lets the
                        // other run and the loop continue; the failure itself is not reported.
                        try
                        {
                            pDeleteC_REG.Value = rit.C_REG;
                            pDeleteC_RAJ.Value = rit.C_RAJ;
                            cmdDeleteOrgLink.ExecuteNonQuery();
                        }
                        catch (Exception )
                        {
                            /* nothing */
                        }
                    }
                }

                // Upsert pass over _renew. It runs after the removals, so a key listed in both
                // arrays is deleted first and then inserted again here.
                foreach (var rit in _renew)
                {
                    if (rit == null) continue;

                    pselectOrgC_REG.Value = rit.C_REG;
                    pselectOrgC_RAJ.Value = rit.C_RAJ;

                    string oldEdrpou = null;
                    // Stays 0 when no row is found, and it is only used when a row was read.
                    long oldId = 0;
                    using (var reader = cmdSelectOrg.ExecuteReader())
                    {
                        if (reader == null) continue;
                        if (reader.Read())
                        {
                            oldEdrpou = Convert.ToString(reader["Edrpou"]);
                            oldId = Convert.ToInt64(reader["ID"]);
                        }
                    }

                    // oldEdrpou is null only when no row matched. A found row with a DBNull Edrpou
                    // yields an empty string and still takes the update branch.
                    if (oldEdrpou != null)
                    {
                        // The comparison is ordinal. When the stored code differs, including when
                        // it was empty, organizations whose InspectionId equals the row's ID get
                        // the new code before the row itself is updated.
                        if (string.CompareOrdinal(rit.Edrpou, oldEdrpou) != 0)
                        {
                            try
                            {
                                pGnauEdrpou2.Value = rit.Edrpou;
                                pInspectionId.Value = oldId;
                                cmdUpdateOrgLink2.ExecuteNonQuery();
                            }
                            catch (Exception )
                            {
                                /* nothing */
                            }
                        }

                        try
                        {
                            // Values are assigned by name here, but they are sent in the
                            // positional order fixed by AddRange above.
                            p2C_STI.Value = rit.C_STI;
                            p2NAME_STI.Value = rit.NAME_STI;

                            p2C_REG.Value = rit.C_REG;
                            p2C_RAJ.Value = rit.C_RAJ;
                            p2NAME_RAJ.Value = rit.NAME_RAJ;
                            p2T_STI.Value = rit.T_STI;
                            p2Edrpou.Value = rit.Edrpou;
                            p2Address.Value = rit.Address;
                            cmdUpdateDep.ExecuteNonQuery();
                        }
                        catch (Exception )
                        {
                            /* nothing */
                        }
                    }
                    else
                    {
                        // Insert branch for keys with no existing row. The new row's ID is never
                        // read, so no organizations are relinked in this branch.
                        try
                        {
                            pC_STI.Value = rit.C_STI;
                            pNAME_STI.Value = rit.NAME_STI;

                            pC_REG.Value = rit.C_REG;
                            pC_RAJ.Value = rit.C_RAJ;
                            pNAME_RAJ.Value = rit.NAME_RAJ;
                            pT_STI.Value = rit.T_STI;
                            pEdrpou.Value = rit.Edrpou;
                            pAddress.Value = rit.Address;
                            cmdInsertDep.ExecuteNonQuery();
                        }
                        catch (Exception )
                        {
                            /* nothing */
                        }
                    }
                }

                // Commit runs even when individual statements failed and were skipped, so every
                // change that did succeed becomes permanent together.
                tran.Commit();
            }
        }
    }
}
