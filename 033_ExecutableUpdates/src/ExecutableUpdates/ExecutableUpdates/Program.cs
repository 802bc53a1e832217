/*
 * Refreshes a table of departments in a SQLite database found next to a given path, and keeps the
 * organization rows that point at those departments consistent with it. Execute derives the
 * database path and calls UpdateData. It returns (0, null) on success, or (-1, exception) when an
 * exception escapes. UpdateData opens one connection and one transaction and prepares six
 * parameterized commands. It then runs a removal pass over _remove, an insert-or-update pass over
 * _renew, and commits at the end. Both passes look a department up by its C_REG and C_RAJ pair,
 * and the ID and Edrpou of the row they find decide which statements run.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    public class Program
    {
        /// <summary>
        /// Holds the full path of the database, which is set by Execute before UpdateData runs.
        /// GetUserConnection reads it, so calling UpdateData on a fresh instance without Execute
        /// would pass null.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// Only the directory part of userDbPath is used. The result tuple carries a status code
        /// and the exception that ended the run. Callers check the code rather than catching.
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
                // Any exception that leaves UpdateData lands here, including a failed open or a
                // failed department lookup. Because the transaction was never committed, the work
                // done so far in the database is not kept.
                return new Tuple<int, Exception>(-1, ex);
            }

            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Each call opens a new connection through ConnectionHelper. UpdateData disposes the one
        /// it gets, and it makes a single call per run.
        /// </summary>
        private SQLiteConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Lists departments to take out of the table, keyed by C_REG and C_RAJ. For each entry,
        /// the delete pass first detaches linked organizations and then deletes the department.
        /// With no entries, the delete pass does nothing.
        /// </summary>
        private readonly RemoveItem[] _remove = 
        {
        };

        /// <summary>
        /// Lists the target state of each department row. Every entry has C_REG 23 and the same
        /// Edrpou value. C_STI is not set in any initializer, so insert and update write whatever
        /// default DpiDepartment gives that property. An entry whose C_REG and C_RAJ pair is
        /// missing from the table is inserted, and one that is present is updated.
        /// </summary>
        private readonly DpiDepartment[] _renew =
        {
            new DpiDepartment {C_REG = 23, C_RAJ = 1, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ У М.ЧЕРКАСАХ (М. ЧЕРКАСИ)", NAME_RAJ = "М.ЧЕРКАСИ", T_STI = 2, Edrpou = "44131663", Address = "18002, М.ЧЕРКАСИ, ВУЛ. ХРЕЩАТИК, 235"},
            new DpiDepartment {C_REG = 23, C_RAJ = 4, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, СМІЛЯНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М.СМІЛА)", NAME_RAJ = "М.СМІЛА", T_STI = 6, Edrpou = "44131663", Address = "20702, М.СМIЛА, ВУЛ. НЕЗАЛЕЖНОСТI, 76"},
            new DpiDepartment {C_REG = 23, C_RAJ = 5, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, УМАНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М.УМАНЬ)", NAME_RAJ = "М.УМАНЬ", T_STI = 6, Edrpou = "44131663", Address = "20300, М.УМАНЬ, ПЛ. СОБОРНОСТI, 1А"},
            new DpiDepartment {C_REG = 23, C_RAJ = 6, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, КАНІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М.КАНІВ)", NAME_RAJ = "М.КАНІВ", T_STI = 6, Edrpou = "44131663", Address = "19000, М.КАНIВ, ВУЛ.206-ДИВIЗIЇ 10/А"},
            new DpiDepartment {C_REG = 23, C_RAJ = 7, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ВАТУТІНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М.ВАТУТІНЕ)", NAME_RAJ = "М.ВАТУТІНЕ", T_STI = 6, Edrpou = "44131663", Address = "20250, М.ВАТУТIНЕ, ВУЛ.ЗВЕНИГОРОДСЬКА, 12"},
            new DpiDepartment {C_REG = 23, C_RAJ = 8, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЗОЛОТОНІСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (М.ЗОЛОТОНОША)", NAME_RAJ = "М.ЗОЛОТОНОША", T_STI = 6, Edrpou = "44131663", Address = "19702, М.ЗОЛОТОНОША, ВУЛ. БЛАГОВIЩЕНСЬКА, 2"},
            new DpiDepartment {C_REG = 23, C_RAJ = 9, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ГОРОДИЩЕНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ГОРОДИЩЕНСЬКИЙ Р-Н)", NAME_RAJ = "ГОРОДИЩЕНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "19500, М.ГОРОДИЩЕ, ВУЛ.МИРУ,119"},
            new DpiDepartment {C_REG = 23, C_RAJ = 10, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ДРАБІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ДРАБІВСЬКИЙ Р-Н)", NAME_RAJ = "ДРАБІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "19800, СМТ.ДРАБIВ, ВУЛ. ЦЕНТРАЛЬНА, 69"},
            new DpiDepartment {C_REG = 23, C_RAJ = 11, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЖАШКІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЖАШКІВСЬКИЙ Р-Н)", NAME_RAJ = "ЖАШКІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "19201, М.ЖАШКIВ, ВУЛ. СОБОРНА, 60"},
            new DpiDepartment {C_REG = 23, C_RAJ = 12, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЗВЕНИГОРОДСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЗВЕНИГОРОДСЬКИЙ Р-Н)", NAME_RAJ = "ЗВЕНИГОРОДСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "20202, М.ЗВЕНИГОРОДКА, ВУЛ. МИХАЙЛА ГРУШЕВСЬКОГО, 142"},
            new DpiDepartment {C_REG = 23, C_RAJ = 13, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЗОЛОТОНІСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЗОЛОТОНІСЬКИЙ Р-Н)", NAME_RAJ = "ЗОЛОТОНІСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "19702, М.ЗОЛОТОНОША, ВУЛ. БЛАГОВIЩЕНСЬКА, 2"},
            new DpiDepartment {C_REG = 23, C_RAJ = 14, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, КОРСУНЬ-ШЕВЧЕНКІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (КОРСУНЬ-ШЕВЧЕНКІВСЬКИЙ Р-Н)", NAME_RAJ = "КОРСУНЬ-ШЕВЧЕНКІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "19400, М.КОРСУНЬ-ШЕВЧЕНКIВСЬКИЙ, ВУЛ. ЮВIЛЕЙНА, 30"},
            new DpiDepartment {C_REG = 23, C_RAJ = 15, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, КАНІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (КАНІВСЬКИЙ Р-Н)", NAME_RAJ = "КАНІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "19000, М.КАНIВ, ВУЛ.206-ДИВIЗIЇ 10/А"},
            new DpiDepartment {C_REG = 23, C_RAJ = 16, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, КАМ'ЯНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (КАМ'ЯНСЬКИЙ Р-Н)", NAME_RAJ = "КАМ'ЯНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "20801, М.КАМ'ЯНКА, ВУЛ. ДЕКАБРИСТIВ, 2"},
            new DpiDepartment {C_REG = 23, C_RAJ = 17, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, КАТЕРИНОПІЛЬСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (КАТЕРИНОПІЛЬСЬКИЙ Р-Н)", NAME_RAJ = "КАТЕРИНОПІЛЬСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "20500, СМТ.КАТЕРИНОПIЛЬ, ВУЛ. В'ЯЧЕСЛАВА ЧОРНОВОЛА, 1"},
            new DpiDepartment {C_REG = 23, C_RAJ = 18, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЛИСЯНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЛИСЯНСЬКИЙ Р-Н)", NAME_RAJ = "ЛИСЯНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "19301, СМТ.ЛИСЯНКА, ВУЛ. НЕЗАЛЕЖНОСТI, 25"},
            new DpiDepartment {C_REG = 23, C_RAJ = 19, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, МАНЬКІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (МАНЬКІВСЬКИЙ Р-Н)", NAME_RAJ = "МАНЬКІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "20100, СМТ.МАНЬКIВКА, ВУЛ. ШЕВЧЕНКА, 24"},
            new DpiDepartment {C_REG = 23, C_RAJ = 20, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, МОНАСТИРИЩЕНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (МОНАСТИРИЩЕНСЬКИЙ Р-Н)", NAME_RAJ = "МОНАСТИРИЩЕНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "19100, М.МОНАСТИРИЩЕ, ВУЛ.СОБОРНА,103"},
            new DpiDepartment {C_REG = 23, C_RAJ = 21, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, СМІЛЯНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (СМІЛЯНСЬКИЙ Р-Н)", NAME_RAJ = "СМІЛЯНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "20702, М.СМIЛА, ВУЛ. НЕЗАЛЕЖНОСТI, 76"},
            new DpiDepartment {C_REG = 23, C_RAJ = 22, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ТАЛЬНІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ТАЛЬНІВСЬКИЙ Р-Н)", NAME_RAJ = "ТАЛЬНІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "20400, М.ТАЛЬНЕ,ВУЛ.СОБОРНА,122"},
            new DpiDepartment {C_REG = 23, C_RAJ = 23, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, УМАНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (УМАНСЬКИЙ Р-Н)", NAME_RAJ = "УМАНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "20300, М.УМАНЬ, ПЛ. СОБОРНОСТI, 1А"},
            new DpiDepartment {C_REG = 23, C_RAJ = 24, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ХРИСТИНІВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ХРИСТИНІВСЬКИЙ Р-Н)", NAME_RAJ = "ХРИСТИНІВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "20001, М.ХРИСТИНIВКА, ВУЛ. ГОНТИ, 2"},
            new DpiDepartment {C_REG = 23, C_RAJ = 25, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЧЕРКАСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЧЕРКАСЬКИЙ Р-Н)", NAME_RAJ = "ЧЕРКАСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "18003, М.ЧЕРКАСИ, ВУЛ. В'ЯЧЕСЛАВА ЧОРНОВОЛА, 157"},
            new DpiDepartment {C_REG = 23, C_RAJ = 26, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЧОРНОБАЇВСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЧОРНОБАЇВСЬКИЙ Р-Н)", NAME_RAJ = "ЧОРНОБАЇВСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "19901, СМТ.ЧОРНОБАЙ, ПРОВ. СЛИНЬКА, 3"},
            new DpiDepartment {C_REG = 23, C_RAJ = 27, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЧИГИРИНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ЧИГИРИНСЬКИЙ Р-Н)", NAME_RAJ = "ЧИГИРИНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "20901, М.ЧИГИРИН, ВУЛ. БОГДАНА ХМЕЛЬНИЦЬКОГО, 25"},
            new DpiDepartment {C_REG = 23, C_RAJ = 28, NAME_STI = "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ШПОЛЯНСЬКА ДЕРЖАВНА ПОДАТКОВА ІНСПЕКЦІЯ (ШПОЛЯНСЬКИЙ Р-Н)", NAME_RAJ = "ШПОЛЯНСЬКИЙ Р-Н", T_STI = 6, Edrpou = "44131663", Address = "20603, М.ШПОЛА, ВУЛ.СОБОРНА,16"}
        };

        /// <summary>
        /// All writes share one transaction, so they become visible together at the commit at the
        /// end. Statement failures inside the passes are caught and ignored one by one. Failures in
        /// lookups, setup or the commit propagate, and then nothing is kept.
        /// </summary>
        private void UpdateData()
        {
            // The connection is disposed when this block ends, after the commit, whether the run
            // succeeded or threw.
            using (var cnn = GetUserConnection())
            {
                // If an exception leaves this block before Commit, disposing the uncommitted
                // transaction discards every change made in the run.
                using (var tr = cnn.BeginTransaction())
                {
                    // Each command is created once and reused for every item. Only parameter
                    // values change between executions, so values left over from the previous item
                    // are overwritten before each use.
                    using (var cmdSelect = cnn.CreateCommand())
                    using (var cmdDelete = cnn.CreateCommand())
                    using (var cmdUpdateOld = cnn.CreateCommand())
                    using (var cmdSetEdrpou = cnn.CreateCommand())
                    using (var cmdInsert = cnn.CreateCommand())
                    using (var cmdUpdate = cnn.CreateCommand())
                    {
                        #region cmdSelect
                        {
                            // Every command is enlisted in the same transaction so that its reads
                            // see the writes made earlier in this run.
                            cmdSelect.Transaction = tr;
                            // The lookup returns the whole row. The passes read only its Edrpou
                            // and ID columns, and they read them from the first matching row only.
                            cmdSelect.CommandText = "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";

                            var p1 = cmdSelect.CreateParameter();
                            p1.ParameterName = "@C_REG";
                            // SourceColumn only matters when a data adapter fills parameters from
                            // a row. Here the values are assigned by parameter name just before
                            // each execution.
                            p1.SourceColumn = "C_REG";
                            p1.DbType = DbType.Int32;

                            var p2 = cmdSelect.CreateParameter();
                            p2.ParameterName = "@C_RAJ";
                            p2.SourceColumn = "C_RAJ";
                            p2.DbType = DbType.Int32;

                            cmdSelect.Parameters.AddRange(new[]
                            {
                                p1, p2
                            });
                        }
                        #endregion

                        #region cmdDelete
                        {
                            cmdDelete.Transaction = tr;
                            // Removes every row matching the pair, even when more than one exists,
                            // while the lookup reads just the first.
                            cmdDelete.CommandText = "DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";

                            var p1 = cmdDelete.CreateParameter();
                            p1.ParameterName = "@C_REG";
                            p1.SourceColumn = "C_REG";
                            p1.DbType = DbType.Int32;

                            var p2 = cmdDelete.CreateParameter();
                            p2.ParameterName = "@C_RAJ";
                            p2.SourceColumn = "C_RAJ";
                            p2.DbType = DbType.Int32;

                            cmdDelete.Parameters.AddRange(new[]
                            {
                                p1, p2
                            });
                        }
                        #endregion

                        #region cmdUpdateOld
                        {
                            cmdUpdateOld.Transaction = tr;
                            // Unlinks the organizations that point at a department by ID, clearing
                            // both their link and their copied Edrpou. The delete pass runs this
                            // before deleting the department, so no organization is left referring
                            // to a missing row.
                            cmdUpdateOld.CommandText = @"UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [InspectionId]=@InspectionId;";

                            var iid = cmdUpdateOld.CreateParameter();
                            iid.ParameterName = "@InspectionId";
                            iid.SourceColumn = "InspectionId";
                            // The ID is typed Int64 to match the long that the passes read from
                            // the lookup.
                            iid.DbType = DbType.Int64;

                            cmdUpdateOld.Parameters.AddRange(new[]
                            {
                                iid
                            });
                        }
                        #endregion

                        #region cmdSetEdrpou
                        {
                            cmdSetEdrpou.Transaction = tr;
                            // Copies a department's new Edrpou into every organization linked to
                            // it by ID, so that organizations stay in step with the department
                            // row.
                            cmdSetEdrpou.CommandText = "UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";

                            var edrpou = cmdSetEdrpou.CreateParameter();
                            edrpou.ParameterName = "@GnauEdrpou";
                            edrpou.SourceColumn = "GnauEdrpou";
                            edrpou.DbType = DbType.String;
                            edrpou.Size = 10;

                            var id = cmdSetEdrpou.CreateParameter();
                            id.ParameterName = "@InspectionId";
                            id.SourceColumn = "InspectionId";
                            id.DbType = DbType.Int64;

                            cmdSetEdrpou.Parameters.AddRange(new[]
                            {
                                edrpou, id
                            });
                        }
                        #endregion

                        #region cmdInsert
                        {
                            cmdInsert.Transaction = tr;
                            // Adds a department missing from the table with all eight values taken
                            // from the _renew entry. Other columns such as AutoUpdate get whatever
                            // the schema defines for them.
                            cmdInsert.CommandText = "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) " +
                                                    "VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";

                            var p1 = cmdInsert.CreateParameter();
                            p1.ParameterName = "@C_REG";
                            p1.SourceColumn = "C_REG";
                            p1.DbType = DbType.Int32;
                            var p2 = cmdInsert.CreateParameter();
                            p2.ParameterName = "@C_RAJ";
                            p2.SourceColumn = "C_RAJ";
                            p2.DbType = DbType.Int32;
                            var p3 = cmdInsert.CreateParameter();
                            p3.ParameterName = "@T_STI";
                            p3.SourceColumn = "T_STI";
                            p3.DbType = DbType.Int32;
                            var p4 = cmdInsert.CreateParameter();
                            p4.ParameterName = "@C_STI";
                            p4.SourceColumn = "C_STI";
                            // C_STI is sent as a string, while C_REG, C_RAJ and T_STI are sent as
                            // integers.
                            p4.DbType = DbType.String;
                            p4.Size = 10;
                            var p5 = cmdInsert.CreateParameter();
                            p5.ParameterName = "@NAME_STI";
                            p5.SourceColumn = "NAME_STI";
                            p5.DbType = DbType.String;
                            p5.Size = 250;
                            var p6 = cmdInsert.CreateParameter();
                            p6.ParameterName = "@NAME_RAJ";
                            p6.SourceColumn = "NAME_RAJ";
                            p6.DbType = DbType.String;
                            p6.Size = 250;
                            var p7 = cmdInsert.CreateParameter();
                            p7.ParameterName = "@Edrpou";
                            p7.SourceColumn = "Edrpou";
                            p7.DbType = DbType.String;
                            p7.Size = 10;
                            var p8 = cmdInsert.CreateParameter();
                            p8.ParameterName = "@Address";
                            p8.SourceColumn = "Address";
                            p8.DbType = DbType.String;
                            p8.Size = 250;

                            cmdInsert.Parameters.AddRange(new[]
                            {
                                p1, p2, p3, p4, p5, p6, p7, p8
                            });
                        }
                        #endregion

                        #region cmdUpdate
                        {
                            cmdUpdate.Transaction = tr;
                            // The [AutoUpdate] condition limits the update to rows whose
                            // AutoUpdate value is true in SQLite terms. Rows where it is 0 or NULL
                            // keep their stored values, even though the loop still runs this
                            // statement for them.
                            cmdUpdate.CommandText = "UPDATE [GNAUDepartments] SET " +
                                                    "[T_STI]=@T_STI, " +
                                                    "[C_STI]=@C_STI, " +
                                                    "[NAME_STI]=@NAME_STI, " +
                                                    "[NAME_RAJ]=@NAME_RAJ, " +
                                                    "[Edrpou]=@Edrpou, " +
                                                    "[Address]=@Address " +
                                                    "WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ AND [AutoUpdate];";

                            var wreg = cmdUpdate.CreateParameter();
                            wreg.ParameterName = "@C_REG";
                            wreg.SourceColumn = "C_REG";
                            wreg.DbType = DbType.Int32;
                            var wraj = cmdUpdate.CreateParameter();
                            wraj.ParameterName = "@C_RAJ";
                            wraj.SourceColumn = "C_RAJ";
                            wraj.DbType = DbType.Int32;
                            var dT_STI = cmdUpdate.CreateParameter();
                            dT_STI.ParameterName = "@T_STI";
                            dT_STI.SourceColumn = "T_STI";
                            dT_STI.DbType = DbType.Int32;
                            var dC_STI = cmdUpdate.CreateParameter();
                            dC_STI.ParameterName = "@C_STI";
                            dC_STI.SourceColumn = "C_STI";
                            dC_STI.DbType = DbType.String;
                            dC_STI.Size = 10;
                            var dNAME_STI = cmdUpdate.CreateParameter();
                            dNAME_STI.ParameterName = "@NAME_STI";
                            dNAME_STI.SourceColumn = "NAME_STI";
                            dNAME_STI.DbType = DbType.String;
                            dNAME_STI.Size = 250;
                            var dNAME_RAJ = cmdUpdate.CreateParameter();
                            dNAME_RAJ.ParameterName = "@NAME_RAJ";
                            dNAME_RAJ.SourceColumn = "NAME_RAJ";
                            dNAME_RAJ.DbType = DbType.String;
                            dNAME_RAJ.Size = 250;
                            var dEdrpou = cmdUpdate.CreateParameter();
                            dEdrpou.ParameterName = "@Edrpou";
                            dEdrpou.SourceColumn = "Edrpou";
                            dEdrpou.DbType = DbType.String;
                            dEdrpou.Size = 10;
                            var dAddress = cmdUpdate.CreateParameter();
                            dAddress.ParameterName = "@Address";
                            dAddress.SourceColumn = "Address";
                            dAddress.DbType = DbType.String;
                            dAddress.Size = 250;

                            // Parameters are looked up by name when values are assigned, so their
                            // order in this list does not tie them to the placeholders.
                            cmdUpdate.Parameters.AddRange(new[]
                            {
                                dT_STI, dC_STI, dNAME_STI, dNAME_RAJ, dEdrpou, dAddress,
                                wreg, wraj
                            });
                        }
                        #endregion


                        #region DELETE
                        // The removal pass runs before the insert-or-update pass. A pair listed in
                        // both would therefore be deleted first and then inserted again.
                        foreach (var item in _remove)
                        {
                            // Null entries are skipped so that the property reads below cannot
                            // throw.
                            if (item == null) continue;
                            
                            cmdSelect.Parameters["@C_REG"].Value = item.C_REG;
                            cmdSelect.Parameters["@C_RAJ"].Value = item.C_RAJ;
                            // These defaults remain when the lookup finds no row, and the check
                            // below uses that to skip the item.
                            string edrpou = null;
                            long id = 0;
                            // The using block closes the reader before any write command runs for
                            // this item.
                            using (var rdr = cmdSelect.ExecuteReader())
                            {
                                if (rdr == null) continue;
                                // Only the first matching row is read. If duplicates exist,
                                // organizations linked to the other rows are not unlinked, even
                                // though the delete removes them all.
                                if (rdr.Read())
                                    unchecked
                                {
                                    edrpou = Convert.ToString(rdr["Edrpou"]);
                                    id = Convert.ToInt64(rdr["ID"]);
                                }
                            }
                            
                            // Skips items with no matching row. Convert.ToString turns a DBNull
                            // Edrpou into an empty string, so a row with a NULL Edrpou is skipped
                            // here too and is neither unlinked nor deleted.
                            if (string.IsNullOrEmpty(edrpou)) continue;
                            try
                            {
                                // An error here is swallowed and the delete below still runs,
                                // which can leave organizations pointing at a removed ID.
                                cmdUpdateOld.Parameters["@InspectionId"].Value = id;
                                cmdUpdateOld.ExecuteNonQuery();
                            }
                            catch (Exception) { 
                            }

                            try
                            {
                                // A failed delete is ignored and the loop moves to the next item.
                                // The transaction still commits the rest.
                                cmdDelete.Parameters["@C_REG"].Value = item.C_REG;
                                cmdDelete.Parameters["@C_RAJ"].Value = item.C_RAJ;
                                cmdDelete.ExecuteNonQuery();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        #endregion

                        #region UPDATE/INSERT
                        // Each entry is looked up first. The result decides between an insert and
                        // an update, plus an optional Edrpou push to organizations.
                        foreach (var item in _renew)
                        {
                            if (item == null) continue;

                            cmdSelect.Parameters["@C_REG"].Value = item.C_REG;
                            cmdSelect.Parameters["@C_RAJ"].Value = item.C_RAJ;
                            string edrpou = null;
                            long id = 0;
                            // If ExecuteReader throws here, for example because the table is
                            // missing, the exception leaves UpdateData and the whole run is
                            // discarded.
                            using (var rdr = cmdSelect.ExecuteReader())
                            {
                                if (rdr == null)
                                    continue;

                                // With duplicate rows for a pair, the first row's ID is the one
                                // whose organizations get the new Edrpou.
                                if (rdr.Read())
                                    unchecked
                                    {
                                        edrpou = Convert.ToString(rdr["Edrpou"]);
                                        id = Convert.ToInt64(rdr["ID"]);
                                    }
                            }

                            // edrpou stays null only when no row matched, because Convert.ToString
                            // maps a DBNull column to an empty string. For example, if the pair
                            // 23/4 is absent, the entry is inserted. If it exists with Edrpou
                            // NULL, it takes the else branch.
                            if (edrpou == null)
                            {
                                
                                try
                                {
                                    // C_STI comes from the entry even though no _renew initializer
                                    // sets it.
                                    cmdInsert.Parameters["@C_STI"].Value = item.C_STI;
                                    cmdInsert.Parameters["@NAME_STI"].Value = item.NAME_STI;
                                    cmdInsert.Parameters["@C_REG"].Value = item.C_REG;
                                    cmdInsert.Parameters["@C_RAJ"].Value = item.C_RAJ;
                                    cmdInsert.Parameters["@NAME_RAJ"].Value = item.NAME_RAJ;
                                    cmdInsert.Parameters["@T_STI"].Value = item.T_STI;
                                    cmdInsert.Parameters["@Edrpou"].Value = item.Edrpou;
                                    cmdInsert.Parameters["@Address"].Value = item.Address;
                                    // A failed insert, such as a constraint violation, is ignored,
                                    // and that department is simply not added.
                                    cmdInsert.ExecuteNonQuery();
                                }
                                catch (Exception)
                                { }
                            }
                            else
                            {
                                // The comparison is ordinal, so it is exact and case-sensitive. A
                                // stored empty string, which is also what a NULL column becomes,
                                // differs from any non-empty item.Edrpou, so organizations linked
                                // to that ID are updated. Equal values skip this step.
                                if (string.CompareOrdinal(item.Edrpou, edrpou) != 0)
                                {
                                    try
                                    {
                                        // This runs whether or not the department row itself
                                        // changes below. The organizations' GnauEdrpou can
                                        // therefore change while a row with AutoUpdate off keeps
                                        // its old Edrpou.
                                        cmdSetEdrpou.Parameters["@GnauEdrpou"].Value = item.Edrpou;
                                        cmdSetEdrpou.Parameters["@InspectionId"].Value = id;
                                        cmdSetEdrpou.ExecuteNonQuery();
                                    }
                                    catch (Exception) { }
                                }
                                // This runs for every existing row, but the [AutoUpdate] condition
                                // in the statement decides whether anything changes. A row with
                                // AutoUpdate off is left unchanged without an error.
                                try
                                {
                                    cmdUpdate.Parameters["@C_STI"].Value = item.C_STI;
                                    cmdUpdate.Parameters["@NAME_STI"].Value = item.NAME_STI;
                                    cmdUpdate.Parameters["@C_REG"].Value = item.C_REG;
                                    cmdUpdate.Parameters["@C_RAJ"].Value = item.C_RAJ;
                                    cmdUpdate.Parameters["@NAME_RAJ"].Value = item.NAME_RAJ;
                                    cmdUpdate.Parameters["@T_STI"].Value = item.T_STI;
                                    cmdUpdate.Parameters["@Edrpou"].Value = item.Edrpou;
                                    cmdUpdate.Parameters["@Address"].Value = item.Address;
                                    // A zero row count, for example when AutoUpdate is off, is not
                                    // checked, and a thrown error is ignored.
                                    cmdUpdate.ExecuteNonQuery();
                                }
                                catch (Exception) { }
                            }
                            
                        }
                        #endregion

                    }

                    // This is reached only when both passes finish without an uncaught exception.
                    // The statement failures swallowed above do not stop the commit, so partial
                    // results are kept.
                    tr.Commit();
                }
            }
        }
    }
}
