/*
 * Fills a SHA-1 hex hash column for each Tickets row, then each Messages row, that has non-null
 * FileData in an Access database. Execute opens one connection and one SHA-1 provider, and both
 * passes share them. Each pass reads rows with a data reader and, for each row, runs a
 * parameterised UPDATE on the same connection while that reader is still open. Any exception stops
 * the work and is returned rather than thrown.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Data;
using ExecutableUpdates.Common;
using System.Data.OleDb;

namespace ExecutableUpdates {
    public class Program {
        /// <summary>
        /// The integer is 0 on both success and failure, so callers tell the two apart only by
        /// whether the exception is null. No transaction is used, so rows updated before a failure
        /// stay updated.
        /// </summary>
        public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath) {
            try {
                using (SHA1CryptoServiceProvider sha1Provider = new SHA1CryptoServiceProvider()) {
                    using (OleDbConnection userCnn = ConnectionHelper.Open(userDbPath)) {
                        CalculateTicketsHash(userCnn, sha1Provider);
                        CalculateMessagesHash(userCnn, sha1Provider);
                    }
                }
            } catch (Exception ex) {
                return new Tuple<int, Exception>(0, ex);
            }
            return new Tuple<int, Exception>(0, null);
        }
        void CalculateMessagesHash(OleDbConnection cnn, SHA1CryptoServiceProvider provider) {
            using (OleDbCommand cmd = cnn.CreateCommand()) {
                cmd.CommandText = ScriptsProvider.SelectMessagesData;
                using (OleDbDataReader r = cmd.ExecuteReader()) {
                    while (r.Read()) {
                        var id = r.GetInt32(0);
                        // Calling GetBytes with a null buffer returns the field's length. That
                        // length sizes the array, and the second call copies the whole blob into
                        // it starting at offset 0.
                        long len = r.GetBytes(r.GetOrdinal("FileData"), 0, null, 0, 0);
                        byte[] files = new Byte[(int)len];
                        r.GetBytes(r.GetOrdinal("FileData"), 0, files, 0, (int)len);

                        UpdateHashCommand(cnn, provider, id, files, ScriptsProvider.UpdateMessageHash);
                    }
                }
            }

        }
        void CalculateTicketsHash(OleDbConnection cnn, SHA1CryptoServiceProvider provider) {
            using (OleDbCommand cmd = cnn.CreateCommand()) {
                cmd.CommandText = ScriptsProvider.SelectTisketsData;
                using (OleDbDataReader r = cmd.ExecuteReader()) {
                    while (r.Read()) {
                        var id = r.GetInt32(0);
                        // This uses the same two-step read as the messages pass: the length first,
                        // then the copy.
                        long len = r.GetBytes(r.GetOrdinal("FileData"), 0, null, 0, 0);
                        byte[] files = new Byte[(int)len];
                        r.GetBytes(r.GetOrdinal("FileData"), 0, files, 0, (int)len);

                        UpdateHashCommand(cnn, provider, id, files, ScriptsProvider.UpdateTicketHash);
                    }
                }
            }
        }
        void UpdateHashCommand(OleDbConnection connection, SHA1CryptoServiceProvider provider, int id, byte[] data, string script) {
            using (var cmd = connection.CreateCommand()) {
                cmd.CommandText = script;
                // ComputeHash reinitialises the algorithm after each call, so one provider can
                // hash row after row.
                var hash = provider.ComputeHash(data);
                var hashString = ConvertByteToHexStr(hash);


                // OleDb binds parameters by position, not by name, so @Hash must be added before
                // @Id to match their order in the UPDATE text.
                cmd.Parameters.AddWithValue("@Hash", hashString);
                cmd.Parameters.AddWithValue("@Id", id);

                cmd.ExecuteNonQuery();
            }
        }
        public static string ConvertByteToHexStr(byte[] bytes) {
            if (bytes == null)
                throw new ArgumentNullException();
            // Each byte becomes two uppercase hex digits, so a 20-byte SHA-1 hash gives a
            // 40-character string; for example, bytes 0x0A, 0xFF give "0AFF".
            return string.Join(string.Empty, bytes.Select(@byte => @byte.ToString("X2")).ToArray());
        }
    }
}
