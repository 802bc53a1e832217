/*
 * Brings the "GNAUDepartments" table of a SQLite database named "user" in line with a fixed list
 * of department records, and keeps each linked "Organizations" row consistent with it. Execute
 * works out the database path and calls UpdateData. UpdateData prepares every parameterised
 * command once on a single connection and transaction. It then runs two passes: one deletes the
 * listed keys after unlinking their organizations, and the other inserts or updates each
 * department in _renew. The transaction is committed only after both passes finish, and Execute
 * turns any exception that escapes into a -1 result code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    /// <summary>
    /// Runs one data update on a user database; callers use only Execute, and _userDbPath must be
    /// set by it before any connection is opened.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Department keys (C_REG, C_RAJ) to delete in the first pass of UpdateData; it holds no
        /// entries, so that pass runs zero times until items are added here.
        /// </summary>
        private readonly RemoveItem[] _remove = new RemoveItem[0];

        /// <summary>
        /// Target state of department rows for the second pass, keyed by the pair C_REG and C_RAJ;
        /// no pair repeats in this list, and if one did, the first would be inserted and the second
        /// would then update that same row. C_STI is not set in any initializer, so whatever
        /// DpiDepartment holds by default is written for it.
        /// </summary>
        private readonly DpiDepartment[] _renew = new DpiDepartment[]
        {
        new DpiDepartment(){C_REG=11, C_RAJ=10, NAME_STI="МАЛОВИСКІВСЬКА ДПІ ГОЛОВНОГО УПРАВЛІННЯ ДПС У КІРОВОГРАДСЬКІЙ ОБЛАСТІ (МАЛОВИСКІВСЬКИЙ РАЙОН)", NAME_RAJ="МАЛОВИСКІВСЬКИЙ РАЙОН",  T_STI=6,  Edrpou="43995486", Address="26200, М.МАЛА ВИСКА, ВУЛ. ЦЕНТРАЛЬНА, 78"},

        //Переходять на Черкаську область
        new DpiDepartment(){C_REG=23, C_RAJ=0,   NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ",                NAME_RAJ="ЧЕРКАСЬКА ОБЛАСТЬ",          T_STI=1,  Edrpou="44131663", Address="18002, М.ЧЕРКАСИ, ВУЛ. ХРЕЩАТИК, 235"},
        new DpiDepartment(){C_REG=23, C_RAJ=1,   NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, УПРАВЛІННЯ У М.ЧЕРКАСАХ,  ДПІ У М.ЧЕРКАСАХ (М. ЧЕРКАСИ)",                 NAME_RAJ="М.ЧЕРКАСИ",                   T_STI=2,  Edrpou="44131663", Address="18002, М.ЧЕРКАСИ, ВУЛ. ХРЕЩАТИК, 235"},
        new DpiDepartment(){C_REG=23, C_RAJ=4,   NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, СМІЛЯНСЬКЕ УПРАВЛІННЯ, СМІЛЯНСЬКА ДПІ(М.СМІЛА)",                  NAME_RAJ="М.СМІЛА",                     T_STI=6,  Edrpou="44131663", Address="20702, М.СМIЛА, ВУЛ. НЕЗАЛЕЖНОСТI, 76"},
        new DpiDepartment(){C_REG=23, C_RAJ=9,   NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, СМІЛЯНСЬКЕ УПРАВЛІННЯ, ГОРОДИЩЕНСЬКА ДПІ(ГОРОДИЩЕНСЬКИЙ Р-Н)",  NAME_RAJ="ГОРОДИЩЕНСЬКИЙ Р-Н",         T_STI=6,  Edrpou="44131663", Address="19500, М.ГОРОДИЩЕ, ВУЛ.МИРУ,119"},
        new DpiDepartment(){C_REG=23, C_RAJ=14,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, СМІЛЯНСЬКЕ УПРАВЛІННЯ, КОРСУНЬ-ШЕВЧЕНКІВСЬКА ДПІ(КОРСУНЬ-ШЕВЧЕНКІВСЬКИЙ Р-Н)", NAME_RAJ="КОРСУНЬ-ШЕВЧЕНКІВСЬКИЙ Р-Н",  T_STI=6,  Edrpou="44131663", Address="19400, М.КОРСУНЬ-ШЕВЧЕНКIВСЬКИЙ, ВУЛ. ЮВIЛЕЙНА, 30"},
        new DpiDepartment(){C_REG=23, C_RAJ=16,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, СМІЛЯНСЬКЕ УПРАВЛІННЯ, КАМ'ЯНСЬКА ДПІ(КАМ'ЯНСЬКИЙ Р-Н)",        NAME_RAJ="КАМ'ЯНСЬКИЙ Р-Н",            T_STI=6,  Edrpou="44131663", Address="20801, М.КАМ'ЯНКА, ВУЛ. ДЕКАБРИСТIВ, 2"},
        new DpiDepartment(){C_REG=23, C_RAJ=21,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, СМІЛЯНСЬКЕ УПРАВЛІННЯ, СМІЛЯНСЬКА ДПІ(СМІЛЯНСЬКИЙ Р-Н)",          NAME_RAJ="СМІЛЯНСЬКИЙ Р-Н",             T_STI=6,  Edrpou="44131663", Address="20702, М.СМIЛА, ВУЛ. НЕЗАЛЕЖНОСТI, 76"},
        new DpiDepartment(){C_REG=23, C_RAJ=28,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, СМІЛЯНСЬКЕ УПРАВЛІННЯ, ШПОЛЯНСЬКА ДПІ(ШПОЛЯНСЬКИЙ Р-Н)",          NAME_RAJ="ШПОЛЯНСЬКИЙ Р-Н",             T_STI=6,  Edrpou="44131663", Address="20603, М.ШПОЛА, ВУЛ.СОБОРНА,16"},
        new DpiDepartment(){C_REG=23, C_RAJ=5,   NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, УМАНСЬКЕ УПРАВЛІННЯ, УМАНСЬКА ДПІ(М.УМАНЬ)",                           NAME_RAJ="М.УМАНЬ",                     T_STI=6,  Edrpou="44131663", Address="20300, М.УМАНЬ, ПЛ. СОБОРНОСТI, 1А"},
        new DpiDepartment(){C_REG=23, C_RAJ=11,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, УМАНСЬКЕ УПРАВЛІННЯ, ЖАШКІВСЬКА ДПІ(ЖАШКІВСЬКИЙ Р-Н)",               NAME_RAJ="ЖАШКІВСЬКИЙ Р-Н",             T_STI=6,  Edrpou="44131663", Address="19201, М.ЖАШКIВ, ВУЛ. СОБОРНА, 60"},
        new DpiDepartment(){C_REG=23, C_RAJ=19,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, УМАНСЬКЕ УПРАВЛІННЯ, МАНЬКІВСЬКА ДПІ(МАНЬКІВСЬКИЙ Р-Н)",            NAME_RAJ="МАНЬКІВСЬКИЙ Р-Н",            T_STI=6,  Edrpou="44131663", Address="20100, СМТ.МАНЬКIВКА, ВУЛ. ШЕВЧЕНКА, 24"},
        new DpiDepartment(){C_REG=23, C_RAJ=20,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, УМАНСЬКЕ УПРАВЛІННЯ, МОНАСТИРИЩЕНСЬКА ДПІ(МОНАСТИРИЩЕНСЬКИЙ Р-Н)", NAME_RAJ="МОНАСТИРИЩЕНСЬКИЙ Р-Н",      T_STI=6,  Edrpou="44131663", Address="19100, М.МОНАСТИРИЩЕ, ВУЛ.СОБОРНА,103"},
        new DpiDepartment(){C_REG=23, C_RAJ=23,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, УМАНСЬКЕ УПРАВЛІННЯ, УМАНСЬКА ДПІ(УМАНСЬКИЙ Р-Н)",                 NAME_RAJ="УМАНСЬКИЙ Р-Н",               T_STI=6,  Edrpou="44131663", Address="20300, М.УМАНЬ, ПЛ. СОБОРНОСТI, 1А"},
        new DpiDepartment(){C_REG=23, C_RAJ=24,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, УМАНСЬКЕ УПРАВЛІННЯ, ХРИСТИНІВСЬКА ДПІ(ХРИСТИНІВСЬКИЙ Р-Н)",       NAME_RAJ="ХРИСТИНІВСЬКИЙ Р-Н",          T_STI=6,  Edrpou="44131663", Address="20001, М.ХРИСТИНIВКА, ВУЛ. ГОНТИ, 2"},
        new DpiDepartment(){C_REG=23, C_RAJ=7,   NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЗВЕНИГОРОДСЬКЕ УПРАВЛІННЯ, ВАТУТІНСЬКА ДПІ(М.ВАТУТІНЕ)",     NAME_RAJ="М.ВАТУТІНЕ",                  T_STI=6,  Edrpou="44131663", Address="20250, М.ВАТУТIНЕ, ВУЛ.ЗВЕНИГОРОДСЬКА, 12"},
        new DpiDepartment(){C_REG=23, C_RAJ=12,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЗВЕНИГОРОДСЬКЕ УПРАВЛІННЯ, ЗВЕНИГОРОДСЬКА ДПІ(ЗВЕНИГОРОДСЬКИЙ Р-Н)", NAME_RAJ="ЗВЕНИГОРОДСЬКИЙ Р-Н",          T_STI=6,  Edrpou="44131663", Address="20202, М.ЗВЕНИГОРОДКА, ВУЛ. МИХАЙЛА ГРУШЕВСЬКОГО, 142"},
        new DpiDepartment(){C_REG=23, C_RAJ=17,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЗВЕНИГОРОДСЬКЕ УПРАВЛІННЯ, КАТЕРИНОПІЛЬСЬКА ДПІ(КАТЕРИНОПІЛЬСЬКИЙ Р-Н)", NAME_RAJ="КАТЕРИНОПІЛЬСЬКИЙ Р-Н",       T_STI=6,  Edrpou="44131663", Address="20500, СМТ.КАТЕРИНОПIЛЬ, ВУЛ. В'ЯЧЕСЛАВА ЧОРНОВОЛА, 1"},
        new DpiDepartment(){C_REG=23, C_RAJ=18,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЗВЕНИГОРОДСЬКЕ УПРАВЛІННЯ, ЛИСЯНСЬКА ДПІ(ЛИСЯНСЬКИЙ Р-Н)",        NAME_RAJ="ЛИСЯНСЬКИЙ Р-Н",             T_STI=6,  Edrpou="44131663", Address="19301, СМТ.ЛИСЯНКА, ВУЛ. НЕЗАЛЕЖНОСТI, 25"},
        new DpiDepartment(){C_REG=23, C_RAJ=22,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЗВЕНИГОРОДСЬКЕ УПРАВЛІННЯ, ТАЛЬНІВСЬКА ДПІ(ТАЛЬНІВСЬКИЙ Р-Н)",     NAME_RAJ="ТАЛЬНІВСЬКИЙ Р-Н",            T_STI=6,  Edrpou="44131663", Address="20400, М.ТАЛЬНЕ,ВУЛ.СОБОРНА,122"},
        new DpiDepartment(){C_REG=23, C_RAJ=8,   NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЗОЛОТОНІСЬКЕ УПРАВЛІННЯ, ЗОЛОТОНІСЬКА ДПІ(М.ЗОЛОТОНОША)",     NAME_RAJ="М.ЗОЛОТОНОША",                T_STI=6,  Edrpou="44131663", Address="19702, М.ЗОЛОТОНОША, ВУЛ. БЛАГОВIЩЕНСЬКА, 2"},
        new DpiDepartment(){C_REG=23, C_RAJ=10,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЗОЛОТОНІСЬКЕ УПРАВЛІННЯ, ДРАБІВСЬКА ДПІ(ДРАБІВСЬКИЙ Р-Н)",      NAME_RAJ="ДРАБІВСЬКИЙ Р-Н",             T_STI=6,  Edrpou="44131663", Address="19800, СМТ.ДРАБIВ, ВУЛ. ЦЕНТРАЛЬНА, 69"},
        new DpiDepartment(){C_REG=23, C_RAJ=13,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЗОЛОТОНІСЬКЕ УПРАВЛІННЯ, ЗОЛОТОНІСЬКА ДПІ(ЗОЛОТОНІСЬКИЙ Р-Н)",  NAME_RAJ="ЗОЛОТОНІСЬКИЙ Р-Н",           T_STI=6,  Edrpou="44131663", Address="19702, М.ЗОЛОТОНОША, ВУЛ. БЛАГОВIЩЕНСЬКА, 2"},
        new DpiDepartment(){C_REG=23, C_RAJ=26,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЗОЛОТОНІСЬКЕ УПРАВЛІННЯ, ЧОРНОБАЇВСЬКА ДПІ(ЧОРНОБАЇВСЬКИЙ Р-Н)", NAME_RAJ="ЧОРНОБАЇВСЬКИЙ Р-Н",          T_STI=6,  Edrpou="44131663", Address="19901, СМТ.ЧОРНОБАЙ, ПРОВ. СЛИНЬКА, 3"},
        new DpiDepartment(){C_REG=23, C_RAJ=6,   NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЧЕРКАСЬКЕ УПРАВЛІННЯ, КАНІВСЬКА ДПІ(М.КАНІВ)",                  NAME_RAJ="М.КАНІВ",                     T_STI=6,  Edrpou="44131663", Address="19000, М.КАНIВ, ВУЛ.206-ДИВIЗIЇ 10/А"},
        new DpiDepartment(){C_REG=23, C_RAJ=15,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЧЕРКАСЬКЕ УПРАВЛІННЯ, КАНІВСЬКА ДПІ(КАНІВСЬКИЙ Р-Н)",           NAME_RAJ="КАНІВСЬКИЙ Р-Н",              T_STI=6,  Edrpou="44131663", Address="19000, М.КАНIВ, ВУЛ.206-ДИВIЗIЇ 10/А"},
        new DpiDepartment(){C_REG=23, C_RAJ=25,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЧЕРКАСЬКЕ УПРАВЛІННЯ, ЧЕРКАСЬКА ДПІ(ЧЕРКАСЬКИЙ Р-Н)",             NAME_RAJ="ЧЕРКАСЬКИЙ Р-Н",             T_STI=6,  Edrpou="44131663", Address="18003, М.ЧЕРКАСИ, ВУЛ. В'ЯЧЕСЛАВА ЧОРНОВОЛА, 157"},
        new DpiDepartment(){C_REG=23, C_RAJ=27,  NAME_STI="ГОЛОВНЕ УПРАВЛІННЯ ДПС У ЧЕРКАСЬКІЙ ОБЛАСТІ, ЧЕРКАСЬКЕ УПРАВЛІННЯ, ЧИГИРИНСЬКА ДПІ(ЧИГИРИНСЬКИЙ Р-Н)",          NAME_RAJ="ЧИГИРИНСЬКИЙ Р-Н",            T_STI=6,  Edrpou="44131663", Address="20901, М.ЧИГИРИН, ВУЛ. БОГДАНА ХМЕЛЬНИЦЬКОГО, 25"}
        };

        /// <summary>
        /// Full path of the "user" database file; set by Execute and read by GetUserConnection, so
        /// UpdateData depends on Execute having run first.
        /// </summary>
        private string _userDbPath;

        /// <summary>
        /// Returns (0, null) on success or (-1, exception) when UpdateData throws; the metaDbPath
        /// argument is not read here.
        /// </summary>
        public Tuple<Int32, Exception> Execute(String userDbPath, String metaDbPath)
        {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");
            // Only failures that escape UpdateData land here; most per-row SQL errors are already
            // caught inside its loops.
            try
            {
                UpdateData();
            }
            catch (Exception e)
            {
                // By the time this runs, the using blocks in UpdateData have disposed the
                // uncommitted transaction, so none of its changes are kept.
                return new Tuple<int, Exception>(-1, e);
            }
            // Success means no exception left UpdateData, even if some statements inside its loops
            // failed and were skipped.
            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Opens a connection through ConnectionHelper for the path stored by Execute; the caller
        /// owns the returned connection and disposes it.
        /// </summary>
        private SQLiteConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        /// <summary>
        /// Carries out both the remove pass and the renew pass in one transaction, so either all of
        /// the surviving changes are committed together or none are.
        /// </summary>
        private void UpdateData()
        {
            // One connection serves every command below, and every command is enlisted in the same
            // transaction.
            using (var connection = GetUserConnection())
            {
                // If an exception leaves this block before Commit, disposing the transaction rolls
                // back every change made so far.
                using (var transaction = connection.BeginTransaction())
                {
                    // The seven commands are created once and reused for every item; only their
                    // parameter values change between executions.
                    using (var get = connection.CreateCommand())
                    {
                        using (var remove = connection.CreateCommand())
                        {
                            using (var clear = connection.CreateCommand())
                            {
                                using (var removeInspection = connection.CreateCommand())
                                {
                                    using (var updateInspection = connection.CreateCommand())
                                    {
                                        using (var insert = connection.CreateCommand())
                                        {
                                            using (var update = connection.CreateCommand())
                                            {
                                                // Looks up one department row by its key pair; both
                                                // loops use it to decide what to do next and read
                                                // the row's Edrpou and ID from it.
                                                get.Transaction = transaction;
                                                get.CommandText = @"SELECT * FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                                                var get_c_reg_parameter = get.CreateParameter();
                                                get_c_reg_parameter.ParameterName = "@C_REG";
                                                get_c_reg_parameter.SourceColumn = "C_REG";
                                                get_c_reg_parameter.DbType = DbType.Int32;
                                                var get_c_raj_parameter = get.CreateParameter();
                                                get_c_raj_parameter.ParameterName = "@C_RAJ";
                                                get_c_raj_parameter.SourceColumn = "C_RAJ";
                                                get_c_raj_parameter.DbType = DbType.Int32;
                                                get.Parameters.AddRange(new[] { get_c_reg_parameter, get_c_raj_parameter });
                                                // Deletes the department row for a key pair; it is
                                                // used only in the remove pass, after its
                                                // organizations have been unlinked.
                                                remove.Transaction = transaction;
                                                remove.CommandText = @"DELETE FROM [GNAUDepartments] WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ;";
                                                var remove_c_reg_parameter = remove.CreateParameter();
                                                remove_c_reg_parameter.ParameterName = "@C_REG";
                                                remove_c_reg_parameter.SourceColumn = "C_REG";
                                                remove_c_reg_parameter.DbType = DbType.Int32;
                                                var remove_c_raj_parameter = remove.CreateParameter();
                                                remove_c_raj_parameter.ParameterName = "@C_RAJ";
                                                remove_c_raj_parameter.SourceColumn = "C_RAJ";
                                                remove_c_raj_parameter.DbType = DbType.Int32;
                                                remove.Parameters.AddRange(new[] { remove_c_reg_parameter, remove_c_raj_parameter });
                                                // Unlinks organizations from a department by nulling
                                                // both their InspectionId and GnauEdrpou. This runs
                                                // before the delete so that no organization is left
                                                // pointing at an ID that is about to disappear.
                                                clear.Transaction = transaction;
                                                clear.CommandText = @"UPDATE [Organizations] SET [InspectionId]=NULL, [GnauEdrpou]=NULL WHERE [InspectionId]=@InspectionId;";
                                                var clear_inspection_parameter = clear.CreateParameter();
                                                clear_inspection_parameter.ParameterName = "@InspectionId";
                                                clear_inspection_parameter.SourceColumn = "InspectionId";
                                                clear_inspection_parameter.DbType = DbType.Int64;
                                                clear.Parameters.AddRange(new[] { clear_inspection_parameter });
                                                // Despite its name, this command removes nothing: it
                                                // sets a new GnauEdrpou on every organization whose
                                                // InspectionId matches, and leaves the link itself
                                                // in place.
                                                removeInspection.Transaction = transaction;
                                                removeInspection.CommandText = @"UPDATE [Organizations] SET [GnauEdrpou]=@GnauEdrpou WHERE [InspectionId]=@InspectionId;";
                                                var removeInspection_gnauedrpou_parameter = removeInspection.CreateParameter();
                                                removeInspection_gnauedrpou_parameter.ParameterName = "@GnauEdrpou";
                                                removeInspection_gnauedrpou_parameter.SourceColumn = "GnauEdrpou";
                                                removeInspection_gnauedrpou_parameter.DbType = DbType.String;
                                                removeInspection_gnauedrpou_parameter.Size = 10;
                                                var removeInspection_id_parameter = removeInspection.CreateParameter();
                                                removeInspection_id_parameter.ParameterName = "@InspectionId";
                                                removeInspection_id_parameter.SourceColumn = "InspectionId";
                                                removeInspection_id_parameter.DbType = DbType.Int64;
                                                removeInspection.Parameters.AddRange(new[] { removeInspection_gnauedrpou_parameter, removeInspection_id_parameter });
                                                // Adds a department row that does not exist yet;
                                                // every column comes from the DpiDepartment item.
                                                insert.Transaction = transaction;
                                                insert.CommandText = @"INSERT INTO [GNAUDepartments] ([C_REG], [C_RAJ], [T_STI], [C_STI], [NAME_STI], [NAME_RAJ], [Edrpou], [Address]) VALUES (@C_REG,@C_RAJ,@T_STI,@C_STI,@NAME_STI,@NAME_RAJ,@Edrpou,@Address);";
                                                var insert_c_reg_parameter = insert.CreateParameter();
                                                insert_c_reg_parameter.ParameterName = "@C_REG";
                                                insert_c_reg_parameter.SourceColumn = "C_REG";
                                                insert_c_reg_parameter.DbType = DbType.Int32;
                                                var insert_c_raj_parameter = insert.CreateParameter();
                                                insert_c_raj_parameter.ParameterName = "@C_RAJ";
                                                insert_c_raj_parameter.SourceColumn = "C_RAJ";
                                                insert_c_raj_parameter.DbType = DbType.Int32;
                                                var insert_t_sti_parameter = insert.CreateParameter();
                                                insert_t_sti_parameter.ParameterName = "@T_STI";
                                                insert_t_sti_parameter.SourceColumn = "T_STI";
                                                insert_t_sti_parameter.DbType = DbType.Int32;
                                                var insert_c_sti_parameter = insert.CreateParameter();
                                                insert_c_sti_parameter.ParameterName = "@C_STI";
                                                insert_c_sti_parameter.SourceColumn = "C_STI";
                                                insert_c_sti_parameter.DbType = DbType.String;
                                                insert_c_sti_parameter.Size = 10;
                                                var insert_name_sti_parameter = insert.CreateParameter();
                                                insert_name_sti_parameter.ParameterName = "@NAME_STI";
                                                insert_name_sti_parameter.SourceColumn = "NAME_STI";
                                                insert_name_sti_parameter.DbType = DbType.String;
                                                insert_name_sti_parameter.Size = 250;
                                                var insert_name_raj_parameter = insert.CreateParameter();
                                                insert_name_raj_parameter.ParameterName = "@NAME_RAJ";
                                                insert_name_raj_parameter.SourceColumn = "NAME_RAJ";
                                                insert_name_raj_parameter.DbType = DbType.String;
                                                insert_name_raj_parameter.Size = 250;
                                                var insert_edrpou_parameter = insert.CreateParameter();
                                                insert_edrpou_parameter.ParameterName = "@Edrpou";
                                                insert_edrpou_parameter.SourceColumn = "Edrpou";
                                                insert_edrpou_parameter.DbType = DbType.String;
                                                insert_edrpou_parameter.Size = 10;
                                                var insert_address_parameter = insert.CreateParameter();
                                                insert_address_parameter.ParameterName = "@Address";
                                                insert_address_parameter.SourceColumn = "Address";
                                                insert_address_parameter.DbType = DbType.String;
                                                insert_address_parameter.Size = 250;
                                                insert.Parameters.AddRange(new[] { insert_c_reg_parameter, insert_c_raj_parameter, insert_t_sti_parameter, insert_c_sti_parameter, insert_name_sti_parameter, insert_name_raj_parameter, insert_edrpou_parameter, insert_address_parameter });
                                                // Rewrites the non-key columns of an existing row,
                                                // but only where the row's AutoUpdate column is
                                                // true; rows with it false keep their values, and
                                                // the statement simply affects zero rows.
                                                update.Transaction = transaction;
                                                update.CommandText = @"UPDATE [GNAUDepartments] SET [T_STI]=@T_STI, [C_STI]=@C_STI, [NAME_STI]=@NAME_STI, [NAME_RAJ]=@NAME_RAJ, [Edrpou]=@Edrpou, [Address]=@Address WHERE [C_REG]=@C_REG AND [C_RAJ]=@C_RAJ AND [AutoUpdate];";
                                                var update_t_sti_parameter = update.CreateParameter();
                                                update_t_sti_parameter.ParameterName = "@T_STI";
                                                update_t_sti_parameter.SourceColumn = "T_STI";
                                                update_t_sti_parameter.DbType = DbType.Int32;
                                                var update_c_sti_parameter = update.CreateParameter();
                                                update_c_sti_parameter.ParameterName = "@C_STI";
                                                update_c_sti_parameter.SourceColumn = "C_STI";
                                                update_c_sti_parameter.DbType = DbType.String;
                                                update_c_sti_parameter.Size = 10;
                                                var update_name_sti_parameter = update.CreateParameter();
                                                update_name_sti_parameter.ParameterName = "@NAME_STI";
                                                update_name_sti_parameter.SourceColumn = "NAME_STI";
                                                update_name_sti_parameter.DbType = DbType.String;
                                                update_name_sti_parameter.Size = 250;
                                                var update_name_raj_parameter = update.CreateParameter();
                                                update_name_raj_parameter.ParameterName = "@NAME_RAJ";
                                                update_name_raj_parameter.SourceColumn = "NAME_RAJ";
                                                update_name_raj_parameter.DbType = DbType.String;
                                                update_name_raj_parameter.Size = 250;
                                                var update_edrpou_parameter = update.CreateParameter();
                                                update_edrpou_parameter.ParameterName = "@Edrpou";
                                                update_edrpou_parameter.SourceColumn = "Edrpou";
                                                update_edrpou_parameter.DbType = DbType.String;
                                                update_edrpou_parameter.Size = 10;
                                                var update_address_parameter = update.CreateParameter();
                                                update_address_parameter.ParameterName = "@Address";
                                                update_address_parameter.SourceColumn = "Address";
                                                update_address_parameter.DbType = DbType.String;
                                                update_address_parameter.Size = 250;
                                                var update_c_reg_parameter = update.CreateParameter();
                                                update_c_reg_parameter.ParameterName = "@C_REG";
                                                update_c_reg_parameter.SourceColumn = "C_REG";
                                                update_c_reg_parameter.DbType = DbType.Int32;
                                                var update_c_raj_parameter = update.CreateParameter();
                                                update_c_raj_parameter.ParameterName = "@C_RAJ";
                                                update_c_raj_parameter.SourceColumn = "C_RAJ";
                                                update_c_raj_parameter.DbType = DbType.Int32;
                                                update.Parameters.AddRange(new[] { update_t_sti_parameter, update_c_sti_parameter, update_name_sti_parameter, update_name_raj_parameter, update_edrpou_parameter, update_address_parameter, update_c_reg_parameter, update_c_raj_parameter });
                                                // Remove pass: for each listed key, looks up the
                                                // row, unlinks the organizations tied to it, then
                                                // deletes it.
                                                foreach (var item in _remove)
                                                {
                                                    // A null slot in the array is skipped rather than
                                                    // sent to the database.
                                                    if (item == null)
                                                        continue;
                                                    // The get parameters are shared with the renew pass,
                                                    // so they are reassigned for every item before each
                                                    // lookup.
                                                    get_c_reg_parameter.Value = item.C_REG;
                                                    get_c_raj_parameter.Value = item.C_RAJ;
                                                    // Edrpou stays null and Id stays 0 when the lookup
                                                    // returns no row; both are reset for each item so
                                                    // that a value cannot carry over from the previous
                                                    // key.
                                                    String Edrpou = null;
                                                    Int64 Id = 0;
                                                    // The reader is disposed before the following
                                                    // commands run on the same connection.
                                                    using (var reader = get.ExecuteReader())
                                                    {
                                                        if (reader == null)
                                                            continue;
                                                        // Only the first matching row is read; if more than
                                                        // one row shares the key pair, the others are
                                                        // ignored here.
                                                        if (reader.Read())
                                                        {
                                                            // Convert.ToString turns a database NULL into an
                                                            // empty string. Convert.ToInt64 throws on a NULL ID,
                                                            // and that exception is not caught inside the loop,
                                                            // so it aborts the whole update.
                                                            Edrpou = Convert.ToString(reader["Edrpou"]);
                                                            Id = Convert.ToInt64(reader["ID"]);
                                                        }
                                                    }
                                                    // Missing rows, and rows whose Edrpou is NULL or
                                                    // empty, are left in place: nothing is unlinked or
                                                    // deleted for them.
                                                    if (String.IsNullOrEmpty(Edrpou))
                                                        continue;
                                                    // An error while unlinking is caught and discarded,
                                                    // and the delete below is still attempted.
                                                    try
                                                    {
                                                        clear_inspection_parameter.Value = Id;
                                                        clear.ExecuteNonQuery();
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                    // An error from the delete is caught and discarded,
                                                    // so the loop moves on to the next item and the
                                                    // transaction can still commit.
                                                    try
                                                    {
                                                        remove_c_reg_parameter.Value = item.C_REG;
                                                        remove_c_raj_parameter.Value = item.C_RAJ;
                                                        remove.ExecuteNonQuery();
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                }
                                                // Renew pass: for each DpiDepartment, updates the
                                                // existing row or inserts a new one, first carrying
                                                // any change of Edrpou over to the linked
                                                // organizations.
                                                foreach (var item in _renew)
                                                {
                                                    if (item == null)
                                                        continue;
                                                    // The same lookup as the remove pass, reusing its
                                                    // command and parameters.
                                                    get_c_reg_parameter.Value = item.C_REG;
                                                    get_c_raj_parameter.Value = item.C_RAJ;
                                                    String Edrpou = null;
                                                    Int64 Id = 0;
                                                    // For a found row, Edrpou becomes a string, and an
                                                    // empty one if the column is NULL; it stays null
                                                    // only when no row matched, which is how the branch
                                                    // below tells update from insert.
                                                    using (var reader = get.ExecuteReader())
                                                    {
                                                        if (reader == null)
                                                            continue;
                                                        if (reader.Read())
                                                        {
                                                            Edrpou = Convert.ToString(reader["Edrpou"]);
                                                            Id = Convert.ToInt64(reader["ID"]);
                                                        }
                                                    }
                                                    // Found rows, including those with an empty or NULL
                                                    // Edrpou, take the update path; only a missing key
                                                    // pair reaches the insert in the else branch.
                                                    if (Edrpou != null)
                                                    {
                                                        // Compares the stored Edrpou with the new one
                                                        // exactly, with case and culture ignored. For
                                                        // example, a stored "" against a new non-empty value
                                                        // differs, so the organizations linked to this row's
                                                        // ID receive the new value.
                                                        if (String.CompareOrdinal(item.Edrpou, Edrpou) != 0)
                                                        {
                                                            // This organization update runs whatever the row's
                                                            // AutoUpdate value is; only the department update
                                                            // below is limited by that flag. Any error is caught
                                                            // and discarded.
                                                            try
                                                            {
                                                                removeInspection_gnauedrpou_parameter.Value = item.Edrpou;
                                                                removeInspection_id_parameter.Value = Id;
                                                                removeInspection.ExecuteNonQuery();
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                        }
                                                        // Sets every parameter of the update command,
                                                        // because they keep the values from the previous
                                                        // item; the assignment order does not matter, since
                                                        // binding is by name.
                                                        try
                                                        {
                                                            // The command filters on C_REG and C_RAJ as well as
                                                            // AutoUpdate, so only the row found above can
                                                            // change. An error is caught and discarded.
                                                            update_c_sti_parameter.Value = item.C_STI;
                                                            update_name_sti_parameter.Value = item.NAME_STI;
                                                            update_c_reg_parameter.Value = item.C_REG;
                                                            update_c_raj_parameter.Value = item.C_RAJ;
                                                            update_name_raj_parameter.Value = item.NAME_RAJ;
                                                            update_t_sti_parameter.Value = item.T_STI;
                                                            update_edrpou_parameter.Value = item.Edrpou;
                                                            update_address_parameter.Value = item.Address;
                                                            update.ExecuteNonQuery();
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached only when no row has this key pair, so the
                                                        // insert does not collide with an existing row for
                                                        // the same key; any error is still caught and
                                                        // discarded.
                                                        try
                                                        {
                                                            // All eight insert parameters are reassigned for
                                                            // each item, so none of them carries a value over
                                                            // from an earlier insert.
                                                            insert_c_sti_parameter.Value = item.C_STI;
                                                            insert_name_sti_parameter.Value = item.NAME_STI;
                                                            insert_c_reg_parameter.Value = item.C_REG;
                                                            insert_c_raj_parameter.Value = item.C_RAJ;
                                                            insert_name_raj_parameter.Value = item.NAME_RAJ;
                                                            insert_t_sti_parameter.Value = item.T_STI;
                                                            insert_edrpou_parameter.Value = item.Edrpou;
                                                            insert_address_parameter.Value = item.Address;
                                                            insert.ExecuteNonQuery();
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The commit runs only once both passes have finished without an escaping
                    // exception; statements that failed inside their own try blocks simply leave
                    // no change behind.
                    transaction.Commit();
                }
            }
        }
    }
}
