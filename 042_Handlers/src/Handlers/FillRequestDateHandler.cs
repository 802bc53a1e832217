/*
 * Copies a request date embedded in stored report files into the user database. Execute places
 * binary.db in the user database's folder, runs FillRequestDate, and returns 0, or -1 with the
 * caught exception. FillRequestDate first reads the Ids of reports with the listed type ids from
 * the OLE DB database. It then walks every row of the SQLite REPORTS table and, for each matching
 * Id, parses a date from the file bytes. It writes that date to Reports.RequestDate inside one
 * transaction, which is committed at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using ExecutableUpdates.Common;

namespace ExecutableUpdates
{
	public class Program
	{
		string _binaryDbPath = null;
		string _userDbPath = null;

        static readonly Encoding _win1251 = Encoding.GetEncoding(1251);

		public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
        {
			_userDbPath = userDbPath;
			_binaryDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "binary.db");
			try
			{
				FillRequestDate();
			}
			catch (Exception ex)
			{
				return new Tuple<int, Exception>(-1, ex);
			}
			return new Tuple<int, Exception>(0, null);
		}
		
        #region Helpers

        SQLiteConnection GetBinaryConnection()
        {
			var retVal = new SQLiteConnection(String.Format("Data Source={0};Version=3;Password=<BINARY_DB_PASSWORD>", _binaryDbPath));
			retVal.Open();
			return retVal;
        }
        
        OleDbConnection GetUserConnection()
        {
			return ConnectionHelper.Open(_userDbPath);
		}
		
        void FillRequestDate()
        {
        	Debug.WriteLine("Start FillRequestDate " + DateTime.Now);
			var listId = new List<long>();

            using (OleDbConnection cn = GetUserConnection())
			using(OleDbCommand cmd = new OleDbCommand())
			{
				cmd.Connection = cn;
				cmd.CommandText = "SELECT [Id] FROM [Reports] WHERE [ReportTypeId] in (426,427,1289,1288);";
				using (OleDbDataReader sqliteReader = cmd.ExecuteReader())
				{
		            if (sqliteReader != null)
		            {
		                while (sqliteReader.Read())
		                {
	                		long repId = Convert.ToInt64(sqliteReader[0]);
	                		listId.Add(repId);
		                }
		            }
				}
			}
			
			// The filter below uses BinarySearch, which gives meaningless results unless the list
			// is sorted.
			listId.Sort();

			
			Debug.WriteLine("Select " + DateTime.Now);
			
            using (OleDbConnection ocn = GetUserConnection())
            using(OleDbTransaction ctn = ocn.BeginTransaction())
            using (OleDbCommand ocmd1 = ocn.CreateCommand())
			{
				ocmd1.Transaction = ctn;
            	ocmd1.CommandText = "UPDATE [Reports] SET [RequestDate]=? WHERE [Id]=?;";
                
                var prRepId = ocmd1.CreateParameter();
            	prRepId.ParameterName = "Id";
            	prRepId.SourceColumn = "Id";
                prRepId.DbType = DbType.Int64;
                
                var prRDate = ocmd1.CreateParameter();
            	prRDate.ParameterName = "RequestDate";
            	prRDate.SourceColumn = "RequestDate";
                prRDate.DbType = DbType.DateTime;

                // OleDb binds ? placeholders by position, not by name, so the date must be added
                // before the Id to match the UPDATE text.
                ocmd1.Parameters.AddRange(
                    new [] {
                        prRDate, prRepId
                    }
                );
            	
			    using(SQLiteConnection bcn = GetBinaryConnection())
			    using (SQLiteCommand bcmd = bcn.CreateCommand())
			    {
			        bcmd.Connection = bcn;
			        bcmd.CommandText = "SELECT Id, FileData FROM REPORTS";
			        
                    using (var sqliteReader = bcmd.ExecuteReader())
                    {
                        try
                        {
                            while (sqliteReader.Read())
                            {
						        long repId = (long)sqliteReader[0];
						        // Rows with null file data, or whose Id was not selected above,
						        // are skipped.
						        if (!(sqliteReader[1] is DBNull) && listId.BinarySearch(repId) >= 0)
						        {
						        	var repFile = (byte[])sqliteReader[1];
							        try
							        {
							        	string sData = _win1251.GetString(repFile);
				        				// If the marker is not found, or is found at index 0, the
				        				// report is left unchanged.
				        				int iVR = sData.IndexOf("<H01G1D>", StringComparison.Ordinal);
							        	if (iVR > 0)
							        	{
									        // The eight characters after the eight-character
									        // marker are read as ddMMyyyy; for example,
									        // "<H01G1D>05092019" yields 5 September 2019.
									        prRDate.Value = DateTime.ParseExact(sData.Substring(iVR + 8, 8), "ddMMyyyy", CultureInfo.InvariantCulture);
							        		prRepId.Value = repId;
							        		ocmd1.ExecuteNonQuery();
							        	}
							        }
							        catch (Exception ex)
							        {
							        	// Errors for one report, such as a bad date or text too
							        	// short for Substring, are logged and the loop moves on.
							        	Console.WriteLine(ex);
							        }
						        }
                        	}
						}
                        catch (Exception ex)
                        {
				        	Console.WriteLine(ex);
				        	// Rethrowing skips Commit, so the transaction is rolled back when it
				        	// is disposed, and Execute returns -1.
				        	throw;
                        }
			        }
			    }
            	// All updates take effect together, only here, after every row has been read.
            	ctn.Commit();
            }
			
			Debug.WriteLine("Done " + DateTime.Now);
        }
        #endregion
    }
}
