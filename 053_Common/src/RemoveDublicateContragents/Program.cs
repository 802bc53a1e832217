/*
 * Merges duplicate Contragents rows in either a SQLite user database or a SQL Server database.
 * Execute and ExecuteConnect each store a location in a field, open the matching connection and
 * hand it to Process. Process loads every Contragents row and groups the rows by tax number, code
 * and branch number. In each group the first row survives: its blank fields are filled from the
 * later rows, child rows in Address, Driver and ContragentCertificates are repointed to it, and
 * the later rows are deleted. All of this runs in one transaction that is committed only after
 * every group is handled. Failures come back to the caller as a (-1, exception) tuple instead of
 * being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExecutableUpdates.Common;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Data;
using System.IO;

namespace ExecutableUpdates
{
    public class Program
    {
        /// <summary>
        /// Full path of the SQLite file. Execute sets it and ProcessLite reads it, so ProcessLite
        /// needs Execute to run first.
        /// </summary>
        private string _userLitePath;
        /// <summary>
        /// SQL Server connection string. ExecuteConnect sets it and ProcessMsSql reads it.
        /// </summary>
        private string _connectString;

        /// <summary>
        /// Returns (0, null) on success or (-1, e) for any exception raised while connecting or
        /// merging. The database that gets opened is not userDbPath itself but a file named "user"
        /// in the same folder.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userLitePath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");

            try
            {
                ProcessLite();
            }
            catch (Exception e)
            {
                return new Tuple<int, Exception>(-1, e);
            }
            return new Tuple<int, Exception>(0, null);
        }

        /// <summary>
        /// Same result contract as Execute, but for a SQL Server database reached through the given
        /// connection string.
        /// </summary>
        public Tuple<int, Exception> ExecuteConnect(string connectString)
        {
            _connectString = connectString;
            try
            {
                ProcessMsSql();
            }
            catch (Exception e)
            {
                return new Tuple<int, Exception>(-1, e);
            }
            return new Tuple<int, Exception>(0, null);
        }

        private void ProcessMsSql()
        {
            using (SqlConnection connection = new SqlConnection(_connectString))
            {
                connection.Open();
                // The false flag makes Process build SqlParameter objects that match
                // SqlConnection.
                Process(connection, false);
            }
        }

        private void ProcessLite()
        {
            using (SQLiteConnection connection = new SQLiteConnection(string.Format("Data Source={0};Version=3;", _userLitePath)))
            {
                connection.Open();
                // The true flag makes Process build SQLiteParameter objects that match
                // SQLiteConnection.
                Process(connection, true);
            }
        }

        /// <summary>
        /// Does the whole merge on an open connection. It reads all rows into memory first, then
        /// runs updates and deletes group by group, and finally commits. If any step throws, Commit
        /// is never reached, and disposing the uncommitted transaction discards every change made
        /// in this call.
        /// </summary>
        private void Process(DbConnection connection, bool sqlite)
        {
            var list = new List<ContragentsEntity>();
            using (var transaction = connection.BeginTransaction())
            {
                using (var command = connection.CreateCommand())
                {
                    command.Transaction = transaction;
                    // Writes the merged values back to the surviving row. Code,
                    // IdentificationTaxNumber and BranchNumber are left out of SET because they
                    // form the grouping key and are the same for the whole group. IsBranch is left
                    // out as well.
                    command.CommandText = "UPDATE [Contragents] SET [UsedProgram]=@UsedProgram, [Name]=@Name, [CertificateNumber]=@CertificateNumber, [PhoneNumber]=@PhoneNumber" + Environment.NewLine +
                                                                  ", [MailAddress]=@MailAddress, [MainOfficeName]=@MainOfficeName, [DirectorName]=@DirectorName, [AggrementNumber]=@AggrementNumber" + Environment.NewLine +
                                                                  ", [AggrementDate]=@AggrementDate, [PdvStartDate]=@PdvStartDate, [PdvEndDate]=@PdvEndDate, [PdvCheckDate]=@PdvCheckDate" + Environment.NewLine +
                                          "WHERE [Id]=@Id";
                    DbParameter usedProgram, name, certificateNumber, phoneNumber, mailAddress, mainOfficeName, directorName, aggrementNumber;
                    DbParameter aggrementDate, pdvStartDate, pdvEndDate, checkDate;
                    DbParameter id;
                    // Each provider needs its own parameter class. The Id parameter is Int64 for
                    // SQLite and Int for SQL Server, while the long Id value is assigned the same
                    // way in both cases.
                    if (sqlite)
                    {
                        usedProgram = new SQLiteParameter("@UsedProgram", DbType.String);
                        name = new SQLiteParameter("@Name", DbType.String);
                        certificateNumber = new SQLiteParameter("@CertificateNumber", DbType.String);
                        phoneNumber = new SQLiteParameter("@PhoneNumber", DbType.String);
                        mailAddress = new SQLiteParameter("@MailAddress", DbType.String);
                        mainOfficeName = new SQLiteParameter("@MainOfficeName", DbType.String);
                        directorName = new SQLiteParameter("@DirectorName", DbType.String);
                        aggrementNumber = new SQLiteParameter("@AggrementNumber", DbType.String);
                        aggrementDate = new SQLiteParameter("@AggrementDate", DbType.DateTime);
                        pdvStartDate = new SQLiteParameter("@PdvStartDate", DbType.DateTime);
                        pdvEndDate = new SQLiteParameter("@PdvEndDate", DbType.DateTime);
                        checkDate = new SQLiteParameter("@PdvCheckDate", DbType.DateTime);
                        id = new SQLiteParameter("@Id", DbType.Int64);
                    }
                    else
                    {
                        usedProgram = new SqlParameter("@UsedProgram", SqlDbType.NVarChar);
                        name = new SqlParameter("@Name", SqlDbType.NVarChar);
                        certificateNumber = new SqlParameter("@CertificateNumber", SqlDbType.NVarChar);
                        phoneNumber = new SqlParameter("@PhoneNumber", SqlDbType.NVarChar);
                        mailAddress = new SqlParameter("@MailAddress", SqlDbType.NVarChar);
                        mainOfficeName = new SqlParameter("@MainOfficeName", SqlDbType.NVarChar);
                        directorName = new SqlParameter("@DirectorName", SqlDbType.NVarChar);
                        aggrementNumber = new SqlParameter("@AggrementNumber", SqlDbType.NVarChar);
                        aggrementDate = new SqlParameter("@AggrementDate", SqlDbType.DateTime);
                        pdvStartDate = new SqlParameter("@PdvStartDate", SqlDbType.DateTime);
                        pdvEndDate = new SqlParameter("@PdvEndDate", SqlDbType.DateTime);
                        checkDate = new SqlParameter("@PdvCheckDate", SqlDbType.DateTime);
                        id = new SqlParameter("@Id", SqlDbType.Int);
                    }
                    // The parameters are created once and reused for every group: only their Value
                    // is reset before each ExecuteNonQuery.
                    command.Parameters.AddRange(new[]{usedProgram, name, certificateNumber, phoneNumber, mailAddress, mainOfficeName, directorName, aggrementNumber, aggrementDate, pdvStartDate, pdvEndDate, checkDate, id});

                    // This command is separate from the UPDATE command but must join the same
                    // transaction. SqlCommand refuses to run on a connection with a pending local
                    // transaction unless its Transaction is set.
                    DbCommand readCommand = connection.CreateCommand();
                    try
                    {
                        readCommand.Transaction = transaction;
                        readCommand.CommandText = "SELECT * FROM [Contragents]";
                        // The reader is fully drained and closed before any write. A SQL Server
                        // connection without MARS cannot run another command while a reader is
                        // still open.
                        using (DbDataReader reader = readCommand.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // ConvertToString maps both NULL and empty text to null. As a
                                // result, a key column that is NULL in one row and empty in
                                // another still puts both rows in the same group.
                                list.Add(new ContragentsEntity
                                {
                                    Id = Convert.ToInt64(reader["Id"]),
                                    UsedProgram = ConvertToString(reader["UsedProgram"]),
                                    Code = ConvertToString(reader["Code"]),
                                    Name = ConvertToString(reader["Name"]),
                                    IdentificationTaxNumber = ConvertToString(reader["IdentificationTaxNumber"]),
                                    CertificateNumber = ConvertToString(reader["CertificateNumber"]),
                                    PhoneNumber = ConvertToString(reader["PhoneNumber"]),
                                    MailAddress = ConvertToString(reader["MailAddress"]),
                                    MainOfficeName = ConvertToString(reader["MainOfficeName"]),
                                    BranchNumber = ConvertToString(reader["BranchNumber"]),
                                    DirectorName = ConvertToString(reader["DirectorName"]),
                                    AggrementNumber = ConvertToString(reader["AggrementNumber"]),
                                    IsBranch = Convert.ToBoolean(reader["IsBranch"]),
                                    AggrementDate = ConvertToDateTime(reader["AggrementDate"]),
                                    PdvStartDate = ConvertToDateTime(reader["PdvStartDate"]),
                                    PdvEndDate = ConvertToDateTime(reader["PdvEndDate"]),
                                    PdvCheckDate = ConvertToDateTime(reader["PdvCheckDate"]),
                                });
                            }
                        }
                    }
                    finally
                    {
                        readCommand.Dispose();
                    }

                    // Anonymous-type keys compare by the value of all three members, and two null
                    // members count as equal. GroupBy keeps the rows of each group in the order
                    // the reader returned them, so list[0], the survivor, is whichever row of the
                    // group came first.
                    foreach (var group in list.GroupBy(t => new { Itn = t.IdentificationTaxNumber, Code = t.Code, Code3 = t.BranchNumber }).Select(t => new { key = t.Key, list = t.ToList() }))
                    {
                        // Marks that the survivor gained at least one value and needs the UPDATE.
                        // It has nothing to do with committing the transaction.
                        bool commit = false;
                        List<long> removeItems = new List<long>();
                        // The loop starts at 1 because row 0 is kept. A group with a single row
                        // adds nothing to removeItems and triggers no writes.
                        for(int i = 1; i < group.list.Count; i++)
                        {
                            // The survivor's own values are never overwritten, and the first later
                            // row that has a value wins. For example, if list[0] and list[1] have
                            // no AggrementDate, list[2] has 2020-01-01 and list[3] has 2021-05-05,
                            // the survivor gets 2020-01-01.
                            if (group.list[0].AggrementDate == null && group.list[i].AggrementDate != null)
                            {
                                commit = true;
                                group.list[0].AggrementDate = group.list[i].AggrementDate;
                            }
                            if (group.list[0].PdvStartDate == null && group.list[i].PdvStartDate != null)
                            {
                                commit = true;
                                group.list[0].PdvStartDate = group.list[i].PdvStartDate;
                            }
                            if (group.list[0].PdvEndDate == null && group.list[i].PdvEndDate != null)
                            {
                                commit = true;
                                group.list[0].PdvEndDate = group.list[i].PdvEndDate;
                            }
                            if (group.list[0].PdvCheckDate == null && group.list[i].PdvCheckDate != null)
                            {
                                commit = true;
                                group.list[0].PdvCheckDate = group.list[i].PdvCheckDate;
                            }
                            // The string fields follow the same fill-only-when-blank rule, with
                            // null or empty counting as blank.
                            if (string.IsNullOrEmpty(group.list[0].UsedProgram) && !string.IsNullOrEmpty(group.list[i].UsedProgram))
                            {
                                commit = true;
                                group.list[0].UsedProgram = group.list[i].UsedProgram;
                            }
                            if (string.IsNullOrEmpty(group.list[0].Name) && !string.IsNullOrEmpty(group.list[i].Name))
                            {
                                commit = true;
                                group.list[0].Name = group.list[i].Name;
                            }
                            if (string.IsNullOrEmpty(group.list[0].CertificateNumber) && !string.IsNullOrEmpty(group.list[i].CertificateNumber))
                            {
                                commit = true;
                                group.list[0].CertificateNumber = group.list[i].CertificateNumber;
                            }
                            if (string.IsNullOrEmpty(group.list[0].PhoneNumber) && !string.IsNullOrEmpty(group.list[i].PhoneNumber))
                            {
                                commit = true;
                                group.list[0].PhoneNumber = group.list[i].PhoneNumber;
                            }
                            if (string.IsNullOrEmpty(group.list[0].MailAddress) && !string.IsNullOrEmpty(group.list[i].MailAddress))
                            {
                                commit = true;
                                group.list[0].MailAddress = group.list[i].MailAddress;
                            }
                            if (string.IsNullOrEmpty(group.list[0].MainOfficeName) && !string.IsNullOrEmpty(group.list[i].MainOfficeName))
                            {
                                commit = true;
                                group.list[0].MainOfficeName = group.list[i].MainOfficeName;
                            }
                            if (string.IsNullOrEmpty(group.list[0].DirectorName) && !string.IsNullOrEmpty(group.list[i].DirectorName))
                            {
                                commit = true;
                                group.list[0].DirectorName = group.list[i].DirectorName;
                            }
                            if (string.IsNullOrEmpty(group.list[0].AggrementNumber) && !string.IsNullOrEmpty(group.list[i].AggrementNumber))
                            {
                                commit = true;
                                group.list[0].AggrementNumber = group.list[i].AggrementNumber;
                            }
                            // Every later row is scheduled for removal, whether or not it supplied
                            // any value.
                            removeItems.Add(group.list[i].Id);
                        }

                        if (commit)
                        {
                            // A null Value is not sent as SQL NULL, so null fields are replaced
                            // with DBNull.Value.
                            usedProgram.Value = (object)group.list[0].UsedProgram ?? DBNull.Value;
                            name.Value = (object)group.list[0].Name ?? DBNull.Value;
                            certificateNumber.Value = (object)group.list[0].CertificateNumber ?? DBNull.Value;
                            phoneNumber.Value = (object)group.list[0].PhoneNumber ?? DBNull.Value;
                            mailAddress.Value = (object)group.list[0].MailAddress ?? DBNull.Value;
                            mainOfficeName.Value = (object)group.list[0].MainOfficeName ?? DBNull.Value;
                            directorName.Value = (object)group.list[0].DirectorName ?? DBNull.Value;
                            aggrementNumber.Value = (object)group.list[0].AggrementNumber ?? DBNull.Value;
                            aggrementDate.Value = (object)group.list[0].AggrementDate ?? DBNull.Value;
                            pdvStartDate.Value = (object)group.list[0].PdvStartDate ?? DBNull.Value;
                            pdvEndDate.Value = (object)group.list[0].PdvEndDate ?? DBNull.Value;
                            checkDate.Value = (object)group.list[0].PdvCheckDate ?? DBNull.Value;
                            id.Value = group.list[0].Id;

                            command.ExecuteNonQuery();
                        }

                        // Entered whenever the group had more than one row, whether or not the
                        // survivor was updated.
                        if (removeItems.Count > 0)
                        {
                            // For example, removed Ids 9 and 14 give "9, 14", which goes inside IN
                            // (...).
                            string removeItemString = string.Join(", ", removeItems);

                            readCommand = connection.CreateCommand();
                            try
                            {
                                readCommand.Transaction = transaction;
                                // The numeric Ids are written straight into the SQL text. Child
                                // tables are repointed before the DELETE below, so no Address,
                                // Driver or ContragentCertificates row is left referring to an Id
                                // that is about to disappear.
                                readCommand.CommandText = "UPDATE [Address] SET ContragentId = " + group.list[0].Id + " WHERE ContragentId in (" + removeItemString + ")";
                                readCommand.ExecuteNonQuery();
                            }
                            finally
                            {
                                readCommand.Dispose();
                            }

                            readCommand = connection.CreateCommand();
                            try
                            {
                                readCommand.Transaction = transaction;
                                readCommand.CommandText = "UPDATE [Driver] SET ContragentId = " + group.list[0].Id + " WHERE ContragentId in (" + removeItemString + ")";
                                readCommand.ExecuteNonQuery();
                            }
                            finally
                            {
                                readCommand.Dispose();
                            }

                            readCommand = connection.CreateCommand();
                            try
                            {
                                readCommand.Transaction = transaction;
                                readCommand.CommandText = "UPDATE [ContragentCertificates] SET ContragentId = " + group.list[0].Id + " WHERE ContragentId in (" + removeItemString + ")";
                                readCommand.ExecuteNonQuery();
                            }
                            finally
                            {
                                readCommand.Dispose();
                            }

                            readCommand = connection.CreateCommand();
                            try
                            {
                                readCommand.Transaction = transaction;
                                // The duplicates are deleted last, after all three child tables
                                // now point to the survivor.
                                readCommand.CommandText = "DELETE FROM [Contragents] WHERE Id in (" + removeItemString + ")";
                                readCommand.ExecuteNonQuery();
                            }
                            finally
                            {
                                readCommand.Dispose();
                            }
                        }
                    }
                    // This single commit covers the updates and deletes for every group.
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Turns null, DBNull and empty text into null. The merge and the grouping therefore treat
        /// all three the same way.
        /// </summary>
        private string ConvertToString(object o)
        {
            if (o == null || o is DBNull)
                return null;
            string result = Convert.ToString(o);
            return string.IsNullOrEmpty(result) ? null : result;
        }

        /// <summary>
        /// Turns DBNull into null. Any other value goes through Convert.ToDateTime, which parses
        /// text values. A value it cannot convert throws, which aborts the whole run with nothing
        /// saved and makes Execute or ExecuteConnect return -1.
        /// </summary>
        private DateTime? ConvertToDateTime(object o)
        {
            if (o == null || o is DBNull)
                return null;
            return Convert.ToDateTime(o);
        }

    }
}
