/*
 * Applies a fixed, hard-coded set of changes to the GNAUDepartments and Organizations tables in a
 * SQLite database named "user", stored in the same folder as the path given to Execute. Execute
 * derives that path and calls UpdateData. It reports success as 0, or failure as -1 together with
 * the exception that reached it. UpdateData opens one connection and one transaction, and prepares
 * six parameterized commands once. It then runs two passes over the in-class data: first the
 * _remove list, which deletes departments, then the _renew list, which updates or inserts them. It
 * commits only after both passes finish.
 */
using System;
using System.IO;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using System.Data.SQLite;

namespace ExecutableUpdates
{
    /// <summary>
    /// Holds no state except the database path set by Execute, so Execute must run before
    /// UpdateData or GetUserConnection, which read that path.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Full path of the "user" database, computed by Execute from the folder of its userDbPath
        /// argument; null until Execute runs.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// Returns a pair: Item1 is 0 with a null Item2 on success, or -1 with the exception that
        /// stopped UpdateData. Exceptions thrown while building the path are outside the try block,
        /// so they reach the caller instead of the tuple.
        /// </summary>
        public Tuple<int, Exception> Execute(
            string userDbPath, string metaDbPath)
        {
            _userDbPath = Path.Combine(
                Path.GetDirectoryName(userDbPath), "user");

            //
            // HACK: Update the DPS/DPI data.
            //
            try
            {
                // Any exception that escapes UpdateData means Commit was never reached. Disposing
                // the uncommitted transaction rolls back the whole batch, so the database is left
                // as it was before this call.
                UpdateData();
            }
            catch (Exception e)
            {
                // The exception is handed back, not rethrown, so the caller must inspect Item1 or
                // Item2 to notice the failure.
                return new Tuple<int, Exception>(-1, e);
            }

            //
            // HACK: Tell the caller we succeeded.
            //
            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Opens a fresh connection to the derived "user" path each time it is called; whoever
        /// calls it owns the connection and must dispose it.
        /// </summary>
        private SQLiteConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Runs every change in one transaction on one connection. The commands are built once and
        /// reused for each item, and only the parameter values change between iterations. A failure
        /// in a single DELETE, UPDATE or INSERT is swallowed and the loop moves on. A failure in
        /// the SELECT, in reading its row, or in opening or committing escapes to Execute instead.
        /// </summary>
        private void UpdateData()
        {
            // The using block disposes the connection after the transaction block has ended,
            // whether the commit succeeded or an exception escaped.
            using (SQLiteConnection connection = GetUserConnection())
            {
                // Every command below is given this transaction, so none of the statements becomes
                // permanent until the Commit at the end; leaving early by exception rolls them all
                // back together.
                using (SQLiteTransaction transaction =
                        connection.BeginTransaction())
                {
                    // The six commands are nested in using blocks so that all of them are disposed
                    // before the Commit runs, in reverse order of creation. They are all created
                    // on the same connection as the transaction.
                    using (SQLiteCommand commandSelect1 =
                            connection.CreateCommand())
                    {
                        using (SQLiteCommand commandDelete1 =
                            connection.CreateCommand())
                        {
                            using (SQLiteCommand commandUpdate1 =
                                connection.CreateCommand())
                            {
                                using (SQLiteCommand commandUpdate2 =
                                    connection.CreateCommand())
                                {
                                    using (SQLiteCommand commandInsert1 =
                                        connection.CreateCommand())
                                    {
                                        using (SQLiteCommand commandUpdate3 =
                                            connection.CreateCommand())
                                        {
                                            // This lookup tells the two loops whether a department
                                            // row already exists for a (C_REG, C_RAJ) pair, and
                                            // supplies its Edrpou and ID.
                                            commandSelect1.Transaction = transaction;

                                            // SELECT * must return columns named Edrpou and ID,
                                            // which the loops read by name. If several rows share
                                            // the pair, only the first one read is used.
                                            commandSelect1.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";

                                            // SourceColumn only names the matching table column;
                                            // the loops set each Value by hand, and no data
                                            // adapter is used.
                                            SQLiteParameter parameterSelect1 = commandSelect1.CreateParameter();
                                            parameterSelect1.ParameterName = "@C_REG";
                                            parameterSelect1.SourceColumn = "C_REG";
                                            parameterSelect1.DbType = DbType.Int32;

                                            SQLiteParameter parameterSelect2 = commandSelect1.CreateParameter();
                                            parameterSelect2.ParameterName = "@C_RAJ";
                                            parameterSelect2.SourceColumn = "C_RAJ";
                                            parameterSelect2.DbType = DbType.Int32;

                                            // These parameters are set again for each item before
                                            // ExecuteReader, so a value never carries over from
                                            // the previous item into a lookup.
                                            commandSelect1.Parameters.AddRange(new SQLiteParameter[] {
                                                parameterSelect1, parameterSelect2
                                            });

                                            // This command removes every GNAUDepartments row
                                            // matching the pair, even though the lookup reads only
                                            // the first of them.
                                            commandDelete1.Transaction = transaction;

                                            // It is run only from the _remove loop, and only after
                                            // the Organizations rows that point at the department
                                            // have been detached.
                                            commandDelete1.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";

                                            SQLiteParameter parameterDelete1 = commandDelete1.CreateParameter();
                                            parameterDelete1.ParameterName = "@C_REG";
                                            parameterDelete1.SourceColumn = "C_REG";
                                            parameterDelete1.DbType = DbType.Int32;

                                            SQLiteParameter parameterDelete2 = commandDelete1.CreateParameter();
                                            parameterDelete2.ParameterName = "@C_RAJ";
                                            parameterDelete2.SourceColumn = "C_RAJ";
                                            parameterDelete2.DbType = DbType.Int32;

                                            commandDelete1.Parameters.AddRange(new SQLiteParameter[] {
                                                parameterDelete1, parameterDelete2
                                            });

                                            // This command detaches organizations from a
                                            // department that is about to be deleted, using the
                                            // department's ID as the InspectionId to match.
                                            commandUpdate1.Transaction = transaction;

                                            // Both InspectionId and GnauEdrpou are cleared
                                            // together, so no organization keeps a GnauEdrpou
                                            // copied from a department that no longer exists. If
                                            // no organization matches, zero rows change and
                                            // nothing is thrown.
                                            commandUpdate1.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [InspectionId]=@InspectionId;";

                                            SQLiteParameter parameterUpdate1 = commandUpdate1.CreateParameter();

                                            parameterUpdate1.ParameterName = "@InspectionId";
                                            parameterUpdate1.SourceColumn = "InspectionId";
                                            parameterUpdate1.DbType = DbType.Int64;

                                            commandUpdate1.Parameters.AddRange(new SQLiteParameter[] {
                                                parameterUpdate1
                                            });

                                            // This command copies a department's new Edrpou into
                                            // every organization whose InspectionId equals that
                                            // department's ID.
                                            commandUpdate2.Transaction = transaction;

                                            // The command has no AutoUpdate condition, so
                                            // organizations are updated even when the department
                                            // row itself is left unchanged by commandUpdate3.
                                            commandUpdate2.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";

                                            SQLiteParameter parameterUpdate2 = commandUpdate2.CreateParameter();

                                            parameterUpdate2.ParameterName = "@GnauEdrpou";
                                            parameterUpdate2.SourceColumn = "GnauEdrpou";
                                            parameterUpdate2.DbType = DbType.String;
                                            parameterUpdate2.Size = 10;

                                            SQLiteParameter parameterUpdate3 = commandUpdate2.CreateParameter();

                                            parameterUpdate3.ParameterName = "@InspectionId";
                                            parameterUpdate3.SourceColumn = "InspectionId";
                                            parameterUpdate3.DbType = DbType.Int64;

                                            commandUpdate2.Parameters.AddRange(new SQLiteParameter[] {
                                                parameterUpdate2, parameterUpdate3
                                            });

                                            // This command creates a department row when the
                                            // lookup found none for the pair. Columns not listed,
                                            // such as ID and AutoUpdate, get whatever the table
                                            // supplies for them.
                                            commandInsert1.Transaction = transaction;

                                            // The eight named parameters below match the eight
                                            // placeholders here one for one. A pair that already
                                            // exists is never sent to this command, because the
                                            // _renew loop sends existing pairs to commandUpdate3
                                            // instead.
                                            commandInsert1.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";

                                            SQLiteParameter parameterInsert1 = commandInsert1.CreateParameter();

                                            parameterInsert1.ParameterName = "@C_REG";
                                            parameterInsert1.SourceColumn = "C_REG";
                                            parameterInsert1.DbType = DbType.Int32;

                                            SQLiteParameter parameterInsert2 = commandInsert1.CreateParameter();

                                            parameterInsert2.ParameterName = "@C_RAJ";
                                            parameterInsert2.SourceColumn = "C_RAJ";
                                            parameterInsert2.DbType = DbType.Int32;

                                            SQLiteParameter parameterInsert3 = commandInsert1.CreateParameter();

                                            parameterInsert3.ParameterName = "@T_STI";
                                            parameterInsert3.SourceColumn = "T_STI";
                                            parameterInsert3.DbType = DbType.Int32;

                                            SQLiteParameter parameterInsert4 = commandInsert1.CreateParameter();

                                            parameterInsert4.ParameterName = "@C_STI";
                                            parameterInsert4.SourceColumn = "C_STI";
                                            parameterInsert4.DbType = DbType.String;
                                            parameterInsert4.Size = 10;

                                            SQLiteParameter parameterInsert5 = commandInsert1.CreateParameter();

                                            parameterInsert5.ParameterName = "@NAME_STI";
                                            parameterInsert5.SourceColumn = "NAME_STI";
                                            parameterInsert5.DbType = DbType.String;
                                            parameterInsert5.Size = 250;

                                            SQLiteParameter parameterInsert6 = commandInsert1.CreateParameter();

                                            parameterInsert6.ParameterName = "@NAME_RAJ";
                                            parameterInsert6.SourceColumn = "NAME_RAJ";
                                            parameterInsert6.DbType = DbType.String;
                                            parameterInsert6.Size = 250;

                                            SQLiteParameter parameterInsert7 = commandInsert1.CreateParameter();

                                            parameterInsert7.ParameterName = "@Edrpou";
                                            parameterInsert7.SourceColumn = "Edrpou";
                                            parameterInsert7.DbType = DbType.String;
                                            parameterInsert7.Size = 10;

                                            SQLiteParameter parameterInsert8 = commandInsert1.CreateParameter();

                                            parameterInsert8.ParameterName = "@Address";
                                            parameterInsert8.SourceColumn = "Address";
                                            parameterInsert8.DbType = DbType.String;
                                            parameterInsert8.Size = 250;

                                            commandInsert1.Parameters.AddRange(new SQLiteParameter[] {
                                                parameterInsert1, parameterInsert2,
                                                parameterInsert3, parameterInsert4,
                                                parameterInsert5, parameterInsert6,
                                                parameterInsert7, parameterInsert8
                                            });

                                            // This command overwrites the descriptive columns of
                                            // an existing department row, keyed by (C_REG, C_RAJ).
                                            commandUpdate3.Transaction = transaction;

                                            // The trailing [AutoUpdate] condition limits the
                                            // change to rows whose AutoUpdate value is true. A row
                                            // where it is 0 or NULL keeps its manual values, and
                                            // zero rows change without error.
                                            commandUpdate3.CommandText = "UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ AND [AutoUpdate];";

                                            SQLiteParameter parameterUpdate4 = commandUpdate3.CreateParameter();

                                            parameterUpdate4.ParameterName = "@C_REG";
                                            parameterUpdate4.SourceColumn = "C_REG";
                                            parameterUpdate4.DbType = DbType.Int32;

                                            SQLiteParameter parameterUpdate5 = commandUpdate3.CreateParameter();

                                            parameterUpdate5.ParameterName = "@C_RAJ";
                                            parameterUpdate5.SourceColumn = "C_RAJ";
                                            parameterUpdate5.DbType = DbType.Int32;

                                            SQLiteParameter parameterUpdate6 = commandUpdate3.CreateParameter();

                                            parameterUpdate6.ParameterName = "@T_STI";
                                            parameterUpdate6.SourceColumn = "T_STI";
                                            parameterUpdate6.DbType = DbType.Int32;

                                            SQLiteParameter parameterUpdate7 = commandUpdate3.CreateParameter();

                                            parameterUpdate7.ParameterName = "@C_STI";
                                            parameterUpdate7.SourceColumn = "C_STI";
                                            parameterUpdate7.DbType = DbType.String;
                                            parameterUpdate7.Size = 10;

                                            SQLiteParameter parameterUpdate8 = commandUpdate3.CreateParameter();

                                            parameterUpdate8.ParameterName = "@NAME_STI";
                                            parameterUpdate8.SourceColumn = "NAME_STI";
                                            parameterUpdate8.DbType = DbType.String;
                                            parameterUpdate8.Size = 250;

                                            SQLiteParameter parameterUpdate9 = commandUpdate3.CreateParameter();

                                            parameterUpdate9.ParameterName = "@NAME_RAJ";
                                            parameterUpdate9.SourceColumn = "NAME_RAJ";
                                            parameterUpdate9.DbType = DbType.String;
                                            parameterUpdate9.Size = 250;

                                            SQLiteParameter parameterUpdate10 = commandUpdate3.CreateParameter();

                                            parameterUpdate10.ParameterName = "@Edrpou";
                                            parameterUpdate10.SourceColumn = "Edrpou";
                                            parameterUpdate10.DbType = DbType.String;
                                            parameterUpdate10.Size = 10;

                                            SQLiteParameter parameterUpdate11 = commandUpdate3.CreateParameter();

                                            parameterUpdate11.ParameterName = "@Address";
                                            parameterUpdate11.SourceColumn = "Address";
                                            parameterUpdate11.DbType = DbType.String;
                                            parameterUpdate11.Size = 250;

                                            // The array lists the parameters in the order their
                                            // placeholders appear in the SQL: the SET values
                                            // first, then C_REG and C_RAJ for the WHERE clause.
                                            commandUpdate3.Parameters.AddRange(new SQLiteParameter[] {
                                                parameterUpdate6, parameterUpdate7,
                                                parameterUpdate8, parameterUpdate9,
                                                parameterUpdate10, parameterUpdate11,
                                                parameterUpdate4, parameterUpdate5
                                            });

                                            // Each listed pair is looked up, its organizations are
                                            // detached, and then the department row is deleted.
                                            // The _remove array is empty, so this loop body never
                                            // runs for this data set. Because this pass runs
                                            // before _renew, a pair listed in both would be
                                            // deleted first and then inserted again by the second
                                            // loop.
                                            foreach (RemoveItem item in _remove)
                                            {
                                                // Null entries are skipped instead of causing a
                                                // NullReferenceException on item.C_REG.
                                                if (item == null)
                                                    continue;

                                                // The lookup parameters are reassigned for each
                                                // item; the command and its parameter objects are
                                                // shared across the whole loop.
                                                parameterSelect1.Value = item.C_REG;
                                                parameterSelect2.Value = item.C_RAJ;

                                                // These start as "no row found". If the lookup
                                                // returns no row, edrpouOrDrfo stays null and the
                                                // item is ignored.
                                                string edrpouOrDrfo = null;
                                                long inspectionId = 0;

                                                // The reader must be disposed before the UPDATE and
                                                // DELETE below run on the same connection, which is
                                                // why it is scoped to this block.
                                                using (IDataReader dataReader =
                                                        commandSelect1.ExecuteReader())
                                                {
                                                    if (dataReader == null)
                                                        continue;

                                                    // Only the first matching row is read; any further
                                                    // rows are ignored.
                                                    if (dataReader.Read())
                                                    {
                                                        // Convert.ToString turns a DBNull Edrpou into an
                                                        // empty string, not null. A row that exists but has
                                                        // no Edrpou therefore yields "".
                                                        edrpouOrDrfo = Convert.ToString(dataReader["Edrpou"]);
                                                        // Convert.ToInt64 throws on a DBNull ID. That
                                                        // exception is not caught here, so it escapes to
                                                        // Execute and rolls back the whole transaction.
                                                        inspectionId = Convert.ToInt64(dataReader["ID"]);
                                                    }
                                                }

                                                // Both "no row" (null) and "row with an empty or
                                                // NULL Edrpou" ("") skip the removal, so such a
                                                // department is kept. For example, a row for (20, 4)
                                                // with Edrpou "123" and ID 7 has organizations with
                                                // InspectionId 7 detached, and is then deleted.
                                                if (!String.IsNullOrEmpty(edrpouOrDrfo))
                                                {
                                                    try
                                                    {
                                                        // The organizations are detached before the
                                                        // department is deleted, so they never keep an
                                                        // InspectionId pointing at a missing row, even if
                                                        // the DELETE then fails and is ignored.
                                                        parameterUpdate1.Value = inspectionId;
                                                        commandUpdate1.ExecuteNonQuery();
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // do nothing.
                                                    }

                                                    // The DELETE runs even if the detaching UPDATE above
                                                    // failed, because that failure was swallowed.
                                                    try
                                                    {
                                                        parameterDelete1.Value = item.C_REG;
                                                        parameterDelete2.Value = item.C_RAJ;
                                                        commandDelete1.ExecuteNonQuery();
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // do nothing.
                                                    }
                                                }
                                            }

                                            // Reconciles each listed department. An existing pair
                                            // is updated (its organizations' GnauEdrpou first,
                                            // then the department row itself), and a missing pair
                                            // is inserted. Nothing is deleted here, so rows for
                                            // pairs not in _renew are left as they are.
                                            foreach (DpiDepartment item in _renew)
                                            {
                                                if (item == null)
                                                    continue;

                                                // The shared lookup parameters are overwritten for
                                                // this item, replacing whatever the previous item or
                                                // the _remove loop left in them.
                                                parameterSelect1.Value = item.C_REG;
                                                parameterSelect2.Value = item.C_RAJ;

                                                // These are reset for each item, so a value found
                                                // for one department can never carry over to the
                                                // next.
                                                string edrpouOrDrfo = null;
                                                long inspectionId = 0;

                                                using (IDataReader dataReader =
                                                        commandSelect1.ExecuteReader())
                                                {
                                                    if (dataReader == null)
                                                        continue;

                                                    if (dataReader.Read())
                                                    {
                                                        edrpouOrDrfo = Convert.ToString(dataReader["Edrpou"]);
                                                        inspectionId = Convert.ToInt64(dataReader["ID"]);
                                                    }
                                                }

                                                // Unlike the _remove loop, this test treats a found
                                                // row with an empty or NULL Edrpou ("") as existing,
                                                // so the row is updated rather than inserted. Only
                                                // "no row at all" (null) leads to the INSERT branch.
                                                if (edrpouOrDrfo != null)
                                                {
                                                    // The ordinal comparison is case-sensitive and
                                                    // byte-exact. The organizations are rewritten only
                                                    // when the stored Edrpou differs, for example stored
                                                    // "111" against the listed value, and an unchanged
                                                    // value costs no UPDATE.
                                                    if (String.CompareOrdinal(item.Edrpou, edrpouOrDrfo) != 0)
                                                    {
                                                        try
                                                        {
                                                            // The department's own ID from the lookup selects
                                                            // which organizations receive the new Edrpou.
                                                            parameterUpdate2.Value = item.Edrpou;
                                                            parameterUpdate3.Value = inspectionId;
                                                            commandUpdate2.ExecuteNonQuery();
                                                        }
                                                        catch (Exception)
                                                        {
                                                            // do nothing.
                                                        }
                                                    }

                                                    // The department row is refreshed even when Edrpou
                                                    // did not change, since the name, address or T_STI
                                                    // may differ. The AutoUpdate condition in the SQL
                                                    // can still leave it untouched.
                                                    try
                                                    {
                                                        // All eight parameters are assigned before
                                                        // execution. Assigning them out of declaration order
                                                        // has no effect because each is bound by its own
                                                        // name.
                                                        parameterUpdate7.Value = item.C_STI;
                                                        parameterUpdate8.Value = item.NAME_STI;
                                                        parameterUpdate4.Value = item.C_REG;
                                                        parameterUpdate5.Value = item.C_RAJ;
                                                        parameterUpdate9.Value = item.NAME_RAJ;
                                                        parameterUpdate6.Value = item.T_STI;
                                                        parameterUpdate10.Value = item.Edrpou;
                                                        parameterUpdate11.Value = item.Address;
                                                        commandUpdate3.ExecuteNonQuery();
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // do nothing.
                                                    }
                                                }
                                                else
                                                {
                                                    // No row exists for this pair, so one is created
                                                    // from the listed values; nothing is written to
                                                    // Organizations in this branch.
                                                    try
                                                    {
                                                        // The INSERT reuses the same item fields as the
                                                        // update branch, so an inserted row and an updated
                                                        // row end up with identical descriptive values.
                                                        parameterInsert4.Value = item.C_STI;
                                                        parameterInsert5.Value = item.NAME_STI;
                                                        parameterInsert1.Value = item.C_REG;
                                                        parameterInsert2.Value = item.C_RAJ;
                                                        parameterInsert6.Value = item.NAME_RAJ;
                                                        parameterInsert3.Value = item.T_STI;
                                                        parameterInsert7.Value = item.Edrpou;
                                                        parameterInsert8.Value = item.Address;
                                                        commandInsert1.ExecuteNonQuery();
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // do nothing.
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Commit runs only after both loops finish and every command has been
                    // disposed. Because individual statement failures were swallowed, a commit can
                    // succeed even when some rows were not changed.
                    transaction.Commit();
                }
            }
        }

        //
        // HACK: No DPS/DPI offices are removed by this update.
        //
        private readonly RemoveItem[] _remove = new RemoveItem[] {
        };

        //
        // HACK: This is the current DPS/DPI office data.
        //
        private readonly DpiDepartment[] _renew = new DpiDepartment[] {
            new DpiDepartment {
                // Each entry gives the full target values for one (C_REG, C_RAJ) pair. All 43
                // entries use C_REG 20 and the same Edrpou, and no C_RAJ repeats, so each entry
                // matches at most one lookup key. Every entry has T_STI 6 except the last one
                // (C_RAJ 40), which has T_STI 1.
                C_REG = 20, C_RAJ = 4, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,БОГОДУХІВСЬКА ДПІ(БОГОДУХІВСЬКИЙ РАЙОН)", NAME_RAJ = "БОГОДУХІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "62103, М.БОГОДУХIВ, ВУЛ. МIЛIЦЕЙСЬКА, 2 a"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 11, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ДЕРГАЧІВСЬКА ДПІ(ДЕРГАЧІВСЬКИЙ РАЙОН)", NAME_RAJ = "ДЕРГАЧІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "62302, М.ДЕРГАЧI, ВУЛ. САДОВА, 10"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 13, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ЗОЛОЧІВСЬКА ДПІ(ЗОЛОЧІВСЬКИЙ РАЙОН)", NAME_RAJ = "ЗОЛОЧІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "62203, СМТ.ЗОЛОЧIВ, ВУЛ. ПЕРЕМОГИ, 12"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 17, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,КРАСНОКУТСЬКА ДПІ(КРАСНОКУТСЬКИЙ РАЙОН)", NAME_RAJ = "КРАСНОКУТСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "62002, СМТ.КРАСНОКУТСЬК, ВУЛ. МИРУ, 152"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 1, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,БАЛАКЛІЙСЬКА ДПІ(БАЛАКЛІЙСЬКИЙ РАЙОН)", NAME_RAJ = "БАЛАКЛІЙСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "64200, М.БАЛАКЛIЯ, ВУЛ. МУКАНОВА, 63"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 2, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,БАРВІНКІВСЬКА ДПІ(БАРВІНКІВСЬКИЙ РАЙОН)", NAME_RAJ = "БАРВІНКІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "64701, М.БАРВIНКОВЕ, ВУЛ. ПЕРШОТРАВНЕВА, 8"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 5, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,БОРІВСЬКА ДПІ(БОРІВСЬКИЙ РАЙОН)", NAME_RAJ = "БОРІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "63801, СМТ.БОРОВА, ВУЛ. ЦЕНТРАЛЬНА, 1"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 14, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ІЗЮМСЬКА ДПІ(ІЗЮМСЬКИЙ РАЙОН)", NAME_RAJ = "ІЗЮМСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "64309, М.IЗЮМ, ВУЛ. ПОКРОВСЬКА, 32"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 25, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ІЗЮМСЬКА ДПІ(М.ІЗЮМ)", NAME_RAJ = "М.ІЗЮМ", T_STI = 6, Edrpou = "43983495", Address = "64309, М.IЗЮМ, ВУЛ. ПОКРОВСЬКА, 32"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 6, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ВАЛКІВСЬКА ДПІ(ВАЛКІВСЬКИЙ РАЙОН)", NAME_RAJ = "ВАЛКІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "63002, М.ВАЛКИ, ВУЛ. СТАДIОННА, 1"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 12, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ЗАЧЕПИЛІВСЬКА ДПІ(ЗАЧЕПИЛІВСЬКИЙ РАЙОН)", NAME_RAJ = "ЗАЧЕПИЛІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "64401, СМТ.ЗАЧЕПИЛIВКА, ВУЛ. ЦЕНТРАЛЬНА, 23"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 15, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,КЕГИЧІВСЬКА ДПІ(КЕГИЧІВСЬКИЙ РАЙОН)", NAME_RAJ = "КЕГИЧІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "64003, СМТ.КЕГИЧIВКА, ВУЛ. ВОЛОШИНА, 38"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 16, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,КРАСНОГРАДСЬКА ДПІ(КРАСНОГРАДСЬКИЙ РАЙОН)", NAME_RAJ = "КРАСНОГРАДСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "63304, М.КРАСНОГРАД, ВУЛ. КОРОЛЕНКА, 85"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 20, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,НОВОВОДОЛАЗЬКА ДПІ(НОВОВОДОЛАЗЬКИЙ РАЙОН)", NAME_RAJ = "НОВОВОДОЛАЗЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "63202, СМТ.НОВА ВОДОЛАГА, ВУЛ. ВАСИЛЬКIВСЬКОГО СЕРГIЯ, 14"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 22, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,САХНОВЩИНСЬКА ДПІ(САХНОВЩИНСЬКИЙ РАЙОН)", NAME_RAJ = "САХНОВЩИНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "64501, СМТ.САХНОВЩИНА, ВУЛ. СТАНИСЛАВСЬКОГО, 8"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 44, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ВАЛКІВСЬКА ДПІ(КОЛОМАЦЬКИЙ РАЙОН)", NAME_RAJ = "КОЛОМАЦЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "63002, М.ВАЛКИ, ВУЛ. СТАДIОННА, 1"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 9, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ЗМІЇВСЬКА ДПІ(ЗМІЇВСЬКИЙ РАЙОН)", NAME_RAJ = "ЗМІЇВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "63404, М.ЗМIЇВ, ВУЛ. АДМIНIСТРАТИВНА, 10 a"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 23, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ХАРКІВСЬКА ДПІ(ХАРКІВСЬКИЙ РАЙОН)", NAME_RAJ = "ХАРКІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "61046, М.ХАРКIВ, ПРОВ. АКАДЕМIКА ПIДГОРНОГО, 3"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 29, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ЧУГУЇВСЬКА ДПІ(М.ЧУГУЇВ)", NAME_RAJ = "М.ЧУГУЇВ", T_STI = 6, Edrpou = "43983495", Address = "63503, М.ЧУГУЇВ, ВУЛ. ГЕРОЇВ ЧОРНОБИЛЬЦIВ, 1А"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 41, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ЧУГУЇВСЬКА ДПІ(ПЕЧЕНІЗЬКИЙ РАЙОН)", NAME_RAJ = "ПЕЧЕНІЗЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "63503, М.ЧУГУЇВ, ВУЛ. ГЕРОЇВ ЧОРНОБИЛЬЦIВ, 1А"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 42, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ЛЮБОТИНСЬКА ДПІ(М. ЛЮБОТИН)", NAME_RAJ = "М. ЛЮБОТИН", T_STI = 6, Edrpou = "43983495", Address = "62433, М.ЛЮБОТИН, ВУЛ. УШАКОВА, 3 б"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 43, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ЧУГУЇВСЬКА ДПІ(ЧУГУЇВСЬКИЙ РАЙОН)", NAME_RAJ = "ЧУГУЇВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "63503, М.ЧУГУЇВ, ВУЛ.ГЕРОЇВ ЧОРНОБИЛЬЦIВ, 1А"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 7, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ВЕЛИКОБУРЛУЦЬКА ДПІ(ВЕЛИКОБУРЛУЦЬКИЙ РАЙОН)", NAME_RAJ = "ВЕЛИКОБУРЛУЦЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "62602, СМТ.ВЕЛИКИЙ БУРЛУК, ВУЛ. ПАРКОВА, 2"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 8, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ВОВЧАНСЬКА ДПІ(ВОВЧАНСЬКИЙ РАЙОН)", NAME_RAJ = "ВОВЧАНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "62503, М.ВОВЧАНСЬК, ВУЛ. ГОГОЛЯ, 53"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 10, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,КУП'ЯНСЬКА ДПІ(ДВОРІЧАНСЬКИЙ РАЙОН)", NAME_RAJ = "ДВОРІЧАНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "63707, М.КУП'ЯНСЬК, ВУЛ. ХАРКIВСЬКА, 99"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 18, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,КУП'ЯНСЬКА ДПІ(КУП'ЯНСЬКИЙ РАЙОН)", NAME_RAJ = "КУП'ЯНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "63707, М.КУП'ЯНСЬК, ВУЛ. ХАРКIВСЬКА, 99"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 24, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,КУП'ЯНСЬКА ДПІ(ШЕВЧЕНКІВСЬКИЙ РАЙОН)", NAME_RAJ = "ШЕВЧЕНКІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "63707, М.КУП'ЯНСЬК, ВУЛ. ХАРКIВСЬКА, 99"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 26, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,КУП'ЯНСЬКА ДПІ(М.КУП'ЯНСЬК)", NAME_RAJ = "М.КУП'ЯНСЬК", T_STI = 6, Edrpou = "43983495", Address = "63707, М.КУП'ЯНСЬК, ВУЛ. ХАРКIВСЬКА, 99"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 3, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ЛОЗІВСЬКА ДПІ(БЛИЗНЮКІВСЬКИЙ РАЙОН)", NAME_RAJ = "БЛИЗНЮКІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "64606, М.ЛОЗОВА, МIКРОРАЙОН 3, БУД. 5"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 19, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ЛОЗІВСЬКА ДПІ(ЛОЗІВСЬКИЙ РАЙОН)", NAME_RAJ = "ЛОЗІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "64606, М.ЛОЗОВА, МIКРОРАЙОН 3, БУД. 5"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 21, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ПЕРВОМАЙСЬКА ДПІ(ПЕРВОМАЙСЬКИЙ РАЙОН)", NAME_RAJ = "ПЕРВОМАЙСЬКИЙ Р-Н", T_STI = 6, Edrpou = "43983495", Address = "64107, М.ПЕРВОМАЙСЬКИЙ, ВУЛ. БУГАЙЧЕНКО, БУД.25"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 27, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ЛОЗІВСЬКА ДПІ(М.ЛОЗОВА)", NAME_RAJ = "М.ЛОЗОВА", T_STI = 6, Edrpou = "43983495", Address = "64606, М.ЛОЗОВА, МIКРОРАЙОН 3, БУД. 5"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 28, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ПЕРВОМАЙСЬКА ДПІ(М.ПЕРВОМАЙСЬКИЙ)", NAME_RAJ = "М.ПЕРВОМАЙСЬКИЙ", T_STI = 6, Edrpou = "43983495", Address = "64107, М.ПЕРВОМАЙСЬКИЙ, ВУЛ. БУГАЙЧЕНКО, БУД.25"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 30, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ШЕВЧЕНКІВСЬКА ДПІ(ШЕВЧЕНКІВСЬКИЙ РАЙОН М.ХАРКОВА)", NAME_RAJ = "ШЕВЧЕНКІВСЬКИЙ Р-Н М.ХАРКОВА", T_STI = 6, Edrpou = "43983495", Address = "61166, М.ХАРКIВ, ПР-Т НАУКИ, 9"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 33, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ХОЛОДНОГІРСЬКА ДПІ(ХОЛОДНОГІРСЬКИЙ РАЙОН М.ХАРКОВА)", NAME_RAJ = "ХОЛОДНОГІРСЬКИЙ Р-Н М.ХАРКОВА", T_STI = 6, Edrpou = "43983495", Address = "61064, М.ХАРКIВ, ВУЛ. ПЕТРА БОЛБОЧАНА, 25"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 35, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ХОЛОДНОГІРСЬКА ДПІ(НОВОБАВАРСЬКИЙ РАЙОН М.ХАРКОВА)", NAME_RAJ = "НОВОБАВАРСЬКИЙ Р-Н М.ХАРКОВА", T_STI = 6, Edrpou = "43983495", Address = "61064, М.ХАРКIВ, ВУЛ. ПЕТРА БОЛБОЧАНА, 25"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 31, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,КИЇВСЬКА ДПІ (КИЇВСЬКИЙ РАЙОН М.ХАРКОВА)", NAME_RAJ = "КИЇВСЬКИЙ Р-Н М.ХАРКОВА", T_STI = 6, Edrpou = "43983495", Address = "61002, М.ХАРКIВ, ВУЛ. ЧЕРНИШЕВСЬКА, 41"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 34, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,КИЇВСЬКА ДПІ(МОСКОВСЬКИЙ РАЙОН М.ХАРКОВА)", NAME_RAJ = "МОСКОВСЬКИЙ Р-Н М.ХАРКОВА", T_STI = 6, Edrpou = "43983495", Address = "61002, М.ХАРКIВ, ВУЛ. ЧЕРНИШЕВСЬКА, 41"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 32, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ІНДУСТРІАЛЬНА ДПІ(СЛОБІДСЬКИЙ РАЙОН М.ХАРКОВА)", NAME_RAJ = "СЛОБІДСЬКИЙ Р-Н М.ХАРКОВА", T_STI = 6, Edrpou = "43983495", Address = "61007, М.ХАРКIВ, ВУЛ. БЕКЕТОВА, 1"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 36, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ІНДУСТРІАЛЬНА ДПІ(ІНДУСТРІАЛЬНИЙ РАЙОН М.ХАРКОВА)", NAME_RAJ = "ІНДУСТРІАЛЬНИЙ Р-Н М.ХАРКОВА", T_STI = 6, Edrpou = "43983495", Address = "61007, М.ХАРКIВ, ВУЛ. БЕКЕТОВА, 1"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 37, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ІНДУСТРІАЛЬНА ДПІ(НЕМИШЛЯНСЬКИЙ РАЙОН М.ХАРКОВА)", NAME_RAJ = "НЕМИШЛЯНСЬКИЙ Р-Н М.ХАРКОВА", T_STI = 6, Edrpou = "43983495", Address = "61007, М.ХАРКIВ, ВУЛ. БЕКЕТОВА, 1"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 38, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ,ІНДУСТРІАЛЬНА ДПІ(ОСНОВ'ЯНСЬКИЙ Р-Н М.ХАРКОВА)", NAME_RAJ = "ОСНОВ'ЯНСЬКИЙ Р-Н М.ХАРКОВА", T_STI = 6, Edrpou = "43983495", Address = "61007, М.ХАРКIВ, ВУЛ. БЕКЕТОВА, 1"
            },
            new DpiDepartment {
                C_REG = 20, C_RAJ = 40, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ХАРКІВСЬКІЙ ОБЛАСТІ", NAME_RAJ = "ХАРКІВСЬКА ОБЛАСТЬ", T_STI = 1, Edrpou = "43983495", Address = "61057, М.ХАРКIВ, ВУЛ. ПУШКIНСЬКА, 46"
            }
        };
    }
}
