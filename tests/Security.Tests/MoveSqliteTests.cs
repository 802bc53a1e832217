/*
 * Tests update 052, which is expected to copy user and binary data from the Jet file and binary.db
 * into SQLite files named user and binary in the same folder, and then delete user.mdb, binary.db
 * and meta.mdb. The test seeds both sources, runs the part through Parts.Execute and compares the
 * rows that were moved.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Security.Tests
{
    // 052: the Jet user DB and binary.db move into the SQLite files user and binary.
    public class MoveSqliteTests
    {
        [Fact]
        public void U052_moves_user_and_binary_data_to_sqlite_renumbering_duplicate_ids()
        {
            using var db = new Db();
            // The Jet DB has the same 27 tables (taken from the part's resource); its Reports holds a duplicate Id and a column SQLite lacks.
            File.Copy(Path.Combine(Parts.Root, "052_ExecutableUpdates", "src", "MoveSqlite", "user"), db.UserMdb);
            // Two Reports rows share Id 2, and the expected result keeps ids 1 and 2 and moves the
            // third row (c.xml of organization 2) to Id 3.
            Db.Exec(db.UserMdb, "DROP TABLE Reports; CREATE TABLE Reports(Id int, OrganizationId int, FileName text, JetOnly text);" +
                "INSERT INTO Organizations(Id, GnauEdrpou) VALUES (1,'111'),(2,'222');" +
                "INSERT INTO Reports VALUES (1,1,'a.xml','x'),(2,1,'b.xml','x'),(2,2,'c.xml','x');" +
                "INSERT INTO Contragents(Id, Name, IsBranch) VALUES (5,'Contragent',0)");
            Db.Exec(db.BinaryDb, "CREATE TABLE Reports(Id INTEGER, FileData BLOB, ProcessedData BLOB); CREATE TABLE Tickets(Id INTEGER, FileData BLOB, ProcessedData BLOB);" +
                "INSERT INTO Reports VALUES (1,x'01',NULL),(2,x'02',NULL),(7,x'07',NULL)");
            File.WriteAllText(Path.Combine(db.Dir, "meta.mdb"), "meta");

            var result = Parts.Execute("052", db.UserMdb);

            Assert.Null(result.Item2);
            var binary = Path.Combine(db.Dir, "binary");
            Assert.Equal(new[] { "1|1|a.xml", "2|1|b.xml", "3|2|c.xml" }, Db.Rows(db.User, "SELECT Id, OrganizationId, FileName FROM Reports ORDER BY Id").Select(r => string.Join("|", r)));
            Assert.Equal(new[] { "1|111", "2|222" }, Db.Rows(db.User, "SELECT Id, GnauEdrpou FROM Organizations ORDER BY Id").Select(r => string.Join("|", r)));
            Assert.Equal("Contragent", Db.Scalar(db.User, "SELECT Name FROM Contragents WHERE Id=5"));
            // Binary rows follow the renumbering: the c.xml report, now Id 3, carries the data 02
            // of binary row 2, and binary row 7, which no user report points to, is absent from
            // the result.
            Assert.Equal(new[] { "1|01", "2|02", "3|02" }, Db.Rows(binary, "SELECT Id, hex(FileData) FROM Reports ORDER BY Id").Select(r => string.Join("|", r)));
            Assert.False(File.Exists(db.UserMdb));
            Assert.False(File.Exists(db.BinaryDb));
            Assert.False(File.Exists(Path.Combine(db.Dir, "meta.mdb")));
        }
    }
}
