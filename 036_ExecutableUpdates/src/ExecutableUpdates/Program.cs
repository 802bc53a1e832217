/*
 * Applies a fixed set of changes to department rows in GNAUDepartments and to the organization
 * links that point at them, inside a SQLite file named user. Execute derives that path and calls
 * UpdateData, which opens the connection via ConnectionHelper.Open and starts one transaction.
 * UpdateData prepares its parameterised commands once, runs a removal pass over _remove and then
 * an insert-or-update pass over _renew, and commits. Execute reports 0 with a null exception, or
 * -1 with whatever escaped UpdateData. Individual write failures are swallowed, while a failed
 * open, lookup or ID conversion aborts the run and rolls it back.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;

namespace ExecutableUpdates
{
    public class Program
    {
        /// <summary>
        /// Departments to delete, each identified by C_REG and C_RAJ; as declared the array is
        /// empty, so the removal pass runs no iterations and only _renew has an effect.
        /// </summary>
        private readonly RemoveItem[] _remove = new RemoveItem[]
        {
        };

        // Сюди додаємо оновлені дані по територіальних органах
        private readonly DpiDepartment[] _renew = new DpiDepartment[]
        {
            new DpiDepartment { C_REG = 3, C_RAJ = 16, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ВОЛИНСЬКІЙ ОБЛАСТІ,  ВОЛОДИМИР-ВОЛИНСЬКА ДПІ (М.ВОЛОДИМИР)", NAME_RAJ = "М.ВОЛОДИМИР", T_STI = 6, Edrpou = "44106679", Address="44700, М.ВОЛОДИМИР, ВУЛ. КОВЕЛЬСЬКА, 63" },
            new DpiDepartment { C_REG = 26, C_RAJ = 15, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ", NAME_RAJ = "М. КИЇВ", T_STI = 1, Edrpou = "44116011", Address = "04116, М.КИЇВ, ВУЛ. ШОЛУДЕНКА, 33/19" },
            new DpiDepartment { C_REG = 26, C_RAJ = 50, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У ГОЛОСІЇВСЬКОМУ РАЙОНІ (ГОЛОСІЇВСЬКИЙ РАЙОН М.КИЄВА)", NAME_RAJ = "ГОЛОСІЇВСЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Edrpou = "44116011", Address = "01033, М.КИЇВ, ВУЛ. ЖИЛЯНСЬКА, 23 А, ВУЛ. ЖИЛЯНСЬКА, 23 Б" },
            new DpiDepartment { C_REG = 26, C_RAJ = 51, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У ДАРНИЦЬКОМУ РАЙОНІ (ДАРНИЦЬКИЙ РАЙОН М.КИЄВА)", NAME_RAJ = "ДАРНИЦЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Edrpou = "44116011", Address = "02068, М.КИЇВ, ВУЛ. КОШИЦЯ, 3" },
            new DpiDepartment { C_REG = 26, C_RAJ = 53, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У ДНІПРОВСЬКОМУ РАЙОНІ (ДНІПРОВСЬКИЙ РАЙОН М.КИЄВА)", NAME_RAJ = "ДНІПРОВСЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Edrpou = "44116011", Address = "02094, М.КИЇВ, БУЛЬВ. ВЕРХОВНОЇ РАДИ, 24 Б" },
            new DpiDepartment { C_REG = 26, C_RAJ = 54, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ В ОБОЛОНСЬКОМУ РАЙОНІ (ОБОЛОНСЬКИЙ РАЙОН М.КИЄВА)", NAME_RAJ = "ОБОЛОНСЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Edrpou = "44116011", Address = "04213, М.КИЇВ, ПРОСП. ГЕРОЇВ СТАЛIНГРАДУ, 58" },
            new DpiDepartment { C_REG = 26, C_RAJ = 57, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У СВЯТОШИНСЬКОМУ РАЙОНІ (СВЯТОШИНСЬКИЙ РАЙОН М.КИЄВА)", NAME_RAJ = "СВЯТОШИНСЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Edrpou = "44116011", Address = "03115, М.КИЇВ, ВУЛ. ВЕРХОВИННА, 9" },
            new DpiDepartment { C_REG = 26, C_RAJ = 59, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У ШЕВЧЕНКІВСЬКОМУ РАЙОНІ (ШЕВЧЕНКІВСЬКИЙ РАЙОН М.КИЄВА)", NAME_RAJ = "ШЕВЧЕНКІВСЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Edrpou = "44116011", Address = "03056, М.КИЇВ, ВУЛ. ПОЛIТЕХНIЧНА, 5А" }
        };

        /// <summary>
        /// Full path of the user database; it is set by Execute and read by GetUserConnection, so
        /// Execute must run before UpdateData.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// Only the directory part of userDbPath is used to locate the database. Failures inside
        /// UpdateData come back in the tuple instead of being thrown.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
            try
            {
                UpdateData();
            }
            catch (Exception exc)
            {
                // This covers the FileNotFoundException from ConnectionHelper.Open when the user
                // file is missing, and any exception that leaves UpdateData before Commit, whose
                // changes are then rolled back when the transaction is disposed.
                return new Tuple<int, Exception>(-1, exc);
            }
            return new Tuple<int, Exception>(0, null);
        }

        private SQLiteConnection GetUserConnection()
        {
            // Each call opens a new connection with ConnectionHelper's retry behaviour; the caller
            // owns it and must dispose it.
            return ConnectionHelper.Open(_userDbPath);
        }

        private void UpdateData()
        {
            // The connection, transaction and all commands share one using chain and are disposed
            // together in reverse order. If Commit is not reached, disposing the uncommitted
            // transaction rolls back every change made here.
            using (SQLiteConnection conn = GetUserConnection())
            using (SQLiteTransaction tran = conn.BeginTransaction())
            using (SQLiteCommand selectCmd = conn.CreateCommand())
            using (SQLiteCommand deleteCmd = conn.CreateCommand())
            using (SQLiteCommand clearOrgCmd = conn.CreateCommand())
            using (SQLiteCommand updateOrgCmd = conn.CreateCommand())
            using (SQLiteCommand insertStiCmd = conn.CreateCommand())
            using (SQLiteCommand updateStiCmd = conn.CreateCommand())
            {
                // Every command is enlisted in tran so all writes commit or roll back together.
                // Parameters are created once, and only their values change per item.
                selectCmd.Transaction = tran;
                // Looks up a department by its composite key; both passes read only the first
                // returned row, taking its Edrpou and ID.
                selectCmd.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                {
                    SQLiteParameter p1s = selectCmd.CreateParameter();
                    p1s.ParameterName = "@C_REG";
                    p1s.SourceColumn = "C_REG";
                    p1s.DbType = DbType.Int32;
                    SQLiteParameter p2s = selectCmd.CreateParameter();
                    p2s.ParameterName = "@C_RAJ";
                    p2s.SourceColumn = "C_RAJ";
                    p2s.DbType = DbType.Int32;
                    selectCmd.Parameters.AddRange(new SQLiteParameter[] { p1s, p2s });
                }

                deleteCmd.Transaction = tran;
                deleteCmd.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                {
                    SQLiteParameter p1ds = deleteCmd.CreateParameter();
                    p1ds.ParameterName = "@C_REG";
                    p1ds.SourceColumn = "C_REG";
                    p1ds.DbType = DbType.Int32;
                    SQLiteParameter p2ds = deleteCmd.CreateParameter();
                    p2ds.ParameterName = "@C_RAJ";
                    p2ds.SourceColumn = "C_RAJ";
                    p2ds.DbType = DbType.Int32;
                    deleteCmd.Parameters.AddRange(new SQLiteParameter[] { p1ds, p2ds });
                }

                clearOrgCmd.Transaction = tran;
                // Detaches organizations from a department by nulling both the link and the stored
                // code, keyed by the department row's ID.
                clearOrgCmd.CommandText = "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [InspectionId]=@InspectionId;";
                {
                    SQLiteParameter p1cs = clearOrgCmd.CreateParameter();
                    p1cs.ParameterName = "@InspectionId";
                    p1cs.SourceColumn = "InspectionId";
                    p1cs.DbType = DbType.Int64;
                    clearOrgCmd.Parameters.AddRange(new SQLiteParameter[] { p1cs });
                }

                updateOrgCmd.Transaction = tran;
                // Rewrites the code kept in Organizations for every organization linked to a
                // department ID, so it follows a changed department Edrpou.
                updateOrgCmd.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";
                {
                    SQLiteParameter p1os = updateOrgCmd.CreateParameter();
                    p1os.ParameterName = "@GnauEdrpou";
                    p1os.SourceColumn = "GnauEdrpou";
                    p1os.DbType = DbType.String;
                    p1os.Size = 10;
                    SQLiteParameter p2os = updateOrgCmd.CreateParameter();
                    p2os.ParameterName = "@InspectionId";
                    p2os.SourceColumn = "InspectionId";
                    p2os.DbType = DbType.Int64;
                    updateOrgCmd.Parameters.AddRange(new SQLiteParameter[] { p1os, p2os });
                }

                insertStiCmd.Transaction = tran;
                // C_STI is stored alongside C_REG and C_RAJ and takes the value computed by
                // DpiDepartment; for example, 26 and 50 give 2650.
                insertStiCmd.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";
                {
                    SQLiteParameter p1is = insertStiCmd.CreateParameter();
                    p1is.ParameterName = "@C_REG";
                    p1is.SourceColumn = "C_REG";
                    p1is.DbType = DbType.Int32;
                    SQLiteParameter p2is = insertStiCmd.CreateParameter();
                    p2is.ParameterName = "@C_RAJ";
                    p2is.SourceColumn = "C_RAJ";
                    p2is.DbType = DbType.Int32;
                    SQLiteParameter p3is = insertStiCmd.CreateParameter();
                    p3is.ParameterName = "@T_STI";
                    p3is.SourceColumn = "T_STI";
                    p3is.DbType = DbType.Int32;
                    SQLiteParameter p4is = insertStiCmd.CreateParameter();
                    p4is.ParameterName = "@C_STI";
                    p4is.SourceColumn = "C_STI";
                    p4is.Size = 10;
                    p4is.DbType = DbType.String;
                    SQLiteParameter p5is = insertStiCmd.CreateParameter();
                    p5is.ParameterName = "@NAME_STI";
                    p5is.SourceColumn = "NAME_STI";
                    p5is.Size = 250;
                    p5is.DbType = DbType.String;
                    SQLiteParameter p6is = insertStiCmd.CreateParameter();
                    p6is.ParameterName = "@NAME_RAJ";
                    p6is.SourceColumn = "NAME_RAJ";
                    p6is.Size = 250;
                    p6is.DbType = DbType.String;
                    SQLiteParameter p7is = insertStiCmd.CreateParameter();
                    p7is.ParameterName = "@Edrpou";
                    p7is.SourceColumn = "Edrpou";
                    p7is.Size = 10;
                    p7is.DbType = DbType.String;
                    SQLiteParameter p8is = insertStiCmd.CreateParameter();
                    p8is.ParameterName = "@Address";
                    p8is.SourceColumn = "Address";
                    p8is.Size = 250;
                    p8is.DbType = DbType.String;
                    insertStiCmd.Parameters.AddRange(new SQLiteParameter[] { p1is, p2is, p3is, p4is, p5is, p6is, p7is, p8is });
                }

                updateStiCmd.Transaction = tran;
                // The trailing [AutoUpdate] condition limits the update to rows whose AutoUpdate
                // column is nonzero. Rows holding 0 or NULL there keep their values, and the
                // statement then changes nothing without raising an error.
                updateStiCmd.CommandText = "UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ AND [AutoUpdate];";
                {
                    SQLiteParameter p2us = updateStiCmd.CreateParameter();
                    p2us.ParameterName = "@C_REG";
                    p2us.SourceColumn = "C_REG";
                    p2us.DbType = DbType.Int32;
                    SQLiteParameter p3us = updateStiCmd.CreateParameter();
                    p3us.ParameterName = "@C_RAJ";
                    p3us.SourceColumn = "C_RAJ";
                    p3us.DbType = DbType.Int32;
                    SQLiteParameter p4us = updateStiCmd.CreateParameter();
                    p4us.ParameterName = "@T_STI";
                    p4us.SourceColumn = "T_STI";
                    p4us.DbType = DbType.Int32;
                    SQLiteParameter p5us = updateStiCmd.CreateParameter();
                    p5us.ParameterName = "@C_STI";
                    p5us.SourceColumn = "C_STI";
                    p5us.Size = 10;
                    p5us.DbType = DbType.String;
                    SQLiteParameter p6us = updateStiCmd.CreateParameter();
                    p6us.ParameterName = "@NAME_STI";
                    p6us.SourceColumn = "NAME_STI";
                    p6us.Size = 250;
                    p6us.DbType = DbType.String;
                    SQLiteParameter p7us = updateStiCmd.CreateParameter();
                    p7us.ParameterName = "@NAME_RAJ";
                    p7us.SourceColumn = "NAME_RAJ";
                    p7us.Size = 250;
                    p7us.DbType = DbType.String;
                    SQLiteParameter p8us = updateStiCmd.CreateParameter();
                    p8us.ParameterName = "@Edrpou";
                    p8us.SourceColumn = "Edrpou";
                    p8us.Size = 10;
                    p8us.DbType = DbType.String;
                    SQLiteParameter p9us = updateStiCmd.CreateParameter();
                    p9us.ParameterName = "@Address";
                    p9us.SourceColumn = "Address";
                    p9us.Size = 250;
                    p9us.DbType = DbType.String;
                    // Parameters are added in a different order from the SQL text; the loop below
                    // assigns values through the name indexer, so it does not rely on their
                    // position in the collection.
                    updateStiCmd.Parameters.AddRange(new SQLiteParameter[] { p4us, p5us, p6us, p7us, p8us, p9us, p2us, p3us });
                }

                // Removal pass: look each key up, and only if a department with a code is found,
                // unlink its organizations and delete it.
                foreach (RemoveItem itm in _remove)
                {
                    // Null entries are skipped rather than failing.
                    if (null == itm)
                    {
                        continue;
                    }
                    selectCmd.Parameters["@C_REG"].Value = itm.C_REG;
                    selectCmd.Parameters["@C_RAJ"].Value = itm.C_RAJ;
                    string edrpou = null;
                    // iid stays 0 when no row matches, but it is only used after a row has been
                    // read, because edrpou is otherwise null.
                    long iid = 0;
                    // The lookup runs outside any try, so a failing select aborts UpdateData and
                    // rolls back everything. The reader is closed by its using block before the
                    // following writes run.
                    using (SQLiteDataReader rdr = selectCmd.ExecuteReader())
                    {
                        if (null == rdr)
                        {
                            continue;
                        }
                        if (rdr.Read())
                        {
                            // Convert.ToString turns a NULL Edrpou into an empty string, while a
                            // NULL ID makes Convert.ToInt64 throw, which aborts the whole update.
                            edrpou = Convert.ToString(rdr["Edrpou"]);
                            iid = Convert.ToInt64(rdr["ID"]);
                        }
                    }
                    // A department is removed only when it is found with a non-empty Edrpou; a
                    // missing row or a blank code leaves it and its organizations untouched.
                    if (!String.IsNullOrEmpty(edrpou))
                    {
                        //  Remove Inspection from the organization
                        try
                        {
                            // Organizations are unlinked before the department rows are deleted.
                            // Both steps swallow exceptions, so a failed clear does not stop the
                            // delete, and neither failure reaches Execute.
                            clearOrgCmd.Parameters["@InspectionId"].Value = iid;
                            clearOrgCmd.ExecuteNonQuery();
                        }
                        catch (Exception) { }
                        try
                        {
                            deleteCmd.Parameters["@C_REG"].Value = itm.C_REG;
                            deleteCmd.Parameters["@C_RAJ"].Value = itm.C_RAJ;
                            // Deletes every row with this key, while the clear above used only the
                            // ID of the first row read.
                            deleteCmd.ExecuteNonQuery();
                        }
                        catch (Exception) { }
                    }
                }

                // Upsert pass: an existing department is updated, and its organizations' code is
                // refreshed when the code changed; a missing one is inserted.
                foreach (DpiDepartment itm in _renew)
                {
                    if (null == itm)
                    {
                        continue;
                    }
                    selectCmd.Parameters["@C_REG"].Value = itm.C_REG;
                    selectCmd.Parameters["@C_RAJ"].Value = itm.C_RAJ;
                    string edrpou = null;
                    long iid = 0;
                    using (SQLiteDataReader rdr = selectCmd.ExecuteReader())
                    {
                        if (null == rdr)
                        {
                            continue;
                        }
                        if (rdr.Read())
                        {
                            edrpou = Convert.ToString(rdr["Edrpou"]);
                            iid = Convert.ToInt64(rdr["ID"]);
                        }
                    }
                    // Unlike the removal pass, this tests for null rather than empty. An existing
                    // row with a NULL or blank Edrpou yields an empty string and takes the update
                    // path; only a missing row leads to an insert.
                    if (edrpou != null)
                    {
                        // The comparison is ordinal. Example: stored 44116011 and new 44116011 are
                        // equal, so organizations are left alone; any difference rewrites their
                        // GnauEdrpou. This step runs whatever the AutoUpdate flag that
                        // updateStiCmd checks.
                        if (0 != String.CompareOrdinal(itm.Edrpou, edrpou))
                        {
                            try
                            {
                                updateOrgCmd.Parameters["@GnauEdrpou"].Value = itm.Edrpou;
                                updateOrgCmd.Parameters["@InspectionId"].Value = iid;
                                updateOrgCmd.ExecuteNonQuery();
                            }
                            catch (Exception) { }
                        }
                        try
                        {
                            // All eight values are reassigned for each item because the parameters
                            // are shared across iterations.
                            updateStiCmd.Parameters["@C_STI"].Value = itm.C_STI;
                            updateStiCmd.Parameters["@NAME_STI"].Value = itm.NAME_STI;
                            updateStiCmd.Parameters["@C_REG"].Value = itm.C_REG;
                            updateStiCmd.Parameters["@C_RAJ"].Value = itm.C_RAJ;
                            updateStiCmd.Parameters["@NAME_RAJ"].Value = itm.NAME_RAJ;
                            updateStiCmd.Parameters["@T_STI"].Value = itm.T_STI;
                            updateStiCmd.Parameters["@Edrpou"].Value = itm.Edrpou;
                            updateStiCmd.Parameters["@Address"].Value = itm.Address;
                            updateStiCmd.ExecuteNonQuery();
                        }
                        catch (Exception) { }
                    }
                    else
                    {
                        try
                        {
                            // Inserts the missing department with the same field values the update
                            // would use; a failing insert is ignored and the loop moves on.
                            insertStiCmd.Parameters["@C_STI"].Value = itm.C_STI;
                            insertStiCmd.Parameters["@NAME_STI"].Value = itm.NAME_STI;
                            insertStiCmd.Parameters["@C_REG"].Value = itm.C_REG;
                            insertStiCmd.Parameters["@C_RAJ"].Value = itm.C_RAJ;
                            insertStiCmd.Parameters["@NAME_RAJ"].Value = itm.NAME_RAJ;
                            insertStiCmd.Parameters["@T_STI"].Value = itm.T_STI;
                            insertStiCmd.Parameters["@Edrpou"].Value = itm.Edrpou;
                            insertStiCmd.Parameters["@Address"].Value = itm.Address;
                            insertStiCmd.ExecuteNonQuery();
                        }
                        catch (Exception) { }
                    }
                }
                // Commit is reached even when individual writes failed and were swallowed, so the
                // writes that succeeded are kept.
                tran.Commit();
            }
        }
    }
}
