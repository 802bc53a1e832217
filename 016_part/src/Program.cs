/*
 * Copies each organization's non-empty mailing address into a new ADDRESS row linked by
 * organization Id, and reports the outcome as a result code and exception. Execute stores the user
 * database path, which GetUserConnection reads for every connection it opens, then runs the copy.
 * The copy reads all addresses into memory through one connection and closes it, then inserts them
 * through a second connection inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using ExecutableUpdates.Common;

namespace ExecutableUpdates
{
    public class Program
    {
        private string _userDbPath;

        /// <summary>
        /// Returns 0 with a null exception on success, or -1 with the caught exception, so no
        /// exception from the copy escapes to the caller.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = userDbPath;

            try
            {
                CreateOrganizationAddress();
            }
            catch (Exception ex)
            {
                // Return error code
                return Tuple.Create(-1, ex);
            }

            // Success exit code = 0
            return Tuple.Create(0, (Exception)null);
        }

        private OleDbConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }

        private void CreateOrganizationAddress()
        {
            Debug.WriteLine($"Select organizations with addresses {DateTime.Now}");
            // Keyed by Id, so a duplicate Id in the result set makes Add throw, and the whole run
            // reports -1 before any insert happens.
            var addressFields = new Dictionary<long, string>();
            using (var conn = GetUserConnection())
            {
                using (var getAddressCommand = new OleDbCommand())
                {
                    getAddressCommand.Connection = conn;
                    getAddressCommand.CommandText = 
                        "SELECT [Id], [MailAddress] FROM [Organizations] WHERE [MailAddress] IS NOT NULL;";
                    using (var reader = getAddressCommand.ExecuteReader())
                    {
                        if (reader != null)
                            while (reader.Read())
                            {
                                var id = Convert.ToInt64(reader[0]);
                                var address = Convert.ToString(reader[1]);
                                // Null addresses are filtered out in SQL and empty strings here,
                                // so an organization with Id 7 and an address of "" gets no
                                // ADDRESS row.
                                if (address != "")
                                    addressFields.Add(id, address);
                            }
                    }
                }
            }
            Debug.WriteLine($"Create address {DateTime.Now}");
            using (var conn = GetUserConnection())
            {
                // All inserts commit together; if any insert throws, Commit is skipped and
                // disposing the uncommitted transaction rolls back every row inserted so far.
                using (var trans = conn.BeginTransaction())
                {
                    foreach (var keyPairValue in addressFields)
                    {
                        using (var command = conn.CreateCommand())
                        {
                            command.Transaction = trans;
                            command.CommandText =
                                $"INSERT INTO [ADDRESS] (OrganizationId, Description) VALUES ({keyPairValue.Key}, ?);";
                            command.Parameters.AddWithValue("@Description", keyPairValue.Value);
                            command.ExecuteScalar();
                        }
                    }

                    trans.Commit();
                }
            }
            Debug.WriteLine($"Done {DateTime.Now}");
        }
    }
}
