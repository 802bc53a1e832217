/*
 * Copies sum and VAT totals for reports of selected types from files held in a SQLite database
 * into the TaxBills table of an Access database. Execute derives the SQLite path from the Access
 * path, runs the move and turns any escaped exception into a -1 result. The move first collects
 * matching report ids and file names, then streams the stored files, parses the wanted ones with
 * TaxBillEntity and updates TaxBills rows inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using ExecutableUpdates.Common;
using MoveBinaryData;

namespace ExecutableUpdates
{
  public class Program
  {
    private string _binaryDbPath;
    private string _userDbPath;

    public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
    {
      _userDbPath = userDbPath;
      // The SQLite file is expected as binary.db in the same folder as the user database.
      _binaryDbPath = Path.Combine(Path.GetDirectoryName(userDbPath), "binary.db");

      try
      {
        // Відображення Накладних зі схемою пакувальних списків
        MoveTaxBill();
      }
      catch (Exception ex)
      {
        // -1 carries the failure; 0 with null means the transaction committed.
        return new Tuple<int, Exception>(-1, ex);
      }
      return new Tuple<int, Exception>(0, null);
    }

    private SQLiteConnection GetBinaryConnection()
    {
      var connection = new SQLiteConnection(string.Format("Data Source={0};Version=3;Password=<binary-db-password>", _binaryDbPath));
      connection.Open();
      return connection;
    }

    private OleDbConnection GetUserConnection()
    {
      return ConnectionHelper.Open(_userDbPath);
    }

    #region Відображення Накладних зі схемою пакувальних списків

    /// <summary>
    /// Two separate user connections are opened: the first only builds the id and file-name lookup
    /// and is closed before the update transaction starts.
    /// </summary>
    private void MoveTaxBill()
    {
      Debug.WriteLine("MoveData TaxBill " + DateTime.Now);
      // IDs of TaxBill Reports with Packing scheme
      var ids = new List<long>();
      var filenames = new Dictionary<long, string>();
      using (var userConn = GetUserConnection())
      {
        using (var cmd = new OleDbCommand())
        {
          cmd.Connection = userConn;
          // Only reports of these type ids are processed; their Id values are matched against the
          // SQLite REPORTS table below.
          cmd.CommandText = "SELECT [Id], [FileName] FROM [Reports] WHERE [ReportTypeId] in (93,325,94,326,95,327);";
          using (var reader = cmd.ExecuteReader())
          {
            if (reader != null)
              while (reader.Read())
              {
                var id = Convert.ToInt64(reader[0]);
                var filename = Convert.ToString(reader[1]);
                ids.Add(id);
                filenames[id] = filename;
              }
          }
        }
      }
      // Sorting is required because BinarySearch below only gives correct results on a sorted
      // list.
      ids.Sort();
      Debug.WriteLine("Select " + DateTime.Now);
      using (var userConn = GetUserConnection())
      {
        // All updates share one transaction; an exception escaping the loop disposes it
        // uncommitted, so none of the updates are kept.
        using (var userTrans = userConn.BeginTransaction())
        {
          using (var cmd = userConn.CreateCommand())
          {
            cmd.Transaction = userTrans;
            // OLE DB binds ? placeholders by position, not by name, so the array passed to
            // AddRange must follow this order: Sum, Vat, Vat7Percent, FileName.
            cmd.CommandText = "UPDATE [TaxBills] SET [Sum]=?, [Vat]=?, [Vat7Percent]=? WHERE [FileName]=?;";
            var fileNameParam = cmd.CreateParameter();
            fileNameParam.ParameterName = "FileName";
            fileNameParam.SourceColumn = "FileName";
            fileNameParam.DbType = System.Data.DbType.String;
            fileNameParam.Size = 255;
            var vat20Param = cmd.CreateParameter();
            vat20Param.ParameterName = "Vat";
            vat20Param.SourceColumn = "Vat";
            vat20Param.DbType = System.Data.DbType.Currency;
            vat20Param.Size = 255;
            var vat7Param = cmd.CreateParameter();
            vat7Param.ParameterName = "Vat7Percent";
            vat7Param.SourceColumn = "Vat7Percent";
            vat7Param.DbType = System.Data.DbType.Currency;
            vat7Param.Size = 255;
            var sumParam = cmd.CreateParameter();
            vat7Param.ParameterName = "Sum";
            vat7Param.SourceColumn = "Sum";
            vat7Param.DbType = System.Data.DbType.Currency;
            vat7Param.Size = 255;
            cmd.Parameters.AddRange(new OleDbParameter[] { sumParam, vat20Param, vat7Param, fileNameParam });
            using (var connection = GetBinaryConnection())
            {
              using (var sqlCmd = connection.CreateCommand())
              {
                sqlCmd.Connection = connection;
                // Every stored file is read and filtered here by id; rows whose FileData is NULL
                // are skipped.
                sqlCmd.CommandText = "SELECT Id, FileData FROM REPORTS";
                using (var reader = sqlCmd.ExecuteReader())
                {
                  while (reader.Read())
                  {
                    var id = (long)reader[0];
                    if (!(reader[1] is DBNull))
                    {
                      //Бообирать старые справки только с пакувальними схемами
                      if (ids.BinarySearch(id) >= 0)
                      {
                        var item = (byte[])reader[1];
                        TaxBillEntity taxBill;
                        try
                        {
                          // The file name comes from the Access Reports row, and the update
                          // matches TaxBills by that name, so a name without a TaxBills row
                          // changes nothing.
                          taxBill = TaxBillEntity.CreateTaxBillEntity(filenames[id], item);
                          fileNameParam.Value = taxBill.FileName;
                          vat20Param.Value = taxBill.Vat20;
                          vat7Param.Value = taxBill.Vat7;
                          sumParam.Value = taxBill.Sum;
                          cmd.ExecuteNonQuery();
                        }
                        catch (Exception)
                        {
                          // A failure while parsing or updating one report skips only that report;
                          // the other updates stay in the transaction.
                          continue;
                        }
                      }
                    }
                  }
                }
              }
            }
          }
          // Reached only when the loop finishes without an unhandled exception.
          userTrans.Commit();
        }
      }
      Debug.WriteLine("Done " + DateTime.Now);
    }

    #endregion
  }
}
