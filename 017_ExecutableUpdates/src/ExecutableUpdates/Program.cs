/*
 * Creates the UserReadOnlyDictionary table in the user database and reports the outcome as a
 * status code plus exception. Connection errors return -1, while errors from the CREATE TABLE
 * statement are ignored.
 */
using System;
using System.Data.OleDb;
using System.Diagnostics;
using ExecutableUpdates.Common;

namespace ExecutableUpdates
{
  public class Program
  {
    private string _userDbPath;

    public Tuple<int, Exception> Execute(string userDbPath, string metaDbPath)
    {
      // Must be set before the create step, because GetUserConnection reads it.
      _userDbPath = userDbPath;

      try
      {
        CreateUserReadOnlyDictionary();
      }
      catch(Exception err)
      {
        // Reached when the file is missing or every open attempt fails.
        return new Tuple<int, Exception>(-1, err);
      }

      return new Tuple<int, Exception>(0, null);
    }

    private OleDbConnection GetUserConnection()
    {
      return ConnectionHelper.Open(_userDbPath);
    }

    private void CreateUserReadOnlyDictionary()
    {
      Debug.WriteLine("Select organizations with addresses " + DateTime.Now);

      using (var userConnection = GetUserConnection())
      using (var command = new OleDbCommand
      {
        Connection = userConnection,
        CommandText = "CREATE TABLE [UserReadOnlyDictionary] ([Account]"
                      + " TEXT(255), CONSTRAINT [PrimaryKey] PRIMARY KEY ([Account]))"
      })
      {
        try
        {
          // Any error here is swallowed, so Execute still returns 0.
          command.ExecuteNonQuery();
        }
        catch (Exception)
        {
        }
      }
    
      Debug.WriteLine("Done " + DateTime.Now);
    }
  }
}
