/*
 * Applies a fixed set of tax-inspection department records to the local SQLite database named
 * "user" and keeps the organization links in step with them. Execute works out the database path,
 * runs UpdateData, and turns any escaping exception into a (-1, exception) result instead of
 * throwing. UpdateData opens one connection and one transaction, prepares six parameterised
 * commands, then walks _remove followed by _renew, matching rows in GNAUDepartments by the pair
 * C_REG and C_RAJ. Organizations rows are cleared or re-pointed through their GnauEdrpou and
 * InspectionId columns before the department rows change, and all of it is committed together at
 * the end.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    /// <summary>
    /// Key of a department row to delete; only the pair of codes is needed because the removal path
    /// looks up the row's Edrpou itself.
    /// </summary>
    public class RemoveItem
    {
        /// <summary>
        /// Matched against the C_RAJ column together with C_REG; neither field alone identifies a
        /// row.
        /// </summary>
        public int C_RAJ;

        public int C_REG;
    }

    /// <summary>
    /// One department record as it should appear in GNAUDepartments; the removal loop never uses
    /// it, only the insert and update paths do.
    /// </summary>
    public class DpiDepartment
    {
        /// <summary>
        /// Derived, not stored in the object: UpdateData writes this text into the C_STI column so
        /// the column always matches the two codes held in the array.
        /// </summary>
        public string C_STI
        {
            // Each code is padded to at least two digits, so C_REG=2, C_RAJ=31 gives "0231" and
            // C_REG=28, C_RAJ=0 gives "2800"; a code of 100 or more is not cut and would give a
            // longer string.
            get { return $"{C_REG:00}{C_RAJ:00}"; }
        }

        public string NAME_STI { get; set; }
        public int C_REG { get; set; }
        public int C_RAJ { get; set; }
        public string NAME_RAJ { get; set; }
        /// <summary>
        /// Stored as is in the T_STI column; entries that share C_REG and other fields can still
        /// differ here.
        /// </summary>
        public int T_STI { get; set; }
        /// <summary>
        /// Compared ordinally with the stored Edrpou to decide whether linked Organizations rows
        /// must be moved to this value; several entries may share one value.
        /// </summary>
        public string Edrpou { get; set; }
        public string Address { get; set; }
    }


    /// <summary>
    /// Holds the data to apply and the routine that applies it; an instance is meant for one
    /// Execute call, since Execute sets _userDbPath before UpdateData reads it.
    /// </summary>
    public class Program
    {
        #region [ Timeframe ]
        /// <summary>
        /// Entries listed here are handled before _renew: their linked organizations are cleared
        /// and their department rows deleted.
        /// </summary>
        private readonly RemoveItem[] _remove = new RemoveItem[]
        {
        };


        /// <summary>
        /// Target state for each listed department, keyed by C_REG and C_RAJ; a missing row is
        /// inserted, an existing one is updated. Entries (28, 0) and (28, 10) share name and Edrpou
        /// but are separate rows because the key differs.
        /// </summary>
        private readonly DpiDepartment[] _renew = new[]
        {
            new DpiDepartment
            {
                // For this entry C_STI evaluates to "0231", which is what the insert or update
                // writes to that column.
                C_REG = 2, C_RAJ = 31, NAME_STI =
                    "ГОЛОВНЕ УПРАВЛІННЯ ДПС У ВІННИЦЬКІЙ ОБЛАСТІ, ХМІЛЬНИЦЬКЕ УПРАВЛІННЯ, ХМІЛЬНИЦЬКА ДПІ (М.ХМІЛЬНИК )",
                NAME_RAJ = "М.ХМІЛЬНИК", T_STI = 6, Address = "22000, М.ХМIЛЬНИК, ПРОСПЕКТ СВОБОДИ, 25",
                Edrpou = "39402165"
            },
            new DpiDepartment
            {
                C_REG = 26, C_RAJ = 50, NAME_STI =
                    "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У ГОЛОСІЇВСЬКОМУ РАЙОНІ (ГОЛОСІЇВСЬКИЙ РАЙОН М.КИЄВА)",
                NAME_RAJ = "ГОЛОСІЇВСЬКИЙ Р-Н М.КИЄВА", T_STI = 2,
                Address = "01033, М.КИЇВ, ВУЛ.ЖИЛЯНСЬКА,23", Edrpou = "39439980"
            },
            new DpiDepartment
            {
                C_REG = 26, C_RAJ = 51, NAME_STI =
                    "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У ДАРНИЦЬКОМУ РАЙОНІ (ДАРНИЦЬКИЙ РАЙОН М.КИЄВА)",
                NAME_RAJ = "ДАРНИЦЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Address = "02068, М.КИЇВ, ВУЛ.КОШИЦЯ,3",
                Edrpou = "39439980"
            },
            new DpiDepartment
            {
                C_REG = 26, C_RAJ = 52, NAME_STI =
                    "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У ДЕСНЯНСЬКОМУ РАЙОНІ (ДЕСНЯНСЬКИЙ РАЙОН М.КИЄВА)",
                NAME_RAJ = "ДЕСНЯНСЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Address = "02217, М.КИЇВ, ВУЛ. ЗАКРЕВСЬКОГО, 41",
                Edrpou = "39439980"
            },
            new DpiDepartment
            {
                C_REG = 26, C_RAJ = 53, NAME_STI =
                    "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У ДНІПРОВСЬКОМУ РАЙОНІ (ДНІПРОВСЬКИЙ РАЙОН М.КИЄВА)",
                NAME_RAJ = "ДНІПРОВСЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Address = "02094, М.КИЇВ, Б-Р ВЕРХОВНОЇ РАДИ, 24-б",
                Edrpou = "39439980"
            },
            new DpiDepartment
            {
                C_REG = 26, C_RAJ = 54, NAME_STI =
                    "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ В ОБОЛОНСЬКОМУ РАЙОНІ (ОБОЛОНСЬКИЙ РАЙОН М.КИЄВА)",
                NAME_RAJ = "ОБОЛОНСЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Address = "04213, М.КИЇВ, ПР-Т ГЕРОЇВ СТАЛIНГРАДУ, 58",
                Edrpou = "39439980"
            },
            new DpiDepartment
            {
                C_REG = 26, C_RAJ = 55, NAME_STI =
                    "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У ПЕЧЕРСЬКОМУ РАЙОНІ (ПЕЧЕРСЬКИЙ РАЙОН М.КИЄВА)",
                NAME_RAJ = "ПЕЧЕРСЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Address = "01011, М.КИЇВ, ВУЛ. ЛЄСКОВА, 4",
                Edrpou = "39439980"
            },
            new DpiDepartment
            {
                C_REG = 26, C_RAJ = 56, NAME_STI =
                    "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У ПОДІЛЬСЬКОМУ РАЙОНІ (ПОДІЛЬСЬКИЙ РАЙОН М.КИЄВА)",
                NAME_RAJ = "ПОДІЛЬСЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Address = "04080, М.КИЇВ, ВУЛ. ТУРОВСЬКА, 12",
                Edrpou = "39439980"
            },
            new DpiDepartment
            {
                C_REG = 26, C_RAJ = 57, NAME_STI =
                    "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У СВЯТОШИНСЬКОМУ РАЙОНІ (СВЯТОШИНСЬКИЙ РАЙОН М.КИЄВА)",
                NAME_RAJ = "СВЯТОШИНСЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Address = "03115, М.КИЇВ, ВУЛ. КОТЕЛЬНИКОВА, 14",
                Edrpou = "39439980"
            },
            new DpiDepartment
            {
                C_REG = 26, C_RAJ = 58, NAME_STI =
                    "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У СОЛОМ'ЯНСЬКОМУ РАЙОНІ (СОЛОМ'ЯНСЬКИЙ РАЙОН М.КИЄВА)",
                NAME_RAJ = "СОЛОМ'ЯНСЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Address = "03151, М.КИЇВ, ВУЛ. СМIЛЯНСЬКА, 6",
                Edrpou = "39439980"
            },
            new DpiDepartment
            {
                C_REG = 26, C_RAJ = 59, NAME_STI =
                    "ГОЛОВНЕ УПРАВЛІННЯ ДПС У М.КИЄВІ, ДПІ У ШЕВЧЕНКІВСЬКОМУ РАЙОНІ (ШЕВЧЕНКІВСЬКИЙ РАЙОН М.КИЄВА)",
                NAME_RAJ = "ШЕВЧЕНКІВСЬКИЙ Р-Н М.КИЄВА", T_STI = 2, Address = "03056, М.КИЇВ, ПРОВУЛОК ПОЛIТЕХНIЧНИЙ, БУД.5А",
                Edrpou = "39439980"
            },
            new DpiDepartment
            {
                C_REG = 28, C_RAJ = 0, NAME_STI = "ОФІС ВЕЛИКИХ ПЛАТНИКІВ ПОДАТКІВ ДПС",
                NAME_RAJ = "ШЕВЧЕНКІВСЬКИЙ Р-Н М.КИЄВА", T_STI = 1, Address = "04119, М.КИЇВ, ВУЛ. ДЕГТЯРIВСЬКА,11 Г",
                Edrpou = "39440996"
            },
            new DpiDepartment
            {
                C_REG = 28, C_RAJ = 1, NAME_STI = "ДНІПРОПЕТРОВСЬКЕ УПРАВЛІННЯ ОФІСУ ВЕЛИКИХ ПЛАТНИКІВ ПОДАТКІВ ДПС",
                NAME_RAJ = "М.ДНІПРО", T_STI = 8, Address = "49600, М.ДНIПРО,  ПР-Т. ОЛЕКСАНДРА ПОЛЯ, БУД. 57",
                Edrpou = "40980025"
            },
            new DpiDepartment
            {
                C_REG = 28, C_RAJ = 4, NAME_STI = "ЗАПОРІЗЬКЕ УПРАВЛІННЯ ОФІСУ ВЕЛИКИХ ПЛАТНИКІВ ПОДАТКІВ ДПС",
                NAME_RAJ = "М.ЗАПОРІЖЖЯ", T_STI = 8, Address = "69035, М.ЗАПОРIЖЖЯ, ПР-Т. СОБОРНИЙ , БУД.190-А",
                Edrpou = "40980046"
            },
            new DpiDepartment
            {
                C_REG = 28, C_RAJ = 6, NAME_STI = "ЛЬВІВСЬКЕ  УПРАВЛІННЯ ОФІСУ ВЕЛИКИХ ПЛАТНИКІВ ПОДАТКІВ ДПС",
                NAME_RAJ = "М.ЛЬВІВ", T_STI = 8, Address = "79003, М.ЛЬВIВ, ВУЛ. СТРИЙСЬКА, БУД. 35",
                Edrpou = "40980088"
            },
            new DpiDepartment
            {
                C_REG = 28, C_RAJ = 8, NAME_STI = "ОДЕСЬКЕ УПРАВЛІННЯ ОФІСУ ВЕЛИКИХ ПЛАТНИКІВ ПОДАТКІВ ДПС",
                NAME_RAJ = "М.ОДЕСА", T_STI = 8, Address = "65058, М.ОДЕСА, ПР-Т. ШЕВЧЕНКА,  БУД. 15/1",
                Edrpou = "40980109"
            },
            new DpiDepartment
            {
                C_REG = 28, C_RAJ = 9, NAME_STI = "ХАРКІВСЬКЕ  УПРАВЛІННЯ ОФІСУ ВЕЛИКИХ ПЛАТНИКІВ ПОДАТКІВ ДПС",
                NAME_RAJ = "М.ХАРКІВ", T_STI = 8, Address = "61052, М.ХАРКIВ, ВУЛ. БЛАГОВIЩЕНСЬКА, БУД. 30",
                Edrpou = "40980123"
            },
            new DpiDepartment
            {
                C_REG = 28, C_RAJ = 10, NAME_STI = "ОФІС ВЕЛИКИХ ПЛАТНИКІВ ПОДАТКІВ ДПС",
                NAME_RAJ = "ШЕВЧЕНКІВСЬКИЙ Р-Н М.КИЄВА", T_STI = 8, Address = "04119, М.КИЇВ, ВУЛ. ДЕГТЯРIВСЬКА,11 Г",
                Edrpou = "39440996"
            }
        };
        #endregion

        /// <summary>
        /// Returns 0 with a null exception when the whole update is committed, or -1 with the
        /// exception that stopped it; no exception leaves this method.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            // Only the directory of the given path is used; the database is the file named "user"
            // in that folder, so passing the path of any file in that folder gives the same
            // result.
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");

            try
            {
                // Missing database file, failed open after its retries, the transaction start or
                // the commit all surface here as the -1 result.
                UpdateData();
            }
            catch (Exception ex)
            {
                return new Tuple<int, Exception>(-1, ex);
            }

            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Set only by Execute; GetUserConnection reads it, so calling UpdateData without Execute
        /// first would pass a null path.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// ConnectionHelper.Open throws FileNotFoundException when the file does not exist and
        /// retries a failed open several times with growing pauses before rethrowing.
        /// </summary>
        private SQLiteConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Runs both loops inside one transaction; Commit is the last step, so an exception thrown
        /// outside the per-statement catch blocks disposes the transaction uncommitted and none of
        /// the changes are kept.
        /// </summary>
        private void UpdateData()
        {
            using (var connection = GetUserConnection())
            {
                // Every command below is bound to this transaction; a command without it would run
                // outside the pending changes.
                using (var trans = connection.BeginTransaction())
                {
                    // Six commands are created once and reused for every item; only their
                    // parameter values change between executions.
                    using (var check = connection.CreateCommand())
                    {
                        using (var remove = connection.CreateCommand())
                        {
                            using (var reset = connection.CreateCommand())
                            {
                                using (var setup = connection.CreateCommand())
                                {
                                    using (var insert = connection.CreateCommand())
                                    {
                                        using (var update = connection.CreateCommand())
                                        {
                                            #region Подготовка команд
                                            // Lookup by key; both loops use it to learn whether
                                            // the department exists and what its current Edrpou
                                            // and ID are.
                                            check.Transaction = trans;
                                            check.CommandText =
                                                "SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                                            var checkC_REG = check.CreateParameter();
                                            checkC_REG.ParameterName = "@C_REG";
                                            // SourceColumn only matters to a data adapter; here
                                            // each Value is set by hand before the command runs.
                                            checkC_REG.SourceColumn = "C_REG";
                                            checkC_REG.DbType = DbType.Int32;

                                            var checkC_RAJ = check.CreateParameter();
                                            checkC_RAJ.ParameterName = "@C_RAJ";
                                            checkC_RAJ.SourceColumn = "C_RAJ";
                                            checkC_RAJ.DbType = DbType.Int32;
                                            
                                            // The same two parameter objects are reassigned for
                                            // every item in both loops, so each lookup sees only
                                            // the current item's key.
                                            check.Parameters.AddRange(new[] { checkC_REG, checkC_RAJ });

                                            // Deletes every row with the given key, not just the
                                            // first one the lookup reads.
                                            remove.Transaction = trans;
                                            remove.CommandText =
                                                "DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                                            var removeC_REG = remove.CreateParameter();
                                            removeC_REG.ParameterName = "@C_REG";
                                            removeC_REG.SourceColumn = "C_REG";
                                            removeC_REG.DbType = DbType.Int32;

                                            var removeC_RAJ = remove.CreateParameter();
                                            removeC_RAJ.ParameterName = "@C_RAJ";
                                            removeC_RAJ.SourceColumn = "C_RAJ";
                                            removeC_RAJ.DbType = DbType.Int32;
                                            
                                            remove.Parameters.AddRange(new[] { removeC_REG, removeC_RAJ });

                                            // Unlinks every organization that points to a given
                                            // Edrpou by clearing both InspectionId and GnauEdrpou;
                                            // it matches on Edrpou, not on the department ID, so
                                            // organizations tied to other departments sharing that
                                            // Edrpou are cleared as well.
                                            reset.Transaction = trans;
                                            reset.CommandText =
                                                "UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [GnauEdrpou]=@GnauEdrpou;";
                                            var resetGnauEdrpou = reset.CreateParameter();
                                            resetGnauEdrpou.ParameterName = "@GnauEdrpou";
                                            resetGnauEdrpou.SourceColumn = "GnauEdrpou";
                                            resetGnauEdrpou.DbType = DbType.String;
                                            // Size caps the declared text length of the value at
                                            // 10 characters.
                                            resetGnauEdrpou.Size = 10;
                                            
                                            reset.Parameters.AddRange(new[] { resetGnauEdrpou });

                                            // Re-points organizations whose InspectionId is the
                                            // department's ID to a new Edrpou; the InspectionId
                                            // link itself is left unchanged.
                                            setup.Transaction = trans;
                                            setup.CommandText =
                                                "UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";
                                            var setupGnauEdrpou = setup.CreateParameter();
                                            setupGnauEdrpou.ParameterName = "@GnauEdrpou";
                                            setupGnauEdrpou.SourceColumn = "GnauEdrpou";
                                            setupGnauEdrpou.DbType = DbType.String;
                                            setupGnauEdrpou.Size = 10;

                                            var setupInspectionId = setup.CreateParameter();
                                            setupInspectionId.ParameterName = "@InspectionId";
                                            setupInspectionId.SourceColumn = "InspectionId";
                                            // Int64 because the department ID is read with
                                            // Convert.ToInt64 in the renew loop.
                                            setupInspectionId.DbType = DbType.Int64;
                                            
                                            setup.Parameters.AddRange(new[] { setupGnauEdrpou, setupInspectionId });

                                            // Adds a new department row with all eight values; the
                                            // AutoUpdate column is not set here, so it takes
                                            // whatever the table gives it.
                                            insert.Transaction = trans;
                                            insert.CommandText =
                                                "INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";
                                            var insertC_REG = insert.CreateParameter();
                                            insertC_REG.ParameterName = "@C_REG";
                                            insertC_REG.SourceColumn = "C_REG";
                                            insertC_REG.DbType = DbType.Int32;
                                            var insertC_RAJ = insert.CreateParameter();
                                            insertC_RAJ.ParameterName = "@C_RAJ";
                                            insertC_RAJ.SourceColumn = "C_RAJ";
                                            insertC_RAJ.DbType = DbType.Int32;
                                            var insertT_STI = insert.CreateParameter();
                                            insertT_STI.ParameterName = "@T_STI";
                                            insertT_STI.SourceColumn = "T_STI";
                                            insertT_STI.DbType = DbType.Int32;

                                            // Fed from the computed C_STI property, so the stored
                                            // code is always rebuilt from C_REG and C_RAJ.
                                            var insertC_STI = insert.CreateParameter();
                                            insertC_STI.ParameterName = "@C_STI";
                                            insertC_STI.SourceColumn = "C_STI";
                                            insertC_STI.DbType = DbType.String;
                                            insertC_STI.Size = 10;

                                            var insertNAME_STI = insert.CreateParameter();
                                            insertNAME_STI.ParameterName = "@NAME_STI";
                                            insertNAME_STI.SourceColumn = "NAME_STI";
                                            insertNAME_STI.DbType = DbType.String;
                                            insertNAME_STI.Size = 250;

                                            var insertNAME_RAJ = insert.CreateParameter();
                                            insertNAME_RAJ.ParameterName = "@NAME_RAJ";
                                            insertNAME_RAJ.SourceColumn = "NAME_RAJ";
                                            insertNAME_RAJ.DbType = DbType.String;
                                            insertNAME_RAJ.Size = 250;

                                            var insertEdrpou = insert.CreateParameter();
                                            insertEdrpou.ParameterName = "@Edrpou";
                                            insertEdrpou.SourceColumn = "Edrpou";
                                            insertEdrpou.DbType = DbType.String;
                                            insertEdrpou.Size = 10;

                                            var insertAddress = insert.CreateParameter();
                                            insertAddress.ParameterName = "@Address";
                                            insertAddress.SourceColumn = "Address";
                                            insertAddress.DbType = DbType.String;
                                            insertAddress.Size = 250;
                                           
                                            insert.Parameters.AddRange(new[]
                                                {
                                                    insertC_REG, insertC_RAJ, insertT_STI, insertC_STI,
                                                    insertNAME_STI, insertNAME_RAJ, insertEdrpou, insertAddress
                                                }
                                            );

                                            // Overwrites every descriptive column of a department,
                                            // but the AutoUpdate condition makes it touch only
                                            // rows where that column is true, so rows with it off
                                            // keep their stored values.
                                            update.Transaction = trans;
                                            update.CommandText =
                                                "UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ AND [AutoUpdate];";
                                            var updateC_REG = update.CreateParameter();
                                            updateC_REG.ParameterName = "@C_REG";
                                            updateC_REG.SourceColumn = "C_REG";
                                            updateC_REG.DbType = DbType.Int32;
                                            var updateC_RAJ = update.CreateParameter();
                                            updateC_RAJ.ParameterName = "@C_RAJ";
                                            updateC_RAJ.SourceColumn = "C_RAJ";
                                            updateC_RAJ.DbType = DbType.Int32;
                                            var updateT_STI = update.CreateParameter();
                                            updateT_STI.ParameterName = "@T_STI";
                                            updateT_STI.SourceColumn = "T_STI";
                                            updateT_STI.DbType = DbType.Int32;

                                            var updateC_STI = update.CreateParameter();
                                            updateC_STI.ParameterName = "@C_STI";
                                            updateC_STI.SourceColumn = "C_STI";
                                            updateC_STI.DbType = DbType.String;
                                            updateC_STI.Size = 10;

                                            var updateNAME_STI = update.CreateParameter();
                                            updateNAME_STI.ParameterName = "@NAME_STI";
                                            updateNAME_STI.SourceColumn = "NAME_STI";
                                            updateNAME_STI.DbType = DbType.String;
                                            updateNAME_STI.Size = 250;

                                            var updateNAME_RAJ = update.CreateParameter();
                                            updateNAME_RAJ.ParameterName = "@NAME_RAJ";
                                            updateNAME_RAJ.SourceColumn = "NAME_RAJ";
                                            updateNAME_RAJ.DbType = DbType.String;
                                            updateNAME_RAJ.Size = 250;

                                            var updateEdrpou = update.CreateParameter();
                                            updateEdrpou.ParameterName = "@Edrpou";
                                            updateEdrpou.SourceColumn = "Edrpou";
                                            updateEdrpou.DbType = DbType.String;
                                            updateEdrpou.Size = 10;

                                            var updateAddress = update.CreateParameter();
                                            updateAddress.ParameterName = "@Address";
                                            updateAddress.SourceColumn = "Address";
                                            updateAddress.DbType = DbType.String;
                                            updateAddress.Size = 250;
                                            
                                            // Parameters bind by name, so their order here need
                                            // not follow the order in the SQL text.
                                            update.Parameters.AddRange(new[]
                                                {
                                                    updateT_STI, updateC_STI, updateNAME_STI, updateNAME_RAJ, updateEdrpou, updateAddress,
                                                    updateC_REG, updateC_RAJ
                                                }
                                            );
                                            #endregion
                                            // Each removal runs lookup, unlink, delete in that
                                            // order so organizations lose their link before the
                                            // department row is gone.
                                            foreach (var item in _remove)
                                            {
                                                // Null slots in the array are skipped rather than
                                                // stopping the loop.
                                                if (item == null) continue;
                                                
                                                checkC_REG.Value = item.C_REG;
                                                checkC_RAJ.Value = item.C_RAJ;

                                                // Stays null when no row matches, which makes the
                                                // item a no-op below.
                                                string oldEdrpou = null;
                                                using (var dr = check.ExecuteReader())
                                                {
                                                    if (dr == null)
                                                        continue;

                                                    if (dr.Read())
                                                    {
                                                        // Only the first matching row is read; DBNull
                                                        // becomes an empty string through Convert.ToString.
                                                        oldEdrpou = Convert.ToString(dr["Edrpou"]);
                                                    }
                                                }
                                                // Without an Edrpou there is nothing to unlink by,
                                                // so the department row is also left in place, even
                                                // if it exists.
                                                if (string.IsNullOrEmpty(oldEdrpou)) continue;
                                                
                                                // A failing statement is swallowed so one bad item
                                                // does not abort the others; the transaction still
                                                // commits what did succeed.
                                                try
                                                {
                                                    resetGnauEdrpou.Value = oldEdrpou;
                                                    reset.ExecuteNonQuery();
                                                }
                                                catch
                                                {
                                                    // ignore exception if unknown values
                                                }

                                                // Runs even when the unlink above failed, since each
                                                // step has its own catch.
                                                try
                                                {
                                                    removeC_REG.Value = item.C_REG;
                                                    removeC_RAJ.Value = item.C_RAJ;
                                                    remove.ExecuteNonQuery();
                                                }
                                                catch
                                                {
                                                    // ignore exception if unknown values
                                                }
                                            }

                                            // For each target record: insert it if its key is
                                            // absent; otherwise move linked organizations when the
                                            // Edrpou changed, then update the row.
                                            foreach (var item in _renew)
                                            {
                                                if (item == null) continue;

                                                // Reuses the lookup command, so these values replace
                                                // whatever the removal loop left in the parameters.
                                                checkC_REG.Value = item.C_REG;
                                                checkC_RAJ.Value = item.C_RAJ;

                                                // Null here means "no row found"; a found row with a
                                                // NULL Edrpou yields an empty string instead, so it
                                                // takes the update path, not the insert path.
                                                string oldEdrpou = null;
                                                // Filled only when a row is found, and used only on
                                                // that path for moving organizations.
                                                long inspectionId = 0;
                                                using (var dr = check.ExecuteReader())
                                                {
                                                    if (dr == null)
                                                        continue;

                                                    if (dr.Read())
                                                    {
                                                        oldEdrpou = Convert.ToString(dr["Edrpou"]);
                                                        // The row's ID is what Organizations.InspectionId
                                                        // refers to, which lets the setup command find the
                                                        // linked organizations.
                                                        inspectionId = Convert.ToInt64(dr["ID"]);
                                                    }
                                                }

                                                // No existing row: insert and skip the comparison
                                                // and update, since a new row has no linked
                                                // organizations to move.
                                                if (oldEdrpou == null)
                                                {
                                                    try
                                                    {
                                                        // All eight values are taken from the item; C_STI
                                                        // comes from the computed property, e.g. "0231" for
                                                        // the first entry.
                                                        insertC_STI.Value = item.C_STI;
                                                        insertNAME_STI.Value = item.NAME_STI;
                                                        insertC_REG.Value = item.C_REG;
                                                        insertC_RAJ.Value = item.C_RAJ;
                                                        insertNAME_RAJ.Value = item.NAME_RAJ;
                                                        insertT_STI.Value = item.T_STI;
                                                        insertEdrpou.Value = item.Edrpou;
                                                        insertAddress.Value = item.Address;
                                                        insert.ExecuteNonQuery();
                                                    }
                                                    catch
                                                    {
                                                        // ignore exception if unknown values
                                                    }

                                                    // Prevents the freshly inserted row from going
                                                    // through the update as well.
                                                    continue;
                                                }

                                                // Ordinal comparison, so any difference in case or
                                                // spacing counts as a change; an empty stored Edrpou
                                                // always differs from a non-empty target.
                                                if (string.CompareOrdinal(item.Edrpou, oldEdrpou) != 0)
                                                {
                                                    try
                                                    {
                                                        // Runs before the department update and does not
                                                        // check AutoUpdate, so organizations are moved to
                                                        // the new Edrpou even when the update below leaves
                                                        // the department row untouched.
                                                        setupGnauEdrpou.Value = item.Edrpou;
                                                        setupInspectionId.Value = inspectionId;
                                                        setup.ExecuteNonQuery();
                                                    }
                                                    catch
                                                    {
                                                        // ignore exception if unknown values
                                                    }
                                                }

                                                // Runs whether or not the Edrpou changed, so names,
                                                // address and codes are refreshed on every pass for
                                                // rows with AutoUpdate on.
                                                try
                                                {
                                                    // Every parameter is reassigned for each item so no
                                                    // value from a previous item carries over.
                                                    updateC_STI.Value = item.C_STI;
                                                    updateNAME_STI.Value = item.NAME_STI;
                                                    updateC_REG.Value = item.C_REG;
                                                    updateC_RAJ.Value = item.C_RAJ;
                                                    updateNAME_RAJ.Value = item.NAME_RAJ;
                                                    updateT_STI.Value = item.T_STI;
                                                    updateEdrpou.Value = item.Edrpou;
                                                    updateAddress.Value = item.Address;
                                                    update.ExecuteNonQuery();
                                                }
                                                catch
                                                {
                                                    // ignore exception if unknown values
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Reached only after both loops finish; statements that failed inside their
                    // own catch blocks are simply absent from what is committed.
                    trans.Commit();
                }
            }
        }
    }
}
