/*
 * Brings each stored contragent certificate's expiry date in line with the certificate itself.
 * Update opens the user database, reads every ContragentCertificates row into memory, then runs
 * one reused parameterised UPDATE for each row whose stored date differs. Row-level failures are
 * printed and skipped, while errors opening or reading the database reach the caller. Main runs
 * this as a console tool.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace UpdateContragentCertificate
{
    class Program2
    {
        private static string PathFile
        {
            get
            {
                // The base folder comes from EnvironmentExt, e.g. AZAPPDATA when it is set,
                // otherwise the common application data folder.
                return Path.Combine(EnvironmentExt.GetApplicationDataPath(), @"MelvoLia\ArtZvit\Database\user.mdb");
            }
        }

        static void Main(string[] args)
        {
            try
            {
                Update();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            Console.WriteLine("Для завершення натиснiть Enter");
            Console.ReadLine();
        }

        /// <summary>
        /// A null pathFile falls back to PathFile; the connection, commands and reader are disposed
        /// even when an exception escapes.
        /// </summary>
        public static void Update(string pathFile = null)
        {
            if (pathFile == null) pathFile = PathFile;
            using (var cn = ExecutableUpdates.Common.ConnectionHelper.Open(pathFile))
            {
                using (var cmdGetCerts = cn.CreateCommand())
                {
                    cmdGetCerts.CommandText = "SELECT [ID],[CertificateData],[ExpiredDate] FROM [ContragentCertificates]";
                    cmdGetCerts.Connection = cn;
                    // Rows are buffered so the reader is closed before UPDATE commands run on the
                    // same connection.
                    var certs = new List<Tuple<long, byte[], DateTime>>();
                    using (var reader = cmdGetCerts.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // A NULL expiry becomes DateTime.MinValue, so that row is updated once
                            // its certificate parses.
                            var expiredDate = reader[2] is DBNull ? DateTime.MinValue : (DateTime)reader[2];
                            certs.Add(new Tuple<long, byte[], DateTime>(Convert.ToInt64(reader[0]), reader[1] as byte[], expiredDate));
                        }
                    }
                    using (var cmd = cn.CreateCommand())
                    {

                        cmd.Connection = cn;
                        cmd.CommandText = "UPDATE [ContragentCertificates] SET [ExpiredDate]=? WHERE [ID]=?";

                        var id = new OleDbParameter("ID", OleDbType.Integer);
                        var dateCertificatedExpired = new OleDbParameter("ExpiredDate", OleDbType.Date);
                        // OleDb binds ? placeholders by position, not name, so ExpiredDate must be
                        // added before ID to match the SET and WHERE order.
                        cmd.Parameters.AddRange(new OleDbParameter[] { dateCertificatedExpired, id });
                        int cnt = 0;
                        foreach (var certificateData in certs)
                        {
                            // A certificate that fails to parse or a failed update is printed and
                            // skipped, so cnt counts only rows actually updated.
                            try
                            {
                                var cert = new X509Certificate2(certificateData.Item2);
                                if (cert.NotAfter != certificateData.Item3)
                                {
                                    id.Value = certificateData.Item1;
                                    dateCertificatedExpired.Value = cert.NotAfter;
                                    cmd.ExecuteNonQuery();
                                    cnt++;
                                }

                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex);
                            }
                        }
                        Console.WriteLine("Оновлено даних про сертифiкати контрагента : " + cnt);
                    }
                }
            }
        }


        public static class EnvironmentExt
        {
            private const string CustomAppData = "AZAPPDATA";

            public static string GetApplicationDataPath()
            {
                // The sequence is lazy, so lookup stops at the first non-empty value: process,
                // user, then machine AZAPPDATA, then the common application data folder.
                return GetCustomAppData().FirstOrDefault(p => !string.IsNullOrEmpty(p));
            }


            private static IEnumerable<string> GetCustomAppData()
            {
                yield return Environment.GetEnvironmentVariable(CustomAppData, EnvironmentVariableTarget.Process);
                yield return Environment.GetEnvironmentVariable(CustomAppData, EnvironmentVariableTarget.User);
                yield return Environment.GetEnvironmentVariable(CustomAppData, EnvironmentVariableTarget.Machine);
                yield return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            }
        }
    }
}
