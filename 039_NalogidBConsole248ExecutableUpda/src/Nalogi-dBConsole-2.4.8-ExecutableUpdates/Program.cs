/*
 * Applies a fixed set of edits to the GNAUDepartments table and keeps the Organizations rows that
 * point at those departments in step. Execute aims at a file named "user" next to the given path
 * and stores that path in _userDbPath, which GetUserConnection reads, so Execute must run first.
 * UpdateData opens one transaction and prepares parameterized commands once. It then deletes every
 * pair in _remove after detaching its organizations, and updates or inserts every entry in _renew,
 * committing at the end. Errors from single write statements are swallowed; other exceptions roll
 * the work back and come out of Execute as a -1 result with the exception.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    /// <summary>
    /// Key of one GNAUDepartments row to delete; a row matches only when both C_REG and C_RAJ are
    /// equal.
    /// </summary>
    public class RemoveItem
    {
        public int C_RAJ;
        public int C_REG;
    }

    /// <summary>
    /// Full column set of one GNAUDepartments row to write; C_REG and C_RAJ pick the row, and the
    /// other properties fill its columns.
    /// </summary>
    public class DpiDepartment
    {
        /// <summary>
        /// Two-digit zero-padded C_REG followed by C_RAJ: C_REG 21 with C_RAJ 22 gives "2122", and
        /// 3 with 5 gives "0305"; values above 99 add digits instead of being cut.
        /// </summary>
        public string C_STI => string.Format("{0:00}{1:00}", C_REG, C_RAJ);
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
        /// Pairs removed by UpdateData, each handled on its own, so their order does not change the
        /// result; a pair with no matching row is skipped.
        /// </summary>
        private readonly RemoveItem[] _remove = new[]
        {
            new RemoveItem
            {
                C_REG = 28,
                C_RAJ = 0
            },
            new RemoveItem
            {
                C_REG = 28,
                C_RAJ = 1
            },
            new RemoveItem
            {
                C_REG = 28,
                C_RAJ = 2
            },
            new RemoveItem
            {
                C_REG = 28,
                C_RAJ = 3
            },
            new RemoveItem
            {
                C_REG = 28,
                C_RAJ = 4
            },
            new RemoveItem
            {
                C_REG = 28,
                C_RAJ = 11
            },
            new RemoveItem
            {
                C_REG = 28,
                C_RAJ = 6
            },
            new RemoveItem
            {
                C_REG = 28,
                C_RAJ = 7
            },
            new RemoveItem
            {
                C_REG = 28,
                C_RAJ = 8
            },
            new RemoveItem
            {
                C_REG = 28,
                C_RAJ = 9
            },
            new RemoveItem
            {
                C_REG = 28,
                C_RAJ = 10
            },
            new RemoveItem
            {
                C_REG = 28,
                C_RAJ = 5
            },
            new RemoveItem
            {
                C_REG = 28,
                C_RAJ = 70
            },
            new RemoveItem
            {
                C_REG = 93,
                C_RAJ = 93
            },
            new RemoveItem
            {
                C_REG = 94,
                C_RAJ = 94
            },
            new RemoveItem
            {
                C_REG = 30,
                C_RAJ = 70
            },
            new RemoveItem
            {
                C_REG = 91,
                C_RAJ = 91
            }
        };

        /// <summary>
        /// Entries written by UpdateData: a row with the same C_REG and C_RAJ is overwritten,
        /// otherwise a new row is inserted.
        /// </summary>
        private readonly DpiDepartment[] _renew = new[]
        {
            new DpiDepartment
            {
                C_REG = 21,
                C_RAJ = 22,
                NAME_STI = "ГУ ДФС У ХЕРСОНСЬКІЙ ОБЛ.,АР КРИМ ТА М.СЕВАСТОПОЛІ",
                NAME_RAJ = "ХЕРСОНСЬКА ОБЛАСТЬ",
                T_STI = 1,
                Edrpou = "39394259",
                Address = @"73026, М.ХЕРСОН, ПРОСП. УШАКОВА, 75"
            }
        };

        /// <summary>
        /// Path of the database file to edit, set by Execute before UpdateData runs.
        /// </summary>
        private string _userDbPath;

        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = Path.Combine(
                Path.GetDirectoryName(userDbPath),
                @"user");

            // Any exception from UpdateData, including FileNotFoundException when the "user" file
            // is absent, is returned as (-1, exception); success returns (0, null).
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

        private SQLiteConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        private void UpdateData()
        {
            // Every command joins the transaction t. If an exception leaves this block before
            // Commit, disposing t rolls back all the changes made so far.
            using (var c = GetUserConnection())
            using (var t = c.BeginTransaction())
            using (var cmdSelect = c.CreateCommand())
            using (var cmdRemove = c.CreateCommand())
            using (var cmdRemoveInspectionId = c.CreateCommand())
            using (var cmdReinitInspectionId = c.CreateCommand())
            using (var cmdAdd = c.CreateCommand())
            using (var cmdRenew = c.CreateCommand())
            {
                cmdSelect.Transaction = t;
                // Shared lookup for both loops; its two parameter values are set before each use,
                // and the reader is closed before any write command runs.
                cmdSelect.CommandText = @"SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                var pSelect_C_REG = cmdSelect.CreateParameter();
                pSelect_C_REG.ParameterName = "@C_REG";
                pSelect_C_REG.SourceColumn = "C_REG";
                pSelect_C_REG.DbType = System.Data.DbType.Int32;
                var pSelect_C_RAJ = cmdSelect.CreateParameter();
                pSelect_C_RAJ.ParameterName = "@C_RAJ";
                pSelect_C_RAJ.SourceColumn = "C_RAJ";
                pSelect_C_RAJ.DbType = System.Data.DbType.Int32;
                cmdSelect.Parameters.AddRange(new[] {pSelect_C_REG, pSelect_C_RAJ});

                cmdRemove.Transaction = t;
                cmdRemove.CommandText = @"DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                var pRemove_C_REG = cmdRemove.CreateParameter();
                pRemove_C_REG.ParameterName = "@C_REG";
                pRemove_C_REG.SourceColumn = "C_REG";
                pRemove_C_REG.DbType = System.Data.DbType.Int32;
                var pRemove_C_RAJ = cmdRemove.CreateParameter();
                pRemove_C_RAJ.ParameterName = "@C_RAJ";
                pRemove_C_RAJ.SourceColumn = "C_RAJ";
                pRemove_C_RAJ.DbType = System.Data.DbType.Int32;
                cmdRemove.Parameters.AddRange(new[] {pRemove_C_REG, pRemove_C_RAJ});

                cmdRemoveInspectionId.Transaction = t;
                // Detaches organizations from a department about to be deleted by clearing both
                // link columns on every Organizations row whose GnauEdrpou equals that
                // department's Edrpou.
                cmdRemoveInspectionId.CommandText = @"UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=@GnauEdrpou;";
                var param_Edrpou = cmdRemoveInspectionId.CreateParameter();
                param_Edrpou.ParameterName = "@GnauEdrpou";
                param_Edrpou.SourceColumn = "GnauEdrpou";
                param_Edrpou.DbType = System.Data.DbType.String;
                param_Edrpou.Size = 10;
                cmdRemoveInspectionId.Parameters.AddRange(new[] {param_Edrpou});

                cmdReinitInspectionId.Transaction = t;
                // Rewrites the stored Edrpou on the organizations linked to a department by its
                // ID, used when that department's Edrpou changes.
                cmdReinitInspectionId.CommandText = @"UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";
                var param_Edrpou_2 = cmdReinitInspectionId.CreateParameter();
                param_Edrpou_2.ParameterName = "@GnauEdrpou";
                param_Edrpou_2.SourceColumn = "GnauEdrpou";
                param_Edrpou_2.DbType = System.Data.DbType.String;
                param_Edrpou_2.Size = 10;
                var param_InspectionId = cmdReinitInspectionId.CreateParameter();
                param_InspectionId.ParameterName = "@InspectionId";
                param_InspectionId.SourceColumn = "InspectionId";
                param_InspectionId.DbType = System.Data.DbType.Int64;
                cmdReinitInspectionId.Parameters.AddRange(new[] { param_Edrpou_2, param_InspectionId });

                cmdAdd.Transaction = t;
                // Insert used by the _renew loop when no row has the entry's C_REG and C_RAJ.
                cmdAdd.CommandText = @"INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";
                var pAdd_C_REG = cmdAdd.CreateParameter();
                pAdd_C_REG.ParameterName = "@C_REG";
                pAdd_C_REG.SourceColumn = "C_REG";
                pAdd_C_REG.DbType = System.Data.DbType.Int32;
                var pAdd_C_RAJ = cmdAdd.CreateParameter();
                pAdd_C_RAJ.ParameterName = "@C_RAJ";
                pAdd_C_RAJ.SourceColumn = "C_RAJ";
                pAdd_C_RAJ.DbType = System.Data.DbType.Int32;
                var pAdd_T_STI = cmdAdd.CreateParameter();
                pAdd_T_STI.ParameterName = "@T_STI";
                pAdd_T_STI.SourceColumn = "T_STI";
                pAdd_T_STI.DbType = System.Data.DbType.Int32;
                var pAdd_C_STI = cmdAdd.CreateParameter();
                pAdd_C_STI.ParameterName = "@C_STI";
                pAdd_C_STI.SourceColumn = "C_STI";
                pAdd_C_STI.DbType = System.Data.DbType.String;
                pAdd_C_STI.Size = 10;
                var pAdd_NAME_STI = cmdAdd.CreateParameter();
                pAdd_NAME_STI.ParameterName = "@NAME_STI";
                pAdd_NAME_STI.SourceColumn = "NAME_STI";
                pAdd_NAME_STI.DbType = System.Data.DbType.String;
                pAdd_NAME_STI.Size = 250;
                var pAdd_NAME_RAJ = cmdAdd.CreateParameter();
                pAdd_NAME_RAJ.ParameterName = "@NAME_RAJ";
                pAdd_NAME_RAJ.SourceColumn = "NAME_RAJ";
                pAdd_NAME_RAJ.DbType = System.Data.DbType.String;
                pAdd_NAME_RAJ.Size = 250;
                var pAdd_Edrpou = cmdAdd.CreateParameter();
                pAdd_Edrpou.ParameterName = "@Edrpou";
                pAdd_Edrpou.SourceColumn = "Edrpou";
                pAdd_Edrpou.DbType = System.Data.DbType.String;
                pAdd_Edrpou.Size = 10;
                var pAdd_Address = cmdAdd.CreateParameter();
                pAdd_Address.ParameterName = "@Address";
                pAdd_Address.SourceColumn = "Address";
                pAdd_Address.DbType = System.Data.DbType.String;
                pAdd_Address.Size = 250;
                cmdAdd.Parameters.AddRange(
                    new[] {pAdd_C_REG, pAdd_C_RAJ, pAdd_T_STI, pAdd_C_STI, pAdd_NAME_STI, pAdd_NAME_RAJ, pAdd_Edrpou, pAdd_Address});

                cmdRenew.Transaction = t;
                // Overwrites every non-key column of the row picked by C_REG and C_RAJ.
                cmdRenew.CommandText = @"UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                var pRenew_C_REG = cmdRenew.CreateParameter();
                pRenew_C_REG.ParameterName = "@C_REG";
                pRenew_C_REG.SourceColumn = "C_REG";
                pRenew_C_REG.DbType = System.Data.DbType.Int32;
                var pRenew_C_RAJ = cmdRenew.CreateParameter();
                pRenew_C_RAJ.ParameterName = "@C_RAJ";
                pRenew_C_RAJ.SourceColumn = "C_RAJ";
                pRenew_C_RAJ.DbType = System.Data.DbType.Int32;
                var pRenew_T_STI = cmdRenew.CreateParameter();
                pRenew_T_STI.ParameterName = "@T_STI";
                pRenew_T_STI.SourceColumn = "T_STI";
                pRenew_T_STI.DbType = System.Data.DbType.Int32;
                var pRenew_C_STI = cmdRenew.CreateParameter();
                pRenew_C_STI.ParameterName = "@C_STI";
                pRenew_C_STI.SourceColumn = "C_STI";
                pRenew_C_STI.DbType = System.Data.DbType.String;
                pRenew_C_STI.Size = 10;
                var pRenew_NAME_STI = cmdRenew.CreateParameter();
                pRenew_NAME_STI.ParameterName = "@NAME_STI";
                pRenew_NAME_STI.SourceColumn = "NAME_STI";
                pRenew_NAME_STI.DbType = System.Data.DbType.String;
                pRenew_NAME_STI.Size = 250;
                var pRenew_NAME_RAJ = cmdRenew.CreateParameter();
                pRenew_NAME_RAJ.ParameterName = "@NAME_RAJ";
                pRenew_NAME_RAJ.SourceColumn = "NAME_RAJ";
                pRenew_NAME_RAJ.DbType = System.Data.DbType.String;
                pRenew_NAME_RAJ.Size = 250;
                var pRenew_Edrpou = cmdRenew.CreateParameter();
                pRenew_Edrpou.ParameterName = "@Edrpou";
                pRenew_Edrpou.SourceColumn = "Edrpou";
                pRenew_Edrpou.DbType = System.Data.DbType.String;
                pRenew_Edrpou.Size = 10;
                var pRenew_Address = cmdRenew.CreateParameter();
                pRenew_Address.ParameterName = "@Address";
                pRenew_Address.SourceColumn = "Address";
                pRenew_Address.DbType = System.Data.DbType.String;
                pRenew_Address.Size = 250;
                cmdRenew.Parameters.AddRange(
                    new[] { pRenew_T_STI, pRenew_C_STI, pRenew_NAME_STI, pRenew_NAME_RAJ, pRenew_Edrpou, pRenew_Address, pRenew_C_REG, pRenew_C_RAJ });

                foreach (var item in _remove)
                {
                    if (item == null)
                        continue;

                    pSelect_C_REG.Value = item.C_REG;
                    pSelect_C_RAJ.Value = item.C_RAJ;
                    string edrpou = null;
                    // Only the first matching row is read; if several rows share the pair, the
                    // DELETE below still removes all of them.
                    using (var r = cmdSelect.ExecuteReader())
                    {
                        if (r == null)
                            continue;

                        if (r.Read())
                        {
                            // A NULL Edrpou converts to an empty string, not null.
                            edrpou = Convert.ToString(r["Edrpou"]);
                        }
                    }

                    // With no row, or an empty or NULL Edrpou, the whole entry is skipped, so such
                    // a row is neither detached nor deleted.
                    if (string.IsNullOrEmpty(edrpou))
                        continue;

                    try
                    {
                        param_Edrpou.Value = edrpou;
                        cmdRemoveInspectionId.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                    }

                    // The delete runs even when the detach above failed, because that failure is
                    // swallowed; either failure leaves the loop to go on to the next pair.
                    try
                    {
                        pRemove_C_REG.Value = item.C_REG;
                        pRemove_C_RAJ.Value = item.C_RAJ;
                        cmdRemove.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                    }
                }

                foreach (var item in _renew)
                {
                    if (item == null)
                        continue;

                    pSelect_C_REG.Value = item.C_REG;
                    pSelect_C_RAJ.Value = item.C_RAJ;
                    string edrpou = null;
                    // edrpou stays null only when no row matches; an existing row with a NULL
                    // Edrpou yields "" and counts as found.
                    long inspectionId = 0;
                    using (var r = cmdSelect.ExecuteReader())
                    {
                        if (r == null)
                            continue;

                        if (r.Read())
                        {
                            edrpou = Convert.ToString(r["Edrpou"]);
                            // A NULL ID makes this conversion throw outside any try, which aborts
                            // UpdateData, rolls back the transaction and gives Execute's -1
                            // result.
                            inspectionId = Convert.ToInt64(r["ID"]);
                        }
                    }

                    if (edrpou != null)
                    {
                        // Exact ordinal match; for example, a stored "" against "39394259"
                        // differs, so the organizations with this row's ID get the new Edrpou
                        // before the row is rewritten.
                        if (string.CompareOrdinal(item.Edrpou, edrpou) != 0)
                        {
                            try
                            {
                                param_Edrpou_2.Value = item.Edrpou;
                                param_InspectionId.Value = inspectionId;
                                cmdReinitInspectionId.ExecuteNonQuery();
                            }
                            catch (Exception ex)
                            {
                            }
                        }

                        // C_STI is taken from the computed property, so the stored code always
                        // follows C_REG and C_RAJ, for example "2122".
                        try
                        {
                            pRenew_C_STI.Value = item.C_STI;
                            pRenew_NAME_STI.Value = item.NAME_STI;
                            pRenew_C_REG.Value = item.C_REG;
                            pRenew_C_RAJ.Value = item.C_RAJ;
                            pRenew_NAME_RAJ.Value = item.NAME_RAJ;
                            pRenew_T_STI.Value = item.T_STI;
                            pRenew_Edrpou.Value = item.Edrpou;
                            pRenew_Address.Value = item.Address;
                            cmdRenew.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                        }

                        // A found row has now been updated, so the insert below is skipped.
                        continue;
                    }

                    // Reached only when no row matched the pair.
                    try
                    {
                        pAdd_C_STI.Value = item.C_STI;
                        pAdd_NAME_STI.Value = item.NAME_STI;
                        pAdd_C_REG.Value = item.C_REG;
                        pAdd_C_RAJ.Value = item.C_RAJ;
                        pAdd_NAME_RAJ.Value = item.NAME_RAJ;
                        pAdd_T_STI.Value = item.T_STI;
                        pAdd_Edrpou.Value = item.Edrpou;
                        pAdd_Address.Value = item.Address;
                        cmdAdd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                    }
                }

                // Commit is reached even when some write statements failed and were swallowed, so
                // the changes that did succeed are kept.
                t.Commit();
            }
        }
    }
}
