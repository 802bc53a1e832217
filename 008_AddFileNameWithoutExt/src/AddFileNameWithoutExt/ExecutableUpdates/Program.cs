/*
 * Fills each report's FileNameWithoutExt column from its file name. Ids and names are read into
 * memory first, then each name is stripped of its extension, upper-cased and written back by id.
 * Execute keeps the database path for GetUserConnection and reports the outcome as a status tuple.
 */
using ExecutableUpdates.Common;

using System;
using System.Data.OleDb;
using System.IO;

using System.Collections.Generic;

namespace ExecutableUpdates
{
	class Program
	{
		private String _userDbPath;

		public Tuple<int, Exception> Execute(String userDbPath, String metaDbPath)
		{
			_userDbPath = userDbPath;

			try
			{
				FileNameWithoutExtention();
			}
			catch (Exception ex)
			{
				// Any failure, including a missing database file, becomes -1 with the exception;
				// success is 0 and null.
				return new Tuple<int, Exception>(-1, ex);
			}
			return new Tuple<int, Exception>(0, null);
		}
		OleDbConnection GetUserConnection()
        {
			return ConnectionHelper.Open(_userDbPath);
        }
		void FileNameWithoutExtention()
        {
			using (var conn = GetUserConnection())
			{
				var repDict = new Dictionary<String, int>();

				using (var cmd = conn.CreateCommand())
				{
					cmd.CommandText = AddFileNameWithoutExt.ScriptsProvider.FindReportsNamesScript();
					var reader = cmd.ExecuteReader();
					while (reader.Read())
					{
						int id = reader.GetInt32(0);
						String fileName = reader.IsDBNull(1) ? null : reader.GetString(1);
						// A repeated file name makes Add throw while still reading, so no row is
						// updated.
						if (!String.IsNullOrEmpty(fileName))
							repDict.Add(fileName, id);
					}
				}
				using (var cmd = conn.CreateCommand())
				{
					foreach (var item in repDict)
					{

						cmd.CommandText = AddFileNameWithoutExt.ScriptsProvider.UpdateReportNameWithoutExtScript();
						cmd.Parameters.Clear();
						// OLE DB binds the ? placeholders by position, so this value must be added
						// before the id. For example, "Q1.rpt" becomes "Q1".
						cmd.Parameters.AddWithValue("@FileNameWithoutExt", Path.GetFileNameWithoutExtension(item.Key).ToUpper());
						cmd.Parameters.AddWithValue("@Id", item.Value);

						cmd.ExecuteNonQuery();
					}
				}
				conn.Close();
			}
		}
	}
}
