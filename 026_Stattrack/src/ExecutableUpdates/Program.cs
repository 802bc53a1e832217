/*
 * Copies agreement date, name, number and URL from each entry of _renew into matching
 * GNAUDepartments rows of a SQLite database next to the given user database path. Execute sets
 * that path, UpdateData runs every update in one transaction, and Execute turns the outcome into a
 * status and exception pair.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace ExecutableUpdates
{
    public partial class Program
    {
        /// <summary>
        /// Returns (0, null) when the update completes and (-1, exception) when it throws, so
        /// callers inspect the tuple instead of catching.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
            _userDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "user");

            try
            {
                UpdateData();
                return new Tuple<int, Exception>(0, null);
            }
            catch (Exception e)
            {
                return new Tuple<int, Exception>(-1, e);
            }
        }
        private string _userDbPath;
        private readonly DpiDepartment[] _renew;

        private void UpdateData()
        {
            using (var userCon = GetUserConnection())
            {
                using (var tr = userCon.BeginTransaction())
                {
                    using (var cmd = userCon.CreateCommand())
                    {
                        cmd.Transaction = tr;
                        cmd.CommandText =
                            "update GNAUDepartments set AgreementDate=@AgreementDate,AgreementName=@AgreementName,AgreementNumber=@AgreementNumber,AgreementUrl=@AgreementUrl where C_REG=@C_REG and C_RAJ=@C_RAJ";
                        // Parameters are created once and only their values change per department,
                        // so one command serves every row.
                        var mapDate = cmd.Parameters.Add("@AgreementDate", DbType.String);
                        var mapName = cmd.Parameters.Add("@AgreementName", DbType.String);
                        var mapNumber = cmd.Parameters.Add("@AgreementNumber", DbType.String);
                        var mapUrl = cmd.Parameters.Add("@AgreementUrl", DbType.String);
                        var mapReg = cmd.Parameters.Add("@C_REG", DbType.Int32);
                        var mapRaj = cmd.Parameters.Add("@C_RAJ", DbType.Int32);

                        foreach (var department in _renew)
                        {
                            if (department == null) continue;
                            // A department whose update throws is skipped and the loop goes on;
                            // one matching no row changes nothing.
                            try
                            {
                                mapReg.Value = department.C_REG;
                                mapRaj.Value = department.C_RAJ;
                                mapDate.Value = department.AgreementDate;
                                mapName.Value = department.AgreementName;
                                mapNumber.Value = department.AgreementNumber;
                                mapUrl.Value = department.AgreementUrl;
                                cmd.ExecuteNonQuery();
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    // Commit runs after the loop, so the successful updates are stored together.
                    tr.Commit();
                }
            }
        }

        private SQLiteConnection GetUserConnection()
        {
            return ConnectionHelper.Open(_userDbPath);
        }
    }
}
